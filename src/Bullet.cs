/*
 * Any contact that isn't the player destroys the bullet 1.5 seconds later.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag != "Player")
        {
            Destroy(gameObject, 1.5f);
        }
    }
}
