/*
 * Gives a destructible obstacle hit points and reacts to trigger contacts by their tag. A moving
 * car destroys it at once. Melee hits subtract the melee damage plus the player's extra attack
 * damage. Chainsaw, bullet, laser and blast hits subtract the shared gun damage. Hits show the
 * health slider and play a hit animation. At zero or below, the obstacle adds to GameManager's
 * destroyed count, plays the destroy animation and sound, hides its sprite and collider, enables
 * its pickup spawner and destroys itself one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDestroy : MonoBehaviour {

    public float itemHP;
    public Slider slider;
    public GameObject pickUpSpawner;
    public BoxCollider2D colliderItem;
    public SpriteRenderer sprite;
    public Animator animator;

    public PlayerController playerControl;
   

    public void Start()
	{
		// These lookups replace whatever was assigned in the inspector. The slider starts full at
		// itemHP and hidden until the first hit.
		colliderItem = GetComponent<BoxCollider2D> ();
		sprite = GetComponent<SpriteRenderer> ();
		animator = GetComponent<Animator> ();
        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        slider.maxValue = itemHP;
        slider.minValue = 0f;
        slider.value = itemHP;
        slider.gameObject.SetActive(false);

    }

    /// <summary>
    /// The collider's tag picks at most one branch. A car must also be in the Go state, and
    /// contacts with any other tag are ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
	{
        // A moving car destroys the obstacle outright.
        if (col.gameObject.tag == "Car" && col.gameObject.GetComponent<Car>().currentCarState == Car.CarState.Go)
        {
            itemHP = 0;
            GameManager._instance.obstaclesDestroyed++;
            animator.SetTrigger("Destroy");
            AudioManager._instance.PlaySound("ObstacleDestroy");
            colliderItem.enabled = false;
            sprite.enabled = false;
            pickUpSpawner.SetActive(true);
            slider.gameObject.SetActive(false);
            // With its collider off, the object takes no further hits during the one second before
            // removal.
            Destroy(gameObject, 1f);
        }

        if (col.gameObject.tag == "Melee") {
			
			
			animator.SetTrigger ("Hit");
			AudioManager._instance.PlaySound ("MeleeAttack2");


            // Example: melee damage 20 plus extra damage 5 takes 100 HP down to 75, and the slider
            // then shows 75.
            itemHP -= (WeaponMelee.damage + playerControl.extraAttackDamage);
            slider.gameObject.SetActive(true);
            slider.value = itemHP;
            
			// Any value at or below zero counts as destroyed, so damage beyond the remaining HP is
			// handled the same way.
			if (itemHP <= 0)
			{
                GameManager._instance.obstaclesDestroyed++;
                animator.SetTrigger("Destroy");
                AudioManager._instance.PlaySound("ObstacleDestroy");
                colliderItem.enabled = false;
				sprite.enabled = false;
				pickUpSpawner.SetActive (true);
                slider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);
			}
		}
		if (col.gameObject.tag == "Chainsaw") {

			animator.SetTrigger ("Hit");

			itemHP -= WeaponGuns.damage;
            slider.gameObject.SetActive(true);
            slider.value = itemHP;
            if (itemHP <= 0)
			{
                GameManager._instance.obstaclesDestroyed++;
                animator.SetTrigger("Destroy");
                AudioManager._instance.PlaySound("ObstacleDestroy");
                colliderItem.enabled = false;
				sprite.enabled = false;
				pickUpSpawner.SetActive (true);
                slider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);
			}
		}
		if(col.gameObject.tag == "Bullet")
		{
			animator.SetTrigger ("Hit");

			itemHP -= WeaponGuns.damage;
            slider.gameObject.SetActive(true);
            // Here the slider is lowered by the damage dealt instead of being set to itemHP.
            // Slider clamps the result at its minimum of 0.
            slider.value -= WeaponGuns.damage;
            if (itemHP <= 0)
			{
                GameManager._instance.obstaclesDestroyed++;
                animator.SetTrigger("Destroy");
                AudioManager._instance.PlaySound("ObstacleDestroy");
                colliderItem.enabled = false;
				sprite.enabled = false;
				pickUpSpawner.SetActive (true);
                slider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);
			}
		}
		if(col.gameObject.tag == "Laser")
		{
			
			animator.SetTrigger ("Hit");

			itemHP -= WeaponGuns.damage;
            slider.gameObject.SetActive(true);
            slider.value -= WeaponGuns.damage;
            if (itemHP <= 0)
			{
                GameManager._instance.obstaclesDestroyed++;
                animator.SetTrigger("Destroy");
                AudioManager._instance.PlaySound("ObstacleDestroy");
                colliderItem.enabled = false;
				sprite.enabled = false;
				pickUpSpawner.SetActive (true);
                slider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);

            }
		}
        if (col.gameObject.tag == "Blast")
        {
            // A blast plays the hit animation and shows the slider only if the obstacle survives.
            // A fatal blast goes straight to destruction.
            itemHP -= WeaponGuns.damage;
            if (itemHP <= 0)
            {
                animator.SetTrigger("Destroy");
                AudioManager._instance.PlaySound("ObstacleDestroy");
                GameManager._instance.obstaclesDestroyed++;
                colliderItem.enabled = false;
                sprite.enabled = false;
                pickUpSpawner.SetActive(true);
                slider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);
            }
            else
            {
                animator.SetTrigger("Hit");
                slider.gameObject.SetActive(true);
                slider.value = itemHP;
            }
        }

    }
}
