/*
 * A gun pickup. On start it rolls a gun index that is not held in the first three slots of
 * WeaponGuns.gunIds and shows that gun's image. When the player touches it, the gun goes into the
 * fourth slot, four guns become equipable and the pickup is destroyed.
 */
using UnityEngine;


public class PickUpGun : MonoBehaviour
{
    public int gunId;

    public GameObject player;

    public Sprite gunSprite;

    public int randomGunChance;
    
    public int gun1;
    public int gun2;
    public int gun3;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        gun1 = WeaponGuns.gunIds[0];
        gun2 = WeaponGuns.gunIds[1];
        gun3 = WeaponGuns.gunIds[2];


        randomGunChance = Random.Range(0, Configurations.Instance.gunData.Length);
        // Rerolls until the index differs from all three equipped ids, so the loop ends only once
        // gunData has a gun outside them.
        while(randomGunChance == gun1 || randomGunChance == gun2 || randomGunChance == gun3)
        {
            randomGunChance = Random.Range(0, Configurations.Instance.gunData.Length);
        }
            GetComponent<SpriteRenderer>().sprite = Configurations.Instance.gunData[randomGunChance].gunImage;
            gunId = randomGunChance;
     
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            WeaponGuns.gunIds[3] = gunId;
            WeaponGuns.totalEquipableGuns = 4;

            Destroy(this.gameObject);
        }
    }
}
