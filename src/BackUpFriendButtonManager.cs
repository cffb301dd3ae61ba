using UnityEngine;

/// <summary>
/// Holds the Friend components found under this object, refreshed each time it is enabled.
/// </summary>
public class BackUpFriendButtonManager : MonoBehaviour
{
    [HideInInspector]
    public Friend[] friends;

    // Start is called before the first frame update
    void Start()
    {
        friends = GetComponentsInChildren<Friend>();
    }

    private void OnEnable()
    {
        friends = GetComponentsInChildren<Friend>();
    }
}
