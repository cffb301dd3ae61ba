/*
 * A destructible box whose HP is shown on a slider that appears only after the first hit.
 * OnTriggerEnter2D subtracts damage according to the tag of the collider that hits it. Melee hits
 * use WeaponMelee.damage plus the player's extraAttackDamage. Bullet, Blast, Chainsaw and Laser
 * hits use WeaponGuns.damage. When HP reaches 0 or below, the box plays its Blast trigger, turns
 * off its collider and sprite, enables pickUPSpawner, adds one to GameManager's obstaclesDestroyed
 * and destroys itself after one second. A car in its Go state destroys the box outright. Start
 * must run before any hit, because the slider's range is set there.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxDestroy : MonoBehaviour
{
    public float boxHP;

    public Slider boxSlider;

    public GameObject pickUPSpawner;

    public BoxCollider2D colliderBox;
    public SpriteRenderer spriteBox;

    public Animator animator;
    public PlayerController playerControl;
    public CameraShaker cameraShake;

    /// <summary>
    /// The slider range is 0 to the boxHP set in the inspector, so the bar starts full. The player
    /// is looked up by the "Player" tag, so the scene must contain such an object.
    /// </summary>
    private void Start()
    {
        colliderBox = GetComponent<BoxCollider2D>();
        spriteBox = GetComponent<SpriteRenderer>();

        boxSlider.maxValue = boxHP;
        boxSlider.minValue = 0f;
        boxSlider.value = boxHP;

        boxSlider.gameObject.SetActive(false);

        animator = GetComponent<Animator>();

        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        cameraShake = FindObjectOfType<CameraShaker>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Melee")
        {
            animator.SetTrigger("Hit");

            // Example: boxHP 10, WeaponMelee.damage 3 and extraAttackDamage 2 leave 5, and the
            // slider shows 5 of 10.
            boxHP -= WeaponMelee.damage + playerControl.extraAttackDamage;
            boxSlider.gameObject.SetActive(true);
            boxSlider.value = boxHP;

            if (boxHP <= 0f)
            {
                GameManager._instance.obstaclesDestroyed++;

                animator.SetTrigger("Blast");

                // With the collider off, no further trigger contacts reach this method during the
                // one-second delay, so the box is not damaged or counted again.
                colliderBox.enabled = false;

                spriteBox.enabled = false;
                pickUPSpawner.SetActive(true);

                boxSlider.gameObject.SetActive(false);

                // The one-second delay keeps the object alive while the Animator plays the Blast
                // trigger.
                Destroy(gameObject, 1f);

            }

        }

        // Only a car in its Go state smashes the box. HP is zeroed and the box removed, but no
        // pickups spawn and no count is made in this branch.
        if (col.gameObject.tag == "Car" && col.gameObject.GetComponent<Car>().currentCarState == Car.CarState.Go)
        {
            boxHP = 0;

            animator.SetTrigger("Blast");
            AudioManager._instance.PlaySound("ObstacleDestroy");

            colliderBox.enabled = false;
            spriteBox.enabled = false;
            boxSlider.gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }

        if(col.gameObject.tag == "Bullet")
        {
            animator.SetTrigger("Hit");

            boxHP -= WeaponGuns.damage;
            // The bullet is removed on contact, so one bullet deals damage once.
            Destroy(col.gameObject);

            boxSlider.gameObject.SetActive(true);
            boxSlider.value = boxHP;

            if (boxHP <= 0f)
            {
                AudioManager._instance.PlaySound("ObstacleDestroy");

                GameManager._instance.obstaclesDestroyed++;
                animator.SetTrigger("Blast");

                colliderBox.enabled = false;

                spriteBox.enabled = false;
                pickUPSpawner.SetActive(true);

                boxSlider.gameObject.SetActive(false);

                Destroy(gameObject, 1f);

            }
        }

        // These hitting objects are not destroyed here, so one of them can damage several boxes.
        // The Hit animation and the slider update happen only when the box survives.
        if(col.gameObject.tag == "Blast" || col.gameObject.tag=="Chainsaw" || col.gameObject.tag == "Laser")
        {
            boxHP -= WeaponGuns.damage;

            if (boxHP <= 0f)
            {
                AudioManager._instance.PlaySound("ObstacleDestroy");

                GameManager._instance.obstaclesDestroyed++;
                animator.SetTrigger("Blast");

                colliderBox.enabled = false;

                spriteBox.enabled = false;
                pickUPSpawner.SetActive(true);

                boxSlider.gameObject.SetActive(false);

                Destroy(gameObject, 1f);
            }
            else
            {
                animator.SetTrigger("Hit");

                boxSlider.gameObject.SetActive(true);
                boxSlider.value = boxHP;
            }
        }

    }

}
