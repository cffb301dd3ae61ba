/*
 * Player behaviour that feeds an animator. Update fires the flamethrower trigger on every frame
 * Fire1 is held and the flashbomb trigger once per Fire2 press. The _sameHands property stores a
 * flag and mirrors it to the GunHold parameter. MovePlayer moves by the input axes and sets Walk,
 * and MeleAttack activates the melee object.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float moveSpeed = 2f;
    public bool isWalking;
    /// <summary>
    /// Serializable so the gun table can be filled in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct GunData
    {
        public string gunName;
        public bool sameHands;
        public GameObject gun;
    }


    public GunData[] gunData;

    public Animator animator;


    public GameObject mele;
    public GameObject gun;

 
    public bool sameHands = false;


    public bool _sameHands
    {
        // Both branches pass the new value, so GunHold always equals sameHands after a set.
        get => sameHands; set
        {
            sameHands = value;
            if (sameHands)
            {
                animator.SetBool("GunHold", sameHands);
            }
            else if (!sameHands)
            {
                animator.SetBool("GunHold", sameHands);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetButton("Fire1"))
        {
            animator.SetTrigger("FlamethrowerShoot");
        }

        if (Input.GetButtonDown("Fire2"))
        {
            animator.SetTrigger("FlashbombThrow");
        }


    }

    void MovePlayer()
    {
        Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);

        // Counts as walking whenever either axis reads nonzero.
        isWalking = Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0;

        transform.position += direction * Time.deltaTime * moveSpeed;

        animator.SetBool("Walk", isWalking);
    }

    public void MeleAttack()
    {
        mele.SetActive(true);
    }

}
