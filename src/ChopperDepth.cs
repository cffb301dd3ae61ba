/*
 * Sorts the chopper, fan and portal sprites against the player, found by tag in Start. When the
 * player is higher, the chopper and fan draw at order 7 and the portals at 6. When the player is
 * lower, they drop to 0 and -1. At an equal y, or when no player was found, nothing changes.
 */
using UnityEngine;

public class ChopperDepth : MonoBehaviour
{
    public GameObject target;

    public SpriteRenderer fan;
    public SpriteRenderer chopper;
    public SpriteRenderer portal;
    public SpriteRenderer portal1;

    private void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
        if (target)
        {
            if (target.transform.position.y > transform.position.y)
            {
                fan.sortingOrder = 7;
                chopper.sortingOrder = 7;
                portal.sortingOrder = 6;
                portal1.sortingOrder = 6;
            }

            if (target.transform.position.y < transform.position.y)
            {
                fan.sortingOrder = 0;
                chopper.sortingOrder = 0;
                portal.sortingOrder = -1;
                portal1.sortingOrder = -1;
            }
        }
    }
}
