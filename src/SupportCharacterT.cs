/*
 * Drives an ally character that waits for the round countdown, picks a target from colliders
 * within radius 10 and walks to it until within walkingLimit. It then strikes in melee, or fires
 * three-bullet volleys from beyond walkingLimit but closer than 5 units while ammo lasts, turning
 * to face the target. The player object stands in as the target when no enemy is found, and that
 * suppresses attacks. In ProtectChopper missions it gets 1000 ammo and its own walking limit,
 * never melees, and fires single bullets at any range. Enemy hits cost 5 health; at zero it saves
 * cooldown data to PlayerPrefs, plays its death animation and deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SupportCharacterT : MonoBehaviour
{
    public float moveSpeed;
    public float health;
    public GameObject melee;
    public GameObject gun;
    public GameObject gunEffects;
    public float ammoFireTime;
    public float ammoFireRate;
    public float ammoAmount;
    public GameObject bulletPrefab;
    public Transform bulletSpawn;
    public Animator animator;
    public GameObject player;
    public GameObject[] enemies;
    /// <summary>
    /// Either an enemy, the player as a fallback, or null before the first search finds anything.
    /// </summary>
    public GameObject targetEnemy;
    public float startTimeFindEnemy;
    public bool facingRight = false;
    public float followAttackTime;
    public GameObject ui;
    public GameObject bloodEffectPrefab;
    public Transform bloodEffectSpawnPoint;
    public Slider hpBar;
    /// <summary>
    /// Set only in Start, for ProtectChopper missions.
    /// </summary>
    public bool specialCondition;
    /// <summary>
    /// Distance at which walking stops; it also splits melee range (below it) from gun range (above
    /// it).
    /// </summary>
    public float walkingLimit;
    public float specialConditionWalkingLimit;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        hpBar.gameObject.SetActive(false);
        // The bar is fixed at 0 to 100 and starts at health, and each hit lowers both by 5, so the
        // bar tracks health point for point.
        hpBar.maxValue = 100;
        hpBar.minValue = 0;
        hpBar.value = health;

        // ProtectChopper turns the character into a ranged-only shooter with a large ammo supply
        // and its own stopping distance.
        if(Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
        {
            ammoAmount = 1000;
            specialCondition = true;
            walkingLimit = specialConditionWalkingLimit;
        }

        // The first search runs after roundStartTime seconds and then every 5 seconds, whether or
        // not a target is held.
        InvokeRepeating("FindEnemy", GameManager._instance.roundStartTime, 5);
    }

    void OnEnable()
    {

    }

    void Update()
    {
        followAttackTime -= Time.deltaTime;
        if(health > 0)
        {
            // Movement and attacks stay frozen until the round countdown has reached zero.
            if(GameManager.Instance.roundStartTime <= 0)
            {
                // A null target skips walking; the walking flag is cleared so the animator drops
                // back to idle.
                if(targetEnemy && Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit)
                {
                    transform.position = Vector2.MoveTowards(transform.position, targetEnemy.transform.position, moveSpeed * Time.deltaTime);
                    animator.SetBool("Walking", true);
                }
                else
                {
                    animator.SetBool("Walking", false);
                }

                // With the player as target, the character still follows and faces the player but
                // never attacks.
                if (targetEnemy != player)
                {
                    // Inside walkingLimit of a living enemy the gun is put away and the melee
                    // trigger is set on every such frame.
                    if(targetEnemy && (Vector2.Distance(transform.position, targetEnemy.transform.position) < walkingLimit) && targetEnemy.GetComponent<Enemy>().enemyHealth > 0 && !specialCondition)
                    {
                        animator.SetBool("GunHold", false);
                        gun.SetActive(false);
                        gunEffects.SetActive(false);
                        melee.SetActive(true);
                        animator.SetTrigger("MeleeAttack");
                    }

                    // Resetting to the player opens FindEnemy's guard, so the search runs at once
                    // instead of waiting for the next 5-second repeat.
                    if (targetEnemy && targetEnemy && targetEnemy.GetComponent<Enemy>().enemyHealth <= 0)
                    {
                        targetEnemy = player;
                        FindEnemy();
                    }
                }

                if (targetEnemy)
                {
                    // facingRight starts false, so the body is treated as facing left; each turn
                    // negates the x scale of the body and of the ui object together.
                    if (targetEnemy.transform.position.x > transform.position.x && !facingRight)
                    {
                        facingRight = !facingRight;
                        Vector2 localScale = transform.localScale;
                        localScale.x *= -1;
                        transform.localScale = localScale;

                        Vector2 uiLocalScale = ui.transform.localScale;
                        uiLocalScale.x *= -1;
                        ui.transform.localScale = uiLocalScale;
                    }
                    else if (targetEnemy.transform.position.x < transform.position.x && facingRight)
                    {
                        facingRight = !facingRight;
                        Vector2 localScale = transform.localScale;
                        localScale.x *= -1;
                        transform.localScale = localScale;

                        Vector2 uiLocalScale = ui.transform.localScale;
                        uiLocalScale.x *= -1;
                        ui.transform.localScale = uiLocalScale;
                    }
                }

                if (targetEnemy && !specialCondition && targetEnemy != player)
                {
                    // Example: with walkingLimit 2, a target 3.5 units away is shot at if ammo
                    // remains and the fire delay has passed, while one 1.5 units away falls to the
                    // melee branch above.
                    if(Vector2.Distance(transform.position, targetEnemy.transform.position) < 5 && Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit && ammoAmount > 0 && Time.time > ammoFireTime)
                    {
                        melee.SetActive(false);
                        animator.SetBool("GunHold", true);
                        gun.SetActive(true);
                        gunEffects.SetActive(true);
                        GunAttack();
                        animator.SetTrigger("GunAttack");
                    }
                }
                else if(targetEnemy && specialCondition && (targetEnemy != player && ammoAmount > 0 && Time.time > ammoFireTime))
                {
                    melee.SetActive(false);
                    animator.SetBool("GunHold", true);
                    gun.SetActive(true);
                    gunEffects.SetActive(true);
                    GunAttack();
                    animator.SetTrigger("GunAttack");
                }
            }
        }
    }

    void GunAttack()
    {
        // The next shot is allowed only after ammoFireRate seconds.
        ammoFireTime = Time.time + ammoFireRate;
        // Two extra bullets spawn 2 units above and below the main one to form a spread.
        Vector3 bulletOffset = new Vector3(0, 2, 0);
        GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);
        // Three bullets per call normally and one under the special condition, yet ammo drops by
        // exactly one either way.
        if (!specialCondition)
        {
            GameObject bullet1 = Instantiate(bulletPrefab, bulletSpawn.position + bulletOffset, Quaternion.identity);
            GameObject bullet2 = Instantiate(bulletPrefab, bulletSpawn.position - bulletOffset, Quaternion.identity);

            if (facingRight)
            {
                // All bullets get the same impulse of 50 along the facing direction, so they
                // travel in parallel.
                bullet1.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bullet2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bullet1.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bullet2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }

            // Each bullet is removed after 0.3 s, which caps how far it travels.
            Destroy(bullet1.gameObject, 0.3f);
            Destroy(bullet2.gameObject, 0.3f);
        }


        if (facingRight)
        {
            bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
        }
        else if (!facingRight)
        {
            bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
        }

        Destroy(bullet.gameObject, 0.3f);
        ammoAmount--;

        // Once ammo hits zero, both gun branches in Update fail their ammoAmount > 0 check, so
        // only melee remains outside the special condition.
        if (ammoAmount <= 0)
        {
            animator.SetTrigger("OutOfAmmo");
        }
    }

    void FindEnemy()
    {
        // An enemy already held is kept until Update sees it die; only a missing target or the
        // player fallback is replaced.
        if(targetEnemy == null || targetEnemy == player)
        {
            // A zero direction makes the cast report every collider overlapping a radius-10 circle
            // at the current position.
            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 10, Vector2.zero);

            // The first Enemy-tagged hit in array order wins; a non-enemy hit before it sets the
            // player, which the enemy then overwrites. Example: hits Ground then Enemy give the
            // player, then that Enemy. With no hits, the target is left unchanged.
            foreach (var item in hits)
            {
                if(item.collider.tag == "Enemy")
                {
                    targetEnemy = item.collider.gameObject;
                    break;
                }
                else
                {
                    targetEnemy = player;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
       // The health check makes a dying character ignore further hits during its death delay.
       if(col.gameObject.tag == "EnemyAttack" && health > 0)
        {
            // The attack sound name and its playback both come from the Enemy component on the
            // collider's parent.
            string zombieAttackSound = col.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(zombieAttackSound);
            health -= 5;
            hpBar.gameObject.SetActive(true);
            hpBar.value -= 5;
            if(health <= 0)
            {
                ui.SetActive(false);
                //Cooldown
                PlayerPrefs.SetString("T101CooldownTime", System.DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetInt("T101Speedup", 0);
                PlayerPrefs.SetString("FriendSlot", string.Empty);

                animator.SetTrigger("Death");
                // The 2.5 s delay lets the death animation play before the object is switched off.
                Invoke("Deactivate", 2.5f);
            }
            else
            {
                // A surviving hit spawns blood 0.3 s later; each splat is removed after 7 s.
                StartCoroutine(BloodSplat());
                animator.SetTrigger("Hit");
            }
        }
    }

    IEnumerator BloodSplat()
    {
        yield return new WaitForSeconds(0.3f);

        GameObject blood = Instantiate(bloodEffectPrefab, bloodEffectSpawnPoint.position, Quaternion.identity);

        Destroy(blood, 7);
    }

    /// <summary>
    /// Public and called by name through Invoke, so renaming it breaks the death sequence.
    /// </summary>
    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
