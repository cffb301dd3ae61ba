/*
 * A coin that moves toward the player once within 2 units, or from the start in ProtectChopper
 * missions. When it touches the player or the car, it plays a sound, adds playerCoinsGiven to both
 * GameManager coin counters, calls SaveCoins, spawns the effect and destroys itself.
 */
using UnityEngine;

public class CoinPickUp : MonoBehaviour
{
    public PlayerController player;

    public int playerCoinsGiven;

    public GameObject effect;

    public float moveSpeed = 5f;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The mission lookup runs on every frame, indexed by LevelManager's world and level ids.
        if (Vector3.Distance(transform.position, player.transform.position) < 2f || Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Car")
        {
            AudioManager._instance.PlaySound("Collect");

            // Both counters grow by the same amount, so one pickup worth 5 adds 5 to each.
            GameManager._instance.playerCoins += playerCoinsGiven;

            GameManager._instance.coins += playerCoinsGiven;
            GameManager._instance.SaveCoins();

            Instantiate(effect, transform.position, Quaternion.identity);

            Destroy(gameObject);
        }
    }
}
