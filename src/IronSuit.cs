/*
 * Runs the armoured suit while it is active. It reads its health and damage from the player once,
 * then checks health every frame. When health drops to zero or below, it spawns one blast, clears
 * the player's robotActive flag, deactivates itself and reactivates its twelve linked game
 * objects. alreadyBlasted is reset on every enable, so each activation can blast once.
 */
using UnityEngine;

public class IronSuit : MonoBehaviour {

    public PlayerController player;
    public float health;
    public float damage;
    public GameObject blastPrefab;

    public bool alreadyBlasted;

    public GameObject game1;
    public GameObject game2;
    public GameObject game3;
    public GameObject game4;
    public GameObject game5;
    public GameObject game6;
    public GameObject game7;
    public GameObject game8;
    public GameObject game9;
    public GameObject game10;
    public GameObject game11;
    public GameObject game12;

    public GameObject hpBar;
    void OnEnable()
    {
        // OnEnable runs before Start on the first enable, so the player is already found when
        // Start reads its suit values.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        alreadyBlasted = false;
    }
    // Use this for initialization
    void Start () {
        // This runs only once. On later activations the suit keeps its remaining health unless
        // something else resets it, which IronsuitCooldown does when the suit ends.
        health = player.ironsuitHealth;
        damage = player.ironsuitDamage;
    }
	
	// Update is called once per frame
	void Update () {

        if (health <= 0f)
        {
            hpBar.SetActive(false);
            // IronsuitCooldown also reads this flag and skips its own blast when this one has
            // already fired.
            if (!alreadyBlasted)
            {
                Blast();
            }
            player.robotActive = false;
            // Deactivating the object stops Update, so this teardown runs in a single frame.
            gameObject.SetActive(false);
            game1.SetActive(true);
            game2.SetActive(true);
            game3.SetActive(true);
            game4.SetActive(true);
            game5.SetActive(true);
            game6.SetActive(true);
            game7.SetActive(true);
            game8.SetActive(true);
            game9.SetActive(true);
            game10.SetActive(true);
            game11.SetActive(true);
            game12.SetActive(true);
        }

    }


    void Blast()
    {
        GameObject blast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
        alreadyBlasted = true;
        // The spawned blast removes itself after 3.5 seconds.
        Destroy(blast, 3.5f);
    }


}
