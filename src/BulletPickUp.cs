/*
 * An ammo pickup that drifts toward the player once within 2 units. When it touches the player or
 * the car, it adds 20 to every ammunition and throwable counter on the PlayerController and then
 * destroys itself.
 */
using UnityEngine;

public class BulletPickUp : MonoBehaviour
{
    public PlayerController player;

    public float moveSpeed = 5f;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    private void Update()
    {
        // MoveTowards never passes its target, so inside the 2-unit range the pickup closes in at
        // moveSpeed units per second and stops at the player's position.
        if (Vector3.Distance(transform.position, player.transform.position) < 2f)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Contact with the car also collects the pickup, but the ammo always goes to the
        // PlayerController found in Start. No upper limit is applied to the counters.
        if(col.gameObject.tag == "Player" || col.gameObject.tag == "Car")
        {
            AudioManager._instance.PlaySound("Reload");
            player.bulletAmount += 20;
            player.smgBulletAmount += 20;
            player.awpBulletAmount += 20;
            player.grenadeAmount += 20;
            player.flashbombAmount += 20;
            player.m3BulletAmount += 20;
            player.galilBulletAmount += 20;
            player.dualGunBulletAmount += 20;
            player.chainsawBulletAmount += 20;
            player.m3goldBulletAmount += 20;
            player.minigunBulletAmount += 20;
            player.lasergunBulletAmount += 20;
            player.m3superBulletAmount += 20;
            player.bazookaBulletAmount += 20;
            player.ak47BulletAmount += 20;
            player.m16BulletAmount += 20;
            player.m41aBulletAmount += 20;
            player.littleFriendBulletAmount += 20;
            player.flamethrowerBulletAmount += 20;
            Destroy(gameObject);
        }
    }
}
