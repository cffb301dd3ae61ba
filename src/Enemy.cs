/*
 * Drives one pooled enemy through its life: it rises, follows a target, attacks, reacts to hits,
 * dies and then deactivates itself for reuse. Awake builds a private pool of audio sources that
 * PlaySound shares. Start rolls some values once per instance, while OnEnable re-rolls the target,
 * death animation and breathing sound on each activation. Update counts down a spawn delay, then
 * enables the collider, moves the enemy, sets the attack animation and flips the sprite.
 * OnTriggerEnter2D applies damage by tag, pays rewards on a kill and starts the Death coroutine,
 * which waits for the death animation and then deactivates the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Audio;
using System;
using Random = UnityEngine.Random;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Only Ground enemies are sent to a barrier in ProtectChopper missions; every other type keeps
    /// the target chosen from the mission type.
    /// </summary>
    public enum AlienType
    {
        Ground,
        HoverRound,
    }

    /// <summary>
    /// Ten sources let up to ten clips from this enemy overlap. Awake fills the array, so it holds
    /// no usable sources before Awake runs.
    /// </summary>
    private AudioSource[] audioSources = new AudioSource[10];
    public Transform targetToFollow;
    public float zombieSpeed;
    public int deathAnim;
    public float speed;
    public float zombieMinSpeed;
    public float zombieMaxSpeed;
    /// <summary>
    /// Seconds left before the enemy may move, turn or be hit. Start sets it from timerLimit, and a
    /// death sets it to 3.2.
    /// </summary>
    public float timer;
    public float timerLimit;
    public bool blastHit;
    public bool laserHit;
    public bool carHit;
    public float enemyHealth;
    public int expMultiplier;
    public GameObject enemyDropItem;
    public GameObject bloodSplats;
    public Slider enemyHPBar;
    public GameObject canvas;
    public GameObject player;
    public bool facingRight;
    public Animator enemyAnimator;
    public GameObject enemyExp_3_GameObject;
    public GameObject enemyExp_6_GameObject;
    public GameObject expBooster;
    public Transform supportCharacter;
    public GameObject targetBarrier;
    public GameObject enemyDropCasinoChip;
    public int targetChance;
    public string breatheSound;
    public string zombieAttackSound;
    public AudioMixer audioMixer;
    public float bloodSplatters_YPos;
    /// <summary>
    /// distanceToAttack decides when the attack animation plays, and distanceToKeep is how close
    /// movement gets. With keep 0.5 and attack 1, the enemy stops 0.5 units away and starts
    /// attacking once it is within 1 unit.
    /// </summary>
    public float distanceToAttack;
    public float distanceToKeep;
    public AlienType alienType;

    /// <summary>
    /// colliderEnabledOnce stops Update from switching the collider on again after the delay, which
    /// would undo the disable done at death. deathFunctionCalledOnce makes the death sequence run
    /// once per life.
    /// </summary>
    public bool colliderEnabledOnce;
    public bool deathFunctionCalledOnce;

    /// <summary>
    /// Plays the named sound on the first idle source, routed to the first mixer group matching
    /// "Sfx" at volume 0.1. If all ten sources are busy, the sound is dropped. The name must match
    /// an entry in the audio manager's sounds, since a miss leaves s null and reading its clip
    /// throws. While the object is inactive, the clip is assigned but not started.
    /// </summary>
    public void PlaySound(string name)
    {
        Sound s = Array.Find(AudioManager._instance.sounds, sound => sound.name == name);

        for (int i = 0; i < audioSources.Length; i++)
        {
            if (!audioSources[i].isPlaying)
            {
                audioSources[i].outputAudioMixerGroup = audioMixer.FindMatchingGroups("Sfx")[0];
                audioSources[i].clip = s.clip;
                audioSources[i].volume = 0.1f;
                if (gameObject.activeSelf)
                    audioSources[i].Play();
                break;
            }
        }
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so the sources already exist when OnEnable plays the
    /// rise sound. playOnAwake is turned off so each new source stays silent until PlaySound gives
    /// it a clip.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i] = gameObject.AddComponent<AudioSource>();
            audioSources[i].playOnAwake = false;
        }
    }

    /// <summary>
    /// Start runs once per instance, after the first OnEnable, so its target pick replaces the one
    /// OnEnable just made. Values set only here (speed, attack sound, health bar range, support
    /// character) stay the same each time the pooled object is reused.
    /// </summary>
    void Start()
    {
        // Worlds 0 and 1 use slower enemies; here speed is later drawn between 0.8 and 1.5 units
        // per second.
        if(LevelManager.worldId < 2)
        {
            zombieMinSpeed = 0.8f;
            zombieMaxSpeed = 1.5f;
        }
        else
        {
            zombieMinSpeed = 1.6f;
            zombieMaxSpeed = 2.5f;
        }

        enemyExp_3_GameObject.SetActive(false);
        enemyExp_6_GameObject.SetActive(false);

        GetComponent<BoxCollider2D>().enabled = false;

        colliderEnabledOnce = false;
        deathFunctionCalledOnce = false;

        laserHit = false;
        blastHit = false;

        // The integer Range excludes its upper bound, so 0 to 3 come up. Each attack sound has a
        // one-in-four chance, and default is not reached.
        switch(Random.Range(0 , 4))
        {
            case 0:
                zombieAttackSound = "ZombieAttack";
                break;
            case 1:
                zombieAttackSound = "ZombieAttack2";
                break;
            case 2:
                zombieAttackSound = "ZombieAttack3";
                break;
            case 3:
                zombieAttackSound = "ZombieAttack4";
                break;
            default:
                break;

        }

        // In Protect missions the enemy goes for the player or the object tagged Grandpa with even
        // odds; in other missions it always chases the player.
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission)
        {
            case MissionType.Protect:
                targetChance = Random.Range(0, 2);

                if (targetChance == 1)
                    targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                else
                    targetToFollow = GameObject.FindGameObjectWithTag("Grandpa").transform;
                break; 
            default:
                targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                break;
        }

        // A ProtectChopper mission overrides that pick for Ground enemies with a randomly chosen
        // barrier.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper 
            && alienType == AlienType.Ground)
        {
            FindBarrier();
            targetToFollow = targetBarrier.transform;
        }

        // The booster is looked up once here. If no object has that tag, expBooster stays null and
        // Update leaves expMultiplier at 1.
        expBooster = GameObject.FindGameObjectWithTag("IntHatExp");
        // deathAnim is 0 or 1 and picks between the two plain death animations.
        deathAnim = Random.Range(0, 2);
        // The float Range includes both ends, so speed can be anywhere from zombieMinSpeed to
        // zombieMaxSpeed. speed is the working value that hits drop to 0, and zombieSpeed is the
        // value SetSpeed restores.
        zombieSpeed = Random.Range(zombieMinSpeed, zombieMaxSpeed);
        speed = zombieSpeed;
        timer = timerLimit;
        facingRight = false;
        expMultiplier = 1;
        enemyAnimator = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player");
        enemyHPBar.gameObject.SetActive(false);
        // The bar spans 0 to the health the spawner gave, so its value can be set straight from
        // enemyHealth.
        enemyHPBar.maxValue = enemyHealth;
        enemyHPBar.minValue = 0f;
        enemyHPBar.value = enemyHealth;

        // Without a support character, the target stands in for it, so the distance check in
        // Update always has a transform to read.
        if (GameObject.FindGameObjectWithTag("SupportCharacter"))
            supportCharacter = GameObject.FindGameObjectWithTag("SupportCharacter").transform;
        else
            supportCharacter = targetToFollow;

    }

    /// <summary>
    /// Clearing every source stops pooled enemies from carrying a half-played clip into their next
    /// spawn; the breathing stops too, and OnEnable starts it again.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].clip = null;
            audioSources[i].Stop();
        }
        CancelInvoke();
    }

    /// <summary>
    /// Each activation resets hit and death state and hides the exp popups. timer is not reset
    /// here, so a reused enemy keeps whatever delay is left from its death. For example, Death(1f)
    /// deactivates about 1.1 s after timer was set to 3.2, which leaves about 2.1 s before the
    /// collider comes on and the enemy moves.
    /// </summary>
    void OnEnable()
    {
        PlaySound("ZombieRise");
     
        enemyExp_3_GameObject.SetActive(false);
        enemyExp_6_GameObject.SetActive(false);

        // The collider stays off until Update's countdown ends, so a rising enemy cannot be hit.
        GetComponent<BoxCollider2D>().enabled = false;

        laserHit = false;
        blastHit = false;

        colliderEnabledOnce = false;
        deathFunctionCalledOnce = false;

        deathAnim = Random.Range(0, 2);
        
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission)
        {
            case MissionType.Protect:
                targetChance = Random.Range(0, 2);

                if (targetChance == 1)
                    targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                else
                    targetToFollow = GameObject.FindGameObjectWithTag("Grandpa").transform;
                break;
            default:
                targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                break;
        }

        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper
            && alienType == AlienType.Ground)
        {
            FindBarrier();
            targetToFollow = targetBarrier.transform;
        }

        // Range(0, 3) gives 0, 1 or 2, one breathing sound each; default is not reached.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                breatheSound = "ZombieBreathe1";
                break;
            case 1:
                breatheSound = "ZombieBreathe2";
                break;
            case 2:
                breatheSound = "ZombieBreathe3";
                break;
            default:
                break;
        }

        // Breathing starts only once the round start countdown is over, first after 3.5 s and then
        // every 5 s, and OnDisable cancels it. An enemy enabled during the countdown does not
        // breathe for the rest of that life.
        if (GameManager._instance.roundStartTime <= 0)
            InvokeRepeating("InvokeBreathing", 3.5f, 5f);
    }

    IEnumerator ZombieBreathing()
    {
        while (true)
        {
            PlaySound(breatheSound);
            yield return new WaitForSeconds(5f);
        }
    }

    /// <summary>
    /// Skips the sound once health is gone, since the repeat keeps firing until the object is
    /// disabled.
    /// </summary>
    void InvokeBreathing()
    {
        if (enemyHealth > 0)
            PlaySound(breatheSound);
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown runs while the object is active, including during the death wait. Once it
        // reaches 0, the collider is switched on a single time.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        if (timer <= 0 && !colliderEnabledOnce)
        {
            EnemyColliderEnable();
            
        }

       
        // Read every frame, so a booster change applies to the next kill, where the reward is 3
        // times this value.
        if (expBooster)
            expMultiplier = expBooster.GetComponent<ExpMultipierBooster>().exp;

        // Movement and attack pause during the spawn delay, after death, and while the player's
        // flash bomb is active.
        if (player.activeSelf && player != null 
            && targetToFollow && enemyHealth > 0 
            && timer <= 0
            && !player.GetComponent<PlayerController>().flashbombActive)
        {
            // Moves at speed units per second until within distanceToKeep of the target. At speed
            // 1.2 and 60 frames per second, each step is 0.02 units.
            if (Vector3.Distance(transform.position, targetToFollow.position) > distanceToKeep)
                transform.position = Vector3.MoveTowards(transform.position, targetToFollow.transform.position, speed * Time.deltaTime);

            // Attacking starts near either the target or the support character, but only while the
            // car is not in its Go state. The else branch clears it when the car goes or the enemy
            // is beyond attack range of the target. The last check clears it again whenever the
            // car is in Go, so Go ends the attack within this block.
            if (Vector3.Distance(transform.position, targetToFollow.position) < distanceToAttack
              || Vector3.Distance(transform.position, supportCharacter.position) < distanceToAttack)
            {
                if(GameManager.Instance.car.currentCarState != Car.CarState.Go)
                    enemyAnimator.SetBool("ZombieAttack", true);
               
                
            }
            else if(GameManager.Instance.car.currentCarState == Car.CarState.Go 
                || Vector3.Distance(transform.position, targetToFollow.position) > distanceToAttack)
            {
                enemyAnimator.SetBool("ZombieAttack", false);
            }
            if (GameManager.Instance.car.currentCarState == Car.CarState.Go)
                enemyAnimator.SetBool("ZombieAttack", false);
        }
        // The blind trigger is set again every frame that the flash bomb stays active, once the
        // spawn delay is over.
        if (player.GetComponent<PlayerController>().flashbombActive && timer <= 0)
        {
            enemyAnimator.SetTrigger("ZombieBlind");
        }
        // Turning has no flash bomb check, so a blinded enemy still faces its target. facingRight
        // starts false for the unflipped scale, and each change of side negates x once; equal x
        // positions change nothing.
        if (player.activeSelf && targetToFollow && enemyHealth > 0 
            && timer <= 0)
        {
            if (targetToFollow.transform.position.x > transform.position.x)
            {
                if (!facingRight)
                {
                    facingRight = !facingRight;

                    //zombie face right
                    Vector2 gameObjectScaled = transform.localScale;
                    gameObjectScaled.x *= -1;
                    transform.localScale = gameObjectScaled;

                    //health bar face right
                    Vector2 canvasScaled = canvas.transform.localScale;
                    // The canvas is negated along with the body, so the health bar flips in step
                    // with every turn.
                    canvasScaled.x *= -1;
                    canvas.transform.localScale = canvasScaled;
                }
            }
            else if (targetToFollow.transform.position.x < transform.position.x)
            {
                if (facingRight)
                {
                    facingRight = !facingRight;

                    //zombie face left
                    Vector2 gameObjectScaled = transform.localScale;
                    gameObjectScaled.x *= -1;
                    transform.localScale = gameObjectScaled;

                    //health bar face left
                    Vector2 canvasScaled = canvas.transform.localScale;
                    canvasScaled.x *= -1;
                    canvas.transform.localScale = canvasScaled;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per life, when the spawn delay ends; colliderEnabledOnce keeps Update from calling
    /// it again.
    /// </summary>
    void EnemyColliderEnable() 
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        colliderEnabledOnce = true;
    }

    /// <summary>
    /// Throws if no object is tagged Barrier, because Range(0, 0) returns 0 and barriers[0] is out of
    /// bounds.
    /// </summary>
    void FindBarrier()
    {
        var barriers = GameObject.FindGameObjectsWithTag("Barrier");
        int barrierIndex = Random.Range(0, barriers.Length);
        targetBarrier = barriers[barrierIndex];


    }

    /// <summary>
    /// deathFunctionCalledOnce is set before the first yield, and StartCoroutine runs up to that
    /// point at once, so a second hit in the same frame cannot start another death. After waiting
    /// for the death animation, it hides the exp popups and resets the animator. It then waits 0.1
    /// s before deactivating the object for reuse.
    /// </summary>
    IEnumerator Death(float timetoWait)
    {
        deathFunctionCalledOnce = true;
        yield return new WaitForSeconds(timetoWait);

        enemyExp_3_GameObject.SetActive(false);
        enemyExp_6_GameObject.SetActive(false);
     
        enemyAnimator.SetTrigger("ResetState");
       
        yield return new WaitForSeconds(0.1f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The first chain records whether this hit came from a laser, blast or car, which later picks
    /// the death animation. Any other tag clears all three, so only the type of the killing hit
    /// counts. Each weapon block below then applies its damage, updates the bar and, on a kill,
    /// pays the same rewards.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Laser")
        {
            laserHit = true;
            blastHit = false;
            carHit = false;
        }
        else if (col.gameObject.tag == "Blast")
        {
            blastHit = true;
            laserHit = false;
            carHit = false;
        }
        else if (col.gameObject.tag == "Car")
        {
            blastHit = false;
            laserHit = false;
            carHit = true;
        }
        else
        {
            blastHit = false;
            laserHit = false;
            carHit = false;
        }

        // Melee damage is the weapon's base damage plus the player's extra attack damage. speed
        // drops to 0, and SetSpeed restores it a second later.
        if (col.gameObject.tag == "Melee")
        {
            speed = 0; StartCoroutine(SetSpeed());
            StartCoroutine(BloodSplat());
            Debug.Log("sword entered");
            enemyHealth -= WeaponMelee.damage + player.GetComponent<PlayerController>().extraAttackDamage;
            if (enemyHealth > 0)
            {
                if (WeaponMelee.meleeweaponName == "Bat"
                    || WeaponMelee.meleeweaponName == "Hammer")
                {
                    enemyAnimator.SetTrigger("ZombieMeleeHit");
                }
                else
                {
                    enemyAnimator.SetTrigger("ZombieHitGun");
                }

            }
            PlaySound("MeleeAttack2");

            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                PlaySound("ZombieDeath");
                // Only melee kills add to this counter; the other weapon blocks skip it.
                GameManager._instance.zombiesKilledWithMelee += 1;
                // Range(0, 2) gives 0 or 1, and both cases drop, so every kill drops an item.
                // Range(0, 100) > 20 holds for 21 to 99, which gives a coin 79 times in 100 and a
                // casino chip the other 21.
                switch (Random.Range(0, 2))
                {
                    case 0:
                    case 1:
                        bool chanceToSpawnCoin = Random.Range(0, 100) > 20;
                        if (chanceToSpawnCoin)
                        {
                            Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                        }
                        break;
                    default:
                        break;
                }

                // Each kill adds 3 times expMultiplier to both experience totals (6 with a
                // multiplier of 2) and one to both kill counts.
                GameManager._instance.playerExp += (3 * expMultiplier);
                GameManager._instance.exp += (3 * expMultiplier);
                GameManager._instance.enemiesKilled += 1;
                GameManager._instance.playerKills += 1;
            }


        }
        // Blades deal a fixed 50 damage, whatever the weapon stats are.
        if (col.gameObject.tag == "Blade")
        {
            speed = 0; StartCoroutine(SetSpeed());
            StartCoroutine(BloodSplat());

            enemyHealth -= 50;
            if (enemyHealth > 0)
            {
                enemyAnimator.SetTrigger("ZombieHitGun");
            }
            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                PlaySound("ZombieDeath");
                switch (Random.Range(0, 2))
                {
                    case 0:
                    case 1:
                        bool chanceToSpawnCoin = Random.Range(0, 100) > 20;
                        if (chanceToSpawnCoin)
                        {
                            Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                        }
                        break;
                    default:
                        break;
                }

                GameManager._instance.playerExp += (3 * expMultiplier);
                GameManager._instance.exp += (3 * expMultiplier);
                GameManager._instance.enemiesKilled += 1;
                GameManager._instance.playerKills += 1;
            }
        }

        // The chainsaw uses the gun damage value and plays no hit animation, though it still slows
        // the enemy and leaves a splatter.
        if (col.gameObject.tag == "Chainsaw")
        {
            speed = 0; StartCoroutine(SetSpeed());
            StartCoroutine(BloodSplat());
            Debug.Log("Chainsaw entered");
            enemyHealth -= WeaponGuns.damage;
            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                PlaySound("ZombieDeath");
                switch (Random.Range(0, 2))
                {
                    case 0:
                    case 1:
                        bool chanceToSpawnCoin = Random.Range(0, 100) > 20;
                        if (chanceToSpawnCoin)
                        {
                            Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                        }
                        break;
                    default:
                        break;
                }

                GameManager._instance.playerExp += (3 * expMultiplier);
                GameManager._instance.exp += (3 * expMultiplier);
                GameManager._instance.enemiesKilled += 1;
                GameManager._instance.playerKills += 1;
            }
        }
        // Blasts and cars kill outright, so the health check below always passes. The bar is shown
        // at 0 and then hidden again by the death block.
        if (col.gameObject.tag == "Blast" || col.gameObject.tag == "Car")
        {

            enemyHealth = 0;
          
            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;
            if (enemyHealth <= 0)
            {
                PlaySound("ZombieDeath");
                switch (Random.Range(0, 2))
                {
                    case 0:
                    case 1:
                        bool chanceToSpawnCoin = Random.Range(0, 100) > 20;
                        if (chanceToSpawnCoin)
                        {
                            Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                        }
                        break;
                    default:
                        break;
                }

                GameManager._instance.playerExp += (3 * expMultiplier);
                GameManager._instance.exp += (3 * expMultiplier);
                GameManager._instance.enemiesKilled += 1;
                GameManager._instance.playerKills += 1;
            }
        }

        // Lasers neither slow the enemy nor leave a splatter, and they use their own death sound.
        if (col.gameObject.tag == "Laser")
        {
            enemyHealth -= WeaponGuns.damage;

            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;
            if (enemyHealth <= 0)
            {

                PlaySound("LaserDeath");
                switch (Random.Range(0, 2))
                {
                    case 0:
                    case 1:
                        bool chanceToSpawnCoin = Random.Range(0, 100) > 20;
                        if (chanceToSpawnCoin)
                        {
                            Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                        }
                        break;
                    default:
                        break;
                }

                GameManager._instance.playerExp += (3 * expMultiplier);
                GameManager._instance.exp += (3 * expMultiplier);
                GameManager._instance.enemiesKilled += 1;
                GameManager._instance.playerKills += 1;
            }
        }

        // AWP shots do not stop the enemy, and the AWP bullet is left for a second instead of
        // being removed on contact. Every other bullet is destroyed at once.
        if (col.gameObject.tag == "Bullet")
        {

            if (WeaponGuns.activeGun != "AWP")
            {
              
                speed = 0; StartCoroutine(SetSpeed());
            }
            StartCoroutine(BloodSplat());
            enemyHealth -= WeaponGuns.damage;
            if (enemyHealth > 0)
            {
                enemyAnimator.SetTrigger("ZombieHitGun");
            }

            if (WeaponGuns.activeGun == "AWP")
            {
                Destroy(col.gameObject, 1f);
            }
            else
                Destroy(col.gameObject);


            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;
            if (enemyHealth <= 0)
            {
                PlaySound("ZombieDeath");
                switch (Random.Range(0, 2))
                {
                    case 0:
                    case 1:
                        bool chanceToSpawnCoin = Random.Range(0, 100) > 20;
                        if (chanceToSpawnCoin)
                        {
                            Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                        }
                        break;
                    default:
                        break;
                }
           

                GameManager._instance.playerExp += (3 * expMultiplier);
                GameManager._instance.exp += (3 * expMultiplier);
                GameManager._instance.enemiesKilled += 1;
                GameManager._instance.playerKills += 1;
            }
        }

        // Runs once per life, in the same call as the weapon block that dropped health to 0. timer
        // is set to 3.2 so the blind trigger stays off while dying, and what remains of it becomes
        // the rise delay of the next activation.
        if (enemyHealth <= 0 && !deathFunctionCalledOnce)
        {
            enemyHPBar.gameObject.SetActive(false);
            timer = 3.2f;

            // Animation priority is blast, then laser, then car, then the random plain death
            // chosen on activation.
            if (blastHit)
            {
                enemyAnimator.SetBool("ZombieAttack", false);
                enemyAnimator.SetTrigger("ZombieBlastHit");

            }
            else if (laserHit)
            {
                enemyAnimator.SetBool("ZombieAttack", false);
                enemyAnimator.SetTrigger("LaserDeath");
            }
            else if (carHit)
            {
                enemyAnimator.SetBool("ZombieAttack", false);
                enemyAnimator.SetTrigger("CarHit");
            }
            else
            {
                switch (deathAnim)
                {
                    case 0:
                        enemyAnimator.SetBool("ZombieAttack", false);
                        enemyAnimator.SetTrigger("ZombieDeath");


                        break;
                    case 1:
                        enemyAnimator.SetBool("ZombieAttack", false);
                        enemyAnimator.SetTrigger("ZombieDeathSecond");

                        break;
                    default:
                        break;
                }
            }

            // Turning the collider off stops further hits from reaching this object until its next
            // life, so rewards are paid once.
            GetComponent<BoxCollider2D>().enabled = false;

            if (!deathFunctionCalledOnce)
            {
                // Car kills wait 3 s before deactivating; laser and all other kills wait 1 s.
                if (laserHit)
                    StartCoroutine(Death(1f));
                else if (carHit)
                    StartCoroutine(Death(3f));
                else
                    StartCoroutine(Death(1f));
            }

            // The 6-exp popup appears only while the booster's exp value is 2; the 3-exp popup
            // appears on every kill.
            if (expBooster && expBooster.GetComponent<ExpMultipierBooster>().exp == 2)
            {

                enemyExp_6_GameObject.SetActive(true);

            }

            enemyExp_3_GameObject.SetActive(true);

        }


    }

    /// <summary>
    /// Waits 0.1 s, then leaves a splatter bloodSplatters_YPos below the enemy, which is destroyed
    /// after 7 s.
    /// </summary>
    IEnumerator BloodSplat()
    {
        yield return new WaitForSeconds(.1f);

        var blood = Instantiate(bloodSplats, new Vector3(transform.position.x,  transform.position.y - bloodSplatters_YPos, transform.position.z), Quaternion.identity);
        Destroy(blood, 7f);
    }

    /// <summary>
    /// Each hit starts its own restore one second later. With hits at 0 s and 0.5 s, the first
    /// restore at 1 s lets the enemy move again only half a second after the second hit.
    /// </summary>
    IEnumerator SetSpeed()
    {
        yield return new WaitForSeconds(1f);
        speed = zombieSpeed;
    }





    IEnumerator SetZombieSpeed()
    {
        yield return new WaitForSeconds(3f);
        speed = zombieSpeed;
    }


}
