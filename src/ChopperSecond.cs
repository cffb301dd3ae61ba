/*
 * Moves the chopper up at chopperSpeed, which has no default and comes from the inspector, and
 * sets the sparks trigger every frame. Its graphics are enabled whenever y is at or below -4.5.
 * When y reaches chopperStopPosition, it stops, detaches from its parent, opens the portal, shows
 * the success panel with its message and disables itself. Start switches the Animator on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChopperSecond : MonoBehaviour
{
    public int chopperSpeed;

    public GameObject chopperGfx;
    public GameObject chopperPortal;
    public bool chopperDown;
    public float chopperStopPosition;

    public GameObject mainMissionSuccessPanel;

    public Animator animator;
    public Animator chopperAnim;

    private void Start()
    {
        animator.enabled = true;
    }

    private void Update()
    {
        ChopperStart();
    }

    void ChopperStart()
    {
        transform.Translate(Vector3.up * chopperSpeed * Time.deltaTime);
        chopperAnim.SetTrigger("SparksOn");
        if (transform.position.y <= -4.5f)
        {
            chopperGfx.SetActive(true);
        }
        if (transform.position.y >= chopperStopPosition)
        {
            chopperDown = true;
            chopperSpeed = 0;
            // Clearing the parent keeps the world position where the chopper stopped.
            transform.parent = null;
            chopperPortal.SetActive(true);

            mainMissionSuccessPanel.GetComponentInChildren<Text>().text = "Main mission complete. Get inside UFO to escape!";
            mainMissionSuccessPanel.SetActive(true);

            GetComponent<ChopperSecond>().enabled = false;
        }
    }
}
