/*
 * Pulls a dropped coin toward the player. When the player or the car touches it, the coin adds
 * playerCoinsGiven to both coin totals, spawns an effect, saves the coins and destroys itself.
 */
using UnityEngine;

public class EnemyCoinPickUp : MonoBehaviour
{
    public PlayerController player;

    public float moveSpeed = 15f;

    public int playerCoinsGiven;

    public GameObject effect;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Coins fly to the player at moveSpeed when the magnet booster is on, or otherwise once
        // within 1.5 units.
        if (player.magnetBooster)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
        else if (Vector2.Distance(transform.position, player.transform.position) < 1.5f)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);

        }
        // In ProtectChopper missions, coins are also pulled while the car is not in Go. This adds
        // to the move above, so with the magnet on, a coin covers up to 30 units per second.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper
            && GameManager.Instance.car.currentCarState != Car.CarState.Go)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);

        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
      
            if (col.gameObject.tag == "Player" || col.gameObject.tag == "Car")
        {
            AudioManager._instance.PlaySound("Collect");
            GameManager._instance.playerCoins += playerCoinsGiven;
            GameManager._instance.coins += playerCoinsGiven;
            Instantiate(effect, transform.position, Quaternion.identity);
            GameManager._instance.SaveCoins();
            // The collider goes off at once, so a second touch before the destroy adds nothing.
            GetComponent<Collider2D>().enabled = false;
            Destroy(gameObject);
        }
    }

  
}
