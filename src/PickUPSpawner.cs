/*
 * Spawns at most one pickup at this object's position when it starts, chosen by a roll of 0 to 4.
 */
using UnityEngine;

public class PickUPSpawner : MonoBehaviour
{
    public GameObject bullet;
    public GameObject health;
    public GameObject coin;
    public GameObject bonusGun;
    public int chance;
    
    void Start()
    {
        // Each outcome has a chance of one in five: bullet, health, coin, bonus gun, or nothing on
        // a 4.
        chance = Random.Range(0, 5); 
        SpawnPickUp(chance);

    }

    private void SpawnPickUp(int c)
    {
        switch (c)
        {
            case 0:
                Instantiate(bullet, transform.position, Quaternion.identity);
                break;
            case 1:
                Instantiate(health, transform.position, Quaternion.identity);
                break;
            case 2:
                Instantiate(coin, transform.position, Quaternion.identity);
                break;
            case 3:
                // The bonus gun appears only while the fourth slot of WeaponGuns.gunIds is -1;
                // picking up a gun fills that slot.
                if(WeaponGuns.gunIds[3] == -1)
                {
                    Instantiate(bonusGun, transform.position, Quaternion.identity);
                }
                else
                {
                    Debug.Log("No Pickup Gun");
                }
              
                break;
            default:
                Debug.Log("No PickUP");
                break;
        }
    }
}
