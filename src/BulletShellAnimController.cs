/*
 * Plays one of two shell-ejection animation triggers, chosen at random, on Awake.
 */
using UnityEngine;

public class BulletShellAnimController : MonoBehaviour
{
    public Animator bulletShellAnim;
    private int randomNumber;

    private void Awake()
    {
        // The integer Range excludes its upper bound, so this yields only 0 or 1.
        randomNumber = Random.Range(0, 2);
        if(randomNumber == 0)
        {
            bulletShellAnim.SetTrigger("BulletAnimRight1");
        } 
        else if(randomNumber == 1)
        {
            bulletShellAnim.SetTrigger("BulletAnimRight2");
        }
    }
}
