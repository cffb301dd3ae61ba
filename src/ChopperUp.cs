/*
 * Raises the chopper every frame. Once y passes 1, it stops the "Chopper" sound on every frame.
 * Once y passes 11, it sets its speed to 0, freezes the game with Time.timeScale 0 and disables
 * itself.
 */
using UnityEngine;

public class ChopperUp : MonoBehaviour
{
    public Animator chopperAnim;

    public int chopperSpeed = 5;

    // Update is called once per frame
    void Update()
    {
        chopperAnim.SetTrigger("SparksOn");
        transform.Translate(Vector3.up * chopperSpeed * Time.deltaTime);

        if (transform.position.y > 11f)
        {
            chopperSpeed = 0;
            // A timeScale of 0 makes Time.deltaTime 0 for all scripts, which halts time-based
            // movement everywhere.
            Time.timeScale = 0f;
            GetComponent<ChopperUp>().enabled = false;
        }

        if (transform.position.y > 1f)
        {
            AudioManager._instance.StopSound("Chopper");
        }
    }
}
