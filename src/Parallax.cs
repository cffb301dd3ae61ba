/*
 * Scrolls background layers against camera motion. Each frame the camera's x movement since the
 * last frame is scaled per layer by that layer's depth and eased into the layer's x position.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public Transform[] backgrounds;
    float[] parallaxScales;
    public float[] smoothing;
    private Transform cam;
    private Vector3 previousCamPos;

    void Awake()
    {
        cam = Camera.main.transform;
    }

    private void Start()
    {
        previousCamPos = cam.position;
        parallaxScales = new float[backgrounds.Length];
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // A layer at z = -2 gets scale 2; a layer at z = 0 does not move.
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }
    }

    void Update()
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // If the camera moves +0.5 on x and the scale is 2, parallax is -1, so the target is
            // one unit to the left.
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];

            float backgroundTargetPosX = backgrounds[i].position.x + parallax;

            Vector3 targetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);

            // smoothing needs an entry for each background, and Lerp clamps the step fraction to
            // 1.
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, targetPos, smoothing[i] * Time.deltaTime);
        }
        previousCamPos = cam.position;

    }
}
