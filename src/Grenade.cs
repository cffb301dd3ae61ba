/*
 * Spawns the blast effect at blastPosition when Blast is called, then removes the effect after 3.5
 * seconds and the grenade 0.1 seconds later.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    public GameObject blastEffect;
    public Transform blastPosition;
    public CameraShaker cameraShake;
    
    // Start is called before the first frame update
    void Start()
    {
        cameraShake = FindObjectOfType<CameraShaker>();
    }

    public void Blast()
    {
        GameObject blastFX = Instantiate(blastEffect, blastPosition.position, Quaternion.identity);

        Destroy(blastFX, 3.5f);
        Destroy(gameObject, 3.6f);
    }
}
