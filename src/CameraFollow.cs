/*
 * Moves the camera in LateUpdate, which runs after targets have moved, in one of two modes chosen
 * by the target's tag. With the player as target, and only once GameManager's roundStartTime
 * reaches 0, the camera keeps its y within -14 to -12.45 and follows x once the player is past
 * -3.5. With the car as target, it snaps to the car's x plus the car's xOffset, at a fixed y of
 * -12. OpenLimit, when started as a coroutine, waits 7 seconds, sets limitX to maxLimitX, and
 * shows the arrow for 3 seconds.
 */
using System.Collections;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject target;

    public GameObject arrow;

    public float moveSpeed;

    public float carXOffset;

    public float offsetX;
    public float maxLimitX;
    public float limitX;

    public bool limitOpened;

    private Vector3 targetPos;

    void Start()
    {
        // A z of -10 places the camera in front of the 2D scene. Copying that z into targetPos
        // keeps it when targetPos is assigned later.
        transform.position = new Vector3(target.transform.position.x,target.transform.position.y, -10);
        targetPos.z = transform.position.z;
    }

    void LateUpdate()
    {
        if (target.tag == "Player" && GameManager._instance.roundStartTime <= 0)
        {
            // With moveSpeed at 1, the multiplications below leave the player's x unchanged.
            moveSpeed = 1;

            // The Y position is clamped to the band -14 to -12.45; targetPos.y tracks the player
            // inside it and holds the clamp outside it.
            if (target.transform.position.y <= -14f)
            {
                transform.position = new Vector3(target.transform.position.x * moveSpeed + offsetX, -14f, transform.position.z);
                targetPos.y = -14f;
            }

            if(target.transform.position.y >= -12.45)
            {
                transform.position = new Vector3(target.transform.position.x * moveSpeed + offsetX, -12.45f, transform.position.z);
                targetPos.y = -12.45f;
            }

            if (target.transform.position.y < -12.45f)
            {
                if(target.transform.position.y > -14f)
                {
                    targetPos.y = target.transform.position.y;
                }                
            }

            // Horizontal follow begins only after the player passes x = -3.5, which keeps the
            // level's left edge in view.
            if(target.transform.position.x > -3.5f)
            {
                // While the player is at or left of -3.5, targetPos.x keeps its previous value.
                // Before the first follow, that value is 0, because Start sets only targetPos.z.
                targetPos.x = target.transform.position.x * moveSpeed;
            }

            transform.position = targetPos;
        }

        // No smoothing is applied in this mode. xOffset is read every frame, so when the car sets
        // it to 5 in its Go state, the view shifts 5 units ahead of the car.
        if(target.tag == "Car")
        {
            carXOffset = target.GetComponent<Car>().xOffset;
            moveSpeed = 10f;
            transform.position = new Vector3(target.transform.position.x + carXOffset, -12f, -10);
        }
    }

    IEnumerator OpenLimit()
    {
        yield return new WaitForSeconds(7);
        limitX = maxLimitX;
        arrow.SetActive(true);
        yield return new WaitForSeconds(3);
        arrow.gameObject.SetActive(false);
    }
}
