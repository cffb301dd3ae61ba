using UnityEngine;
using UnityEngine.Rendering;


/// <summary>
/// this just give depth for animation of supoort character in that game
/// </summary>
public class SupportCharacterDepth : MonoBehaviour
{
    public GameObject player;
    public SortingGroup supportCharacterSortingGroup;
    public Transform playerTransform;
    public SortingGroup playerSortingGroup;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerTransform = player.transform;
        playerSortingGroup = player.GetComponent<SortingGroup>(); 
    }

    // Update is called once per frame
    void Update()
    {
        // At equal y the order is left unchanged.
        if (transform.position.y < playerTransform.position.y)
        {
            supportCharacterSortingGroup.sortingOrder = playerSortingGroup.sortingOrder + 1;
        }

        else if (transform.position.y > playerTransform.position.y)
        {
            supportCharacterSortingGroup.sortingOrder = playerSortingGroup.sortingOrder - 1;
        }
    }
}
