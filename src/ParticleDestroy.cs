using UnityEngine;

/// <summary>
/// Removes its object timeToDestroy seconds after Start.
/// </summary>
public class ParticleDestroy : MonoBehaviour
{
    public float timeToDestroy;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,timeToDestroy);
    }

    
}
