/*
 * Drives a large enemy that walks toward the player, stops at distanceToKeep, attacks within
 * distanceToAttack while the car isn't in its Go state, and turns to face the player. Hits from
 * weapon-tagged colliders cost WeaponGuns.damage, freeze it for 3 seconds and spawn blood. At zero
 * health it gives GameManager 100 XP, a kill and a big-zombie count, drops a coin pack and is
 * destroyed. Sounds play through a pool of ten AudioSources that Awake adds to the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class BigEnemy : MonoBehaviour
{
    public float enemyHealth;
    public Slider enemyHPBar;
    public Animator enemyAnimator;
    public float moveSpeed;
    [HideInInspector]
    public float zombieMoveSpeed;
    public bool alreadyStationary;
    public Text expText;
    public Transform player;
    public float distanceToKeep;
    public float distanceToAttack;
    public GameObject canvas;
    public bool facingRight;
    public float damage;
    public AudioMixer audioMixer;
    public Transform crackSpawnPoint;
    public GameObject groundCrackPrefab;
    public GameObject bloodSplats;
    public Transform bloodSplatspawn;
    public GameObject coinPack;
    /// <summary>
    /// Filled in Awake. With ten sources, up to ten sounds can overlap.
    /// </summary>
    private AudioSource[] audioSources = new AudioSource[10];

    #region AUDIO
    /// <summary>
    /// Looks the sound up by name in AudioManager and puts it on the first idle source, routed to
    /// the first "Sfx" mixer group at volume 0.3. If all ten sources are busy, nothing plays. On an
    /// inactive object the clip is assigned but not played.
    /// </summary>
    public void PlaySound(string name)//finds the specified sound and plays it
    {
        Sound s = System.Array.Find(AudioManager._instance.sounds, sound => sound.name == name);
        for (int j = 0; j < audioSources.Length; j++)
        {
            if (!audioSources[j].isPlaying)
            {
                audioSources[j].outputAudioMixerGroup = audioMixer.FindMatchingGroups("Sfx")[0];
                audioSources[j].clip = s.clip;
                audioSources[j].volume = 0.3f;
                if (gameObject.activeSelf)
                {
                    audioSources[j].Play();
                }
                break;
            }

        }
    }

    private void InvokeBreathing()
    {
        // Breathing is only heard while the enemy still has health.
        if (enemyHealth > 0)
        {
            PlaySound("ZombieBreathe3");
        }
    }

    #endregion

    private void Awake()
    {
        for (int j = 0; j < audioSources.Length; j++)
        {
            audioSources[j] = gameObject.AddComponent<AudioSource>();
            audioSources[j].playOnAwake = false;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        enemyHPBar.maxValue = enemyHealth;
        enemyHPBar.minValue = 0;
        enemyHPBar.value = enemyHealth;

        player = GameObject.FindGameObjectWithTag("Player").transform;
        zombieMoveSpeed = moveSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing moves, attacks or turns until the round start countdown has reached zero.
        if (GameManager._instance.roundStartTime <= 0)
        {
            // While the player's flashbomb flag is set, chasing and attack changes are skipped,
            // and the animator bools keep their last values.
            if (player.gameObject.activeSelf && player != null && player && enemyHealth > 0 && !player.GetComponent<PlayerController>().flashbombActive)
            {
                //MOVING BACK AND FORTH BETWEEN KEEP DISTANCE
                if (Vector3.Distance(transform.position, player.position) > distanceToKeep && zombieMoveSpeed > 0)
                {
                    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, zombieMoveSpeed * Time.deltaTime);
                    enemyAnimator.SetBool("Walking", true);
                }
                else if (Vector3.Distance(transform.position, player.position) < distanceToKeep || zombieMoveSpeed <= 0)
                {
                    enemyAnimator.SetBool("Walking", false);
                }

                // Together these steps keep Attack true only while the enemy is in range and the
                // car isn't in Go. For example, in range with the car in Go, the set is skipped
                // and the check below clears it.
                if (Vector3.Distance(transform.position, player.position) < distanceToAttack)
                {
                    if (GameManager.Instance.car.currentCarState != Car.CarState.Go)
                    {
                        enemyAnimator.SetBool("Attack", true);
                    }

                }
                else if (GameManager.Instance.car.currentCarState == Car.CarState.Go || Vector3.Distance(transform.position, player.position) > distanceToAttack)
                {
                    enemyAnimator.SetBool("Attack", false);
                }
                if (GameManager.Instance.car.currentCarState == Car.CarState.Go)
                {
                    enemyAnimator.SetBool("Attack", false);
                }
            }

            //FACING THE CORRECT DIRECTION
            if (player.gameObject.activeSelf && player && enemyHealth > 0)
            {
                // Turning mirrors the x scale of both the body and the canvas. facingRight records
                // the current side, so a flip happens once per change of side rather than every
                // frame.
                if (player.transform.position.x > transform.position.x && !facingRight)
                {
                    facingRight = !facingRight;
                    Vector2 localScale = transform.localScale;
                    localScale.x *= -1;
                    transform.localScale = localScale;
                    //CANVAS

                    Vector2 canvasScale = canvas.transform.localScale;
                    canvasScale.x *= -1;
                    canvas.transform.localScale = canvasScale;
                }
                else if (player.transform.position.x < transform.position.x && facingRight)
                {
                    facingRight = !facingRight;
                    Vector2 localScale = transform.localScale;
                    localScale.x *= -1;
                    transform.localScale = localScale;

                    Vector2 canvasScale = canvas.transform.localScale;
                    canvasScale.x *= -1;
                    canvas.transform.localScale = canvasScale;
                }


            }

        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Bullet" || col.gameObject.tag == "LittleFriendAmmo" || col.gameObject.tag == "Laser"
            || col.gameObject.tag == "Chainsaw" || col.gameObject.tag == "Melee" || col.gameObject.tag == "Blast")
        {
            // alreadyStationary lets only the first hit start the 3-second freeze. Later hits
            // during it don't restart the timer, so movement resumes 3 seconds after the first
            // hit.
            if (!alreadyStationary)
            {
                zombieMoveSpeed = 0;
                alreadyStationary = true;
                StartCoroutine(ResetZombieSpeed());
            }
            StartCoroutine(BloodSplat());

            enemyAnimator.SetTrigger("Hit");
            // Damage comes from one static value, whichever of the six tags the collider had.
            enemyHealth -= WeaponGuns.damage;
            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;

        }

        // This is checked on every trigger, not just weapon hits. Disabling the collider keeps
        // later triggers from counting the kill and rewards again.
        if (enemyHealth <= 0)
        {
            GetComponent<Collider2D>().enabled = false;
            PlaySound("ZombieDeath");
            GameManager._instance.bigZombieKilled++;
            enemyAnimator.SetTrigger("Death");
            GameManager._instance.playerExp += 100;
            GameManager._instance.exp += 100;
            GameManager._instance.playerKills++;
            expText.text = "+100 XP";
            expText.gameObject.SetActive(true);

            // The coin pack appears after 1.3 seconds, before the object is destroyed at 1.5
            // seconds. Coroutines stop once the object is gone.
            StartCoroutine(SpawnCoinPack());

            Destroy(gameObject, 1.5f);
        }
    }

    private IEnumerator ResetZombieSpeed()
    {
        yield return new WaitForSeconds(3f);
        zombieMoveSpeed = moveSpeed;
        alreadyStationary = false;
    }

    public void SpawnGroundCrack()
    {
        // The crack is rotated 90 degrees around z.
        Instantiate(groundCrackPrefab, crackSpawnPoint.position, Quaternion.Euler(0,0,90f));
    }

    private IEnumerator BloodSplat()
    {
        // The splat appears 0.1 seconds after the hit and is removed after 7 seconds.
        yield return new WaitForSeconds(0.1f);
        GameObject blood = Instantiate(bloodSplats, bloodSplatspawn.position, Quaternion.identity);
        Destroy(blood, 7f);
    }

    private IEnumerator SpawnCoinPack()
    {
        yield return new WaitForSeconds(1.3f);
        Instantiate(coinPack, transform.position, Quaternion.identity);
    }

}
