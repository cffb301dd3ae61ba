/*
 * Lowers the chopper at chopperSpeed units per second from the moment it starts, after playing its
 * sound and sparks trigger. Its graphics are enabled once y drops below -9. At -13.5 or below it
 * stops, detaches from its parent, opens the portal, shows the mission-complete panel and disables
 * itself, so Update no longer runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chopper : MonoBehaviour
{

    public GameObject chopperGfx;
    public GameObject chopperPortal;
    public bool chopperDown;
    public GameObject mainMissionCompletePanel;
    public Animator chopperAnim;


    public int chopperSpeed = 5;

    // Start is called before the first frame update
    void Start()
    {
        AudioManager._instance.PlaySound("Chopper");
        chopperAnim.SetTrigger("SparksOn");
    }

    // Update is called once per frame
    void Update()
    {
        ChopperDown();
    }

    void ChopperDown()
    {
        // Multiplying up by the negated speed moves the chopper downward.
        transform.Translate(Vector3.up * -chopperSpeed * Time.deltaTime);

        if (transform.position.y < -9f)
        {
            chopperGfx.SetActive(true);
        }

        if (transform.position.y <= -13.5)
        {
            chopperDown = true;
            chopperSpeed = 0;
            // Clearing the parent keeps the current world position and stops the chopper following
            // any movement of its former parent.
            transform.parent = null;
            chopperPortal.SetActive(true);

            mainMissionCompletePanel.GetComponentInChildren<Text>().text = "Main mission complete. Get inside UFO to escape";
            mainMissionCompletePanel.SetActive(true);

            GetComponent<Chopper>().enabled = false;
        }
    }
}
