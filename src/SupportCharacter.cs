/*
 * Runs an allied character that follows and fights enemies near the tagged Player. FindEnemy runs
 * on a repeating timer and shares targetEnemy with Update: FindEnemy sets it to an Enemy-tagged
 * collider within 10 units or to the player, and Update walks toward it, turns to face it, and
 * uses melee inside walkingLimit or a ranged attack picked by supportCharacterType. EnemyAttack
 * triggers drain health, and at zero the character saves cooldown data to PlayerPrefs, clears the
 * FriendSlot choice read by SupportCharacterManager, and deactivates.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this gives you all the details abaout support characters
/// life, speed , ammo and other stuffs are hered
///</summary>
public class SupportCharacter : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key formats filled in with characterName; for "Rock" they give
    /// "RockCooldownTime" and "RockSpeedup".
    /// </summary>
    public const string COOLDOWN_TIME = "{0}CooldownTime";
    public const string SPEEDUP_TIME = "{0}Speedup";
    public float moveSpeed;
    public enum SupportCharacterType
    {
        Rock,
        Ninja,
        Caveman
    }

    public float health;
    public GameObject melee;
    public GameObject gun;
    /// <summary>
    /// ammoFireTime is a Time.time deadline before which no ranged attack fires. Each shot sets it
    /// to Time.time plus ammoFireRate, so ammoFireRate is the gap in seconds between shots.
    /// </summary>
    public float ammoFireTime;
    public float ammoFireRate;
    public float ammoAmount;
    public GameObject leftFlashbombPrefab;
    public GameObject rightFlashbombPrefab;
    public Transform flashbombThrowPosition;



    public Animator animator;



    public GameObject player;
    public PlayerController playerController;
    public Transform playerTransform;
    /// <summary>
    /// Holds a live enemy, the player object as a fallback, or null. Update compares it with player
    /// before reading its Enemy component.
    /// </summary>
    public GameObject targetEnemy;
    public float startTimeFindingEnemy;
    public bool facingRight ;
    public GameObject ui;
    public GameObject bloodEffectPrefab;
    public Transform bloodEffectSpawnPoint;

    public Slider hpBar;

    /// <summary>
    /// Set in Start on ProtectChopper levels. It swaps walkingLimit for
    /// specialConditionWalkingLimit and lets ranged attacks fire at any distance while ammo
    /// remains.
    /// </summary>
    public bool specialCondition;
    public float specialConditionWalkingLimit;
    public float walkingLimit;

    public string characterName;
    public SupportCharacterType supportCharacterType;

    public GameObject bulletPrefab;
    public Transform bulletSpawn;

    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player");
        playerController = player.GetComponent<PlayerController>();
        playerTransform = player.GetComponent<Transform>();
        hpBar.gameObject.SetActive(false);
        hpBar.maxValue = 100;
        hpBar.minValue = 0;
        hpBar.value = health;

        // On ProtectChopper levels the per-type values below replace the inspector values. Caveman
        // only gets more ammo and keeps its inspector ammoFireRate.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
        {
            specialCondition = true;
            walkingLimit = specialConditionWalkingLimit;
            switch (supportCharacterType)
            {
                case SupportCharacterType.Rock:
                    ammoAmount = 1000;
                    ammoFireRate = 10f;
                    break;
                case SupportCharacterType.Ninja:
                    ammoAmount = 10000;
                    ammoFireRate = 0.3f;
                    break;
                case SupportCharacterType.Caveman:
                    ammoAmount = 10000;
                    break;
            }
        }


        // The first FindEnemy call waits for roundStartTime as read here, then repeats every 5
        // seconds. Update also calls it at once when the current target dies.
        InvokeRepeating("FindEnemy", GameManager._instance.roundStartTime, 5f);
    }
    void OnEnable() {
    }

    public float followAttackTime = 5f;
    void Update()
    {
        followAttackTime -= Time.deltaTime;
        // The character does nothing while dead or while the round-start countdown is above zero.
        if (health > 0f && GameManager.Instance.roundStartTime <= 0f)
        {

            // Any target, the player included, is followed until it is within walkingLimit. At a
            // distance of exactly walkingLimit, neither this walk check nor the melee check below
            // passes.
            if (targetEnemy && Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit)
            {
                transform.position = Vector3.MoveTowards(transform.position,targetEnemy.transform.position,moveSpeed*Time.deltaTime);
                animator.SetBool("CharacterWalking", true);
            }
            else {      
                animator.SetBool("CharacterWalking", false);     
              }

            if (targetEnemy!=player)
            {
                // Inside walkingLimit of a living enemy, the gun is swapped for the melee object
                // and MeleeAttack is triggered on each such frame.
                if (targetEnemy && (Vector2.Distance(transform.position, targetEnemy.transform.position) < walkingLimit) && targetEnemy.GetComponent<Enemy>().enemyHealth>0)
                  {
                    animator.SetBool("GunHold", false);
                    gun.SetActive(false);
                    melee.SetActive(true);
                    animator.SetTrigger("MeleeAttack");
                }  
                // The player is set as target before FindEnemy is called, because FindEnemy only
                // searches when the target is null or the player.
                if(targetEnemy && (targetEnemy.GetComponent<Enemy>().enemyHealth <= 0)){
                    targetEnemy = player;
                    FindEnemy();
                }

            }
            //to flip the player in its own base
            if (targetEnemy)
            {
                // Facing flips only when the target is on the other side. Negating both the body's
                // and the ui object's x scale each time keeps them in step with facingRight.
                if (targetEnemy.transform.position.x > transform.position.x && facingRight == false)
                {
                    facingRight = !facingRight;
                    Vector2 charScale = transform.localScale;
                    charScale.x *= -1f;
                    transform.localScale = charScale;
                    Vector2 uiScale = ui.transform.localScale;
                    uiScale.x *= -1f;
                    ui.transform.localScale = uiScale;
                }
                else if (targetEnemy.transform.position.x < transform.position.x && facingRight == true)
                {
                    facingRight = !facingRight;
                    Vector2 charScale = transform.localScale;
                    charScale.x *= -1f;
                    transform.localScale = charScale;
                    Vector2 uiScale = ui.transform.localScale;
                    uiScale.x *= -1f;
                    ui.transform.localScale = uiScale;
                }
            }


            if (!specialCondition && targetEnemy != player)
            {
            
                //FLASH ATTACK
                if ( targetEnemy && (Vector2.Distance(transform.position, targetEnemy.transform.position) < 5 ) && (Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit) && Time.time > ammoFireTime)
                {
                    melee.SetActive(false);
                    switch (supportCharacterType)
                    {
                        case SupportCharacterType.Rock:
                            gun.SetActive(true);
                            animator.SetTrigger("FlashAttack");
                            FlashAttack();
                            break;
                        case SupportCharacterType.Ninja:
                            animator.SetBool("GunHold", true);
                            gun.SetActive(true);
                            animator.SetTrigger("Character3GunAttack");
                            GunAttack();
                            break;
                        case SupportCharacterType.Caveman:
                            gun.SetActive(true);
                            animator.SetTrigger("Character4PistolShoot");
                            Character4GunAttack();
                            break;
                    }
                }
              
            }
       

            else if (specialCondition && targetEnemy != player && ammoAmount > 0 && Time.time > ammoFireTime) {
                // Under specialCondition the distance band is dropped, so a target inside
                // walkingLimit can get both a melee trigger and a ranged shot in the same frame.
                melee.SetActive(false);
                switch (supportCharacterType)
                {
                    case SupportCharacterType.Rock:
                        gun.SetActive(true);
                        animator.SetTrigger("FlashAttack");
                        FlashAttack();
                        break;
                    case SupportCharacterType.Ninja:
                        animator.SetBool("GunHold", true);
                        gun.SetActive(true);
                        animator.SetTrigger("Character3GunAttack");
                        GunAttack();
                        break;
                    case SupportCharacterType.Caveman:
                        gun.SetActive(true);
                        animator.SetTrigger("Character4PistolShoot");
                        Character4GunAttack();
                        break;
                }
            }
        }
    }

    public void FlashAttack() {
        // The deadline is set before the ammo check, so empty throws are also spaced by
        // ammoFireRate. ammoAmount drops on every call, and OutOfAmmo fires once it reaches zero
        // or less.
        ammoFireTime = Time.time + ammoFireRate;

        if (ammoAmount > 0)
        {
            if (facingRight)
            {
                Instantiate(rightFlashbombPrefab, flashbombThrowPosition.position, Quaternion.identity);
            }
            else if (!facingRight)
            {
                Instantiate(leftFlashbombPrefab, flashbombThrowPosition.position, Quaternion.identity);
            }
            StartCoroutine(ActiveFlash());//flashbomb will burn through cookingtime not instantly
        }

        ammoAmount--;
        if (ammoAmount <= 0) {
            animator.SetTrigger("OutOfAmmo");
        }
    }

    /// <summary>
    /// Fires one bullet with an impulse of 50 toward the facing side and destroys it after 0.3
    /// seconds. With no ammo it only plays OutAmmo and leaves ammoFireTime unchanged.
    /// </summary>
    public void GunAttack() {

        if (ammoAmount > 0)
        {
            AudioManager._instance.PlaySound("AK47");
            ammoFireTime = Time.time + ammoFireRate;
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position,Quaternion.identity);
            if (facingRight)
            {

                bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }

            Destroy(bullet,0.3f);
            ammoAmount--;
        }
        else {
            AudioManager._instance.PlaySound("OutAmmo");
        }
    }

    /// <summary>
    /// Same flow as GunAttack, with the Glock18 sound.
    /// </summary>
    public void Character4GunAttack()
    {

        if (ammoAmount > 0)
        {
            AudioManager._instance.PlaySound("Glock18");
            ammoFireTime = Time.time + ammoFireRate;
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);
            if (facingRight)
            {

                bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }

            Destroy(bullet, 0.3f);
            ammoAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
    }

    /// <summary>
    /// The player's flashbombActive turns true 1.6 seconds after the throw and false 1.5 seconds
    /// later, a window from 1.6 to 3.1 seconds.
    /// </summary>
    IEnumerator ActiveFlash() {
        yield return new WaitForSeconds(1.6f);
        playerController.flashbombActive = true;
        yield return new WaitForSeconds(1.5f);
        playerController.flashbombActive = false;
    }

    void FindEnemy() {
       
        // Searches only when there is no target or the target is the player fallback, so a live
        // enemy stays targeted across the 5-second calls.
        if (targetEnemy == null|| targetEnemy==player)
        {
            // With a zero direction, the cast reports the colliders that overlap a circle of
            // radius 10 around this character.
            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 10f, Vector2.zero);
            foreach (RaycastHit2D hit in hits)
            {
                // The first Enemy-tagged hit in the array wins and ends the loop. Each non-enemy
                // hit before it sets the player as target, and with no hits the target keeps its
                // old value.
                if (hit.collider.tag == "Enemy")
                {
                    targetEnemy = hit.collider.gameObject;
                    break;
                }
                targetEnemy = player;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col)  {
    
        // Each EnemyAttack trigger entry costs 5 health and lowers the bar by 5, so health 20 ends
        // on the fourth hit. The health check ignores hits after death.
        if (col.gameObject.tag == "EnemyAttack" && health > 0)
        {
            string soundName = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(soundName);
            health -= 5f;
            hpBar.gameObject.SetActive(true);
            hpBar.value -= 5f;
            if (health <= 0)
            {               
                ui.SetActive(false);
                // The death moment is saved as DateTime.ToBinary text under the CooldownTime key,
                // and the Speedup key is reset to 0. FriendSlot is also cleared, which is the
                // selection SupportCharacterManager reads in Start.
                PlayerPrefs.SetString(string.Format(COOLDOWN_TIME, characterName), DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetInt(string.Format(SPEEDUP_TIME, characterName), 0);              
                PlayerPrefs.SetString("FriendSlot", string.Empty);
                animator.SetTrigger("Death");
                Invoke("Deactivate", 2.5f);
              }
            else {
                StartCoroutine(BloodSplat());
                animator.SetTrigger("Hit");
            }  
        }
    }
    IEnumerator BloodSplat()
    {
        // The blood effect appears 0.3 seconds after the hit and is destroyed 7 seconds after it
        // spawns.
        yield return new WaitForSeconds(0.3f);
        GameObject blood = Instantiate(bloodEffectPrefab, bloodEffectSpawnPoint.position,Quaternion.identity);
        Destroy(blood, 7f);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
  }
