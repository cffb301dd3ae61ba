using UnityEngine;

/// <summary>
/// Moves down while the Enemy timer is at or above zero. Once it goes negative, this script
/// disables itself for good.
/// </summary>
public class MoveAlien : MonoBehaviour
{
    public float moveSpeed;
    public float time;

    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        time = GetComponent<Enemy>().timer;
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Read every frame so the animator's Time parameter follows the Enemy timer.
        time = GetComponent<Enemy>().timer;

        animator.SetFloat("Time", time);

        if (time >= 0.0f)
        {
            transform.Translate(Vector3.up * -moveSpeed * Time.deltaTime);
        }
        if (time < 0.0f)
        {
            GetComponent<MoveAlien>().enabled = false;

        }


    }
}
