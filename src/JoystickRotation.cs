/*
 * Turns this object about the z axis to face the pointer's world position while the primary mouse
 * button is held.
 */
using UnityEngine;

public class JoystickRotation : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButton(0))
        {
            Vector3 difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            difference.Normalize();

            // Atan2 measures the angle from the +x axis. For example, a pointer straight above
            // gives 90 degrees.
            float rotation_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rotation_z);
        }


    }
}
