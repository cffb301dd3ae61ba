/*
 * Moves a character to the right from its starting point once GameManager's round countdown has
 * reached zero. It stops when it has covered GameManager's distance or its health runs out. Each
 * enemy attack trigger costs it 5 health, shows and updates its health bar, and plays the
 * attacker's sound. Each frame it also draws itself just in front of or just behind the player by
 * comparing heights.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Grandpa : MonoBehaviour
{
    public float moveSpeed;
    public float health;

    public float distanceToCover;

    public Vector2 startPos;

    public GameManager gameManager;

    public Animator animator;

    public Slider hpBar;

    public GameObject player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        // Start point and target distance are fixed here, so every later distance check is
        // measured from the spawn position.
        startPos = transform.position;
        distanceToCover = gameManager.distanceToCover;
        
        hpBar.maxValue = health;
        hpBar.minValue = 0;
        hpBar.value = health;
        // The bar starts full and hidden, and the first hit reveals it.
        hpBar.gameObject.SetActive(false);
    }

    void Update()
    {
        if (GameManager._instance.roundStartTime <= 0)
        {
            if (health > 0)
            {
                // Distance is measured in a straight line from startPos, so vertical drift also
                // counts toward distanceToCover.
                if (Vector2.Distance(startPos, transform.position) <= distanceToCover)
                {
                    transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
                    animator.SetBool("Walking", true);
                    Debug.Log(Vector2.Distance(startPos, transform.position));
                }
                else
                {
                    animator.SetBool("Walking", false);
                }
            }
            else
            {
                animator.SetBool("Walking", false);
            }

            // A lower y draws one order above the player and a higher y one order below; an equal
            // y leaves the order unchanged.
            if (transform.position.y < player.transform.position.y)
            {
                gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                    player.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
            }
            else if (transform.position.y > player.transform.position.y)
            {
                gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                    player.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "EnemyAttack")
        {
            var sound = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(sound);
            
            animator.SetTrigger("Hit");
            // Example: health 20 reaches 0 on the fourth hit, which also fires the Death trigger.
            health = health - 5f;
            hpBar.gameObject.SetActive(true);
            hpBar.value = health;

            if (health <= 0)
            {
                animator.SetTrigger("Death");
            }
        }
    }
}
