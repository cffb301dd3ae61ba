/*
 * A projectile that explodes when its countdown runs out or when it touches a collider whose tag
 * isn't on the excluded list. Both paths spawn blastPrefab at its position, remove that blast
 * after 3.5 seconds and destroy the projectile.
 */
using UnityEngine;

public class BazookaAmmo : MonoBehaviour
{
    public GameObject blastPrefab;
    public float countdownTimeForBlast;
       

    private void Update()
    {
        countdownTimeForBlast -= Time.deltaTime;
        if (countdownTimeForBlast <= 0)
        {
            SpawnBlast();                         
        }
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // The excluded tags let it pass through the player, helpers, barrier parts and other
        // blasts without detonating.
        if (col.gameObject.tag != "Player" && col.gameObject.tag != "Blast" && col.gameObject.tag != "InnerBarrier"
            && col.gameObject.tag != "Grandpa" && col.gameObject.tag != "SupportCharacter" && col.gameObject.tag != "BarrierBoundary")
        {
            GameObject tempBlast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
            Destroy(tempBlast, 3.5f);
            Debug.Log("entered" + col.gameObject.name);
            Destroy(gameObject);
        }

    }

    public void SpawnBlast()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        GameObject tempBlast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
        Destroy(tempBlast, 3.5f);
        Destroy(gameObject);
    }

}
