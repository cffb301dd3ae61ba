/*
 * Moves this object each frame along the virtual joystick's axes, at ten units per second per unit
 * of input, and logs the direction as a warning.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    public VirtualJoystick joystick;

    // Update is called once per frame
    void Update()
    {
        Vector3 direction = new Vector3(joystick.Horizontal(), joystick.Vertical(), 0);
        Debug.LogWarning(direction);
        transform.position = transform.position + (direction * 10 * Time.deltaTime);
    }
}
