/*
 * A pickup that drifts toward the player once within 2 units. On touching the player or a car it
 * adds 40 health, capped at GameManager.playerHP, and then destroys itself.
 */
using UnityEngine;

public class HealthPickUp : MonoBehaviour
{
    public PlayerController player;
    public float moveSpeed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, player.transform.position) < 2)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Car")
        {
            player.playerHealth += 40;
            AudioManager._instance.PlaySound("Heal");
            // Example: health 80 with a cap of 100 becomes 120, then is clamped to 100.
            if (player.playerHealth > GameManager._instance.playerHP)
            {
                player.playerHealth = GameManager._instance.playerHP;
            }
            Destroy(gameObject);
        }
    }
}
