/*
 * Each frame, sets the car's sorting order one below the player's SortingGroup order when the car
 * stands higher on screen, and one above it when the car stands lower. At an equal y, the order is
 * left as it was.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class CarDepth : MonoBehaviour
{
    public GameObject player;

    public SortingGroup sortingGroup;

    private void Update()
    {
        if(transform.position.y > player.transform.position.y)
        {
            sortingGroup.sortingOrder = player.GetComponent<SortingGroup>().sortingOrder - 1;
        }
        else if(transform.position.y < player.transform.position.y)
        {
            sortingGroup.sortingOrder = player.GetComponent<SortingGroup>().sortingOrder + 1;
        }
    }
}
