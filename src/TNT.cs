/*
 * Handles a destructible TNT box whose health bar stays hidden until the first hit. A car in its
 * Go state blows the box up at once. Melee, bullet, laser, chainsaw and blast hits each subtract
 * damage and show the bar. When health reaches zero, the collider, bar and sprite are turned off
 * and a blast effect is spawned. The object is destroyed 3.6 s later, and weapon kills are added
 * to the game manager's destroyed-box count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TNT : MonoBehaviour
{
    public float hp;
    public Slider hpBar;
    public Animator animator;
    public GameObject blastEffectPrefab;
    public SpriteRenderer image;
    /// <summary>
    /// Found by the Player tag in Start; only its extra attack damage is used, for melee hits.
    /// </summary>
    public PlayerController playerControl;
    public CameraShaker cameraShake;

    void Start()
    {
        hpBar.gameObject.SetActive(false);
        // The bar's maximum is taken from the starting hp, so it begins full whatever hp is set
        // to.
        hpBar.maxValue = hp;
        hpBar.minValue = 0;
        hpBar.value = hp;

        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        cameraShake = FindObjectOfType<CameraShaker>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A car kill sets hp to zero directly and, unlike the weapon branches, does not add to
        // tNTBoxesDestroyed.
        if (col.gameObject.tag == "Car" && col.gameObject.GetComponent<Car>().currentCarState == Car.CarState.Go)
        {
            hp = 0;
            // Turning the collider off stops new trigger events, so the box is not blown up again
            // while it waits to be destroyed.
            GetComponent<BoxCollider2D>().enabled = false;
            hpBar.gameObject.SetActive(false);
            // This branch hides the sprite through GetComponent, while the weapon branches use the
            // image field.
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            GameObject blast = Instantiate(blastEffectPrefab, transform.position, Quaternion.identity);
            Destroy(blast, 3.5f);
            // Destroying the box 0.1 s after its blast effect keeps it alive until the effect is
            // gone.
            Destroy(gameObject, 3.6f);
        }

        if (col.gameObject.tag == "Melee")
        {
            animator.SetTrigger("Hit");
            // Melee damage adds the player's bonus: with WeaponMelee.damage 20 and
            // extraAttackDamage 5, hp 50 drops to 25, then to 0 on the next hit.
            hp -= WeaponMelee.damage + playerControl.extraAttackDamage;
            hpBar.gameObject.SetActive(true);
            // hp may go below zero, but the bar stops at its minimum of 0.
            hpBar.value= hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed++;
                image.enabled = false;
                GameObject blast = Instantiate(blastEffectPrefab, transform.position, Quaternion.identity);
                Destroy(blast, 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Bullet")
        {
            animator.SetTrigger("Hit");
            // Bullets, lasers, chainsaws and blasts all deal WeaponGuns.damage, with no player
            // bonus.
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed++;
                image.enabled = false;
                GameObject blast = Instantiate(blastEffectPrefab, transform.position, Quaternion.identity);
                Destroy(blast, 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Laser")
        {
            animator.SetTrigger("Hit");
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed++;
                image.enabled = false;
                GameObject blast = Instantiate(blastEffectPrefab, transform.position, Quaternion.identity);
                Destroy(blast, 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Chainsaw")
        {
            animator.SetTrigger("Hit");
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed++;
                image.enabled = false;
                GameObject blast = Instantiate(blastEffectPrefab, transform.position, Quaternion.identity);
                Destroy(blast, 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Blast")
        {
            animator.SetTrigger("Hit");
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed++;
                image.enabled = false;
                GameObject blast = Instantiate(blastEffectPrefab, transform.position, Quaternion.identity);
                Destroy(blast, 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        // Runs after every branch, so the destruction sound plays on the entry that brought hp to
        // zero, the car case included.
        if(hp <= 0)
        {
            AudioManager._instance.PlaySound("ObstacleDestroy");
        }
        
    }
}
