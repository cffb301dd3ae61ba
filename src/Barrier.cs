/*
 * Tracks a barrier's hit points, shows them on a slider and swaps its sprite by health band.
 * Colliders tagged as enemy attacks take 5 HP per hit and end the mission at zero, and a car
 * collider drops it to 20 HP. While the player stands within 1.5 units, it regains 5 HP every
 * repairRate seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class Barrier : MonoBehaviour
{
    public float maxHP;
    [HideInInspector]
    public float hp;
    public float repairTime;
    public float repairRate;
    public Transform playerTransform;
    public Slider hpBar;
    public Sprite repairedBarrierImage;
    public Sprite damagedBarrierImage;
    public Sprite destroyedBarrierImage;
    [HideInInspector]
    public Animator animator;


    // Start is called before the first frame update
    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        animator = GetComponent<Animator>();
        hp = maxHP;
        //slider
        hpBar.maxValue = maxHP;
        hpBar.minValue = 0;
        hpBar.value = hp;
        hpBar.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        hpBar.value = hp;
        // repairTime holds the earliest time of the next repair. With repairRate 2, a player
        // standing close adds 5 HP every 2 seconds until hp reaches maxHP, and the Repair
        // animation bool stays on meanwhile.
        if(Vector2.Distance(playerTransform.position, transform.position) < 1.5f && Time.time > repairTime && hp<maxHP)
        {
            RepairBarrier();
            animator.SetBool("Repair", true);
        }
        else
        {
            animator.SetBool("Repair", false);
        }

        //Damaged barrier if HP is between 50% and 75%
        if ((hp / maxHP) * 100f < 75f && (hp / maxHP) * 100f >= 50f)
        {
            GetComponent<SpriteRenderer>().sprite = damagedBarrierImage;
        }

        //Destroyed
        if ((hp / maxHP) * 100f < 50f && (hp / maxHP) * 100f > 0f)
        {
            GetComponent<SpriteRenderer>().sprite = destroyedBarrierImage;
        }

        // Together with the two checks above, this picks the sprite by percentage: with maxHP 100,
        // hp 80 gives the repaired sprite, 60 the damaged one and 30 the destroyed one. At 0 or
        // below none match, so the sprite stays as it was.
        if((hp / maxHP) * 100f >= 75f)
        {
            GetComponent<SpriteRenderer>().sprite = repairedBarrierImage;
        }


    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "EnemyAttack")
        {
            string attackSound = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(attackSound);
            hpBar.gameObject.SetActive(true);
            hp -= 5f;
            animator.SetTrigger("Hit");
            // MissionFailed is called on GameManager through Invoke, 1.5 seconds after the hit
            // that brought hp to zero or below.
            if (hp <= 0f)
            {
                animator.SetTrigger("Destroyed");
                GameManager._instance.Invoke("MissionFailed", 1.5f);
            }
        }

        if(col.gameObject.tag == "Car")
        {
            GetComponent<SpriteRenderer>().sprite = destroyedBarrierImage;
            // hp is set to 20 whatever it was, so a healthier barrier is knocked down to 20 and a
            // weaker one is raised to 20.
            hp = 20f;
        }
    }

    private void RepairBarrier()
    {
        repairTime = Time.time + repairRate;
        hp += 5f;
        if(hp>=maxHP)
        {
            hpBar.gameObject.SetActive(false);
        }
    }
}
