using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A state machine run in Update. In Start, the car drives right at carSpeed until x reaches 1.27,
/// or -6 in ProtectChopper levels, then switches to Stop. In Stop, it silences its audio, sets its
/// speed to 0 and sets the idle triggers every frame. In End, it drives on until x reaches
/// distanceToCover + 10 in TravelDistance missions, or 80 otherwise, then switches to Stop. Lift
/// shows the mission panel and the portal. Go drives right while the joystick moves the car up and
/// down. Stop, Lift and Go never change the state in this class, so leaving them depends on other
/// code setting currentCarState.
/// </summary>
public class Car : MonoBehaviour
{
    public enum CarState
    {
        Start, //running into screen
        Stop, //Stopped into screen
        End, //running till end of level
        Lift,
        Go
    }

    public CarState currentCarState;

    public float carMoveSpeed;
    public float carSpeed;

    public Animator carAnimator;

    public AudioSource carAudio;

    public GameObject player;
    public GameObject portal;

    public GameObject mainMissionPanel;

    public float xOffset;
    public Rigidbody2D rb;

    public VirtualJoystick joystick;

    public bool carAnimCoroutineCalledOnce;

    private void Update()
    {
        switch(currentCarState)
        {
            case CarState.Start:

                if (!carAudio.isPlaying)
                {
                    carAudio.Play();
                }

                carMoveSpeed = carSpeed;

                transform.Translate(Vector3.right * carMoveSpeed * Time.deltaTime);
                // The mission type is looked up through Configurations, using the world and level
                // ids held in LevelManager. In ProtectChopper levels the car halts far earlier, at
                // x -6.
                if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission != MissionType.ProtectChopper)
                {
                    if (transform.position.x >= 1.27)
                    {
                        currentCarState = CarState.Stop;
                    }
                }
                else if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
                {
                    if (transform.position.x >= -6f)
                    {
                        currentCarState = CarState.Stop;
                    }
                }
            break;

            case CarState.Stop:

                // This branch runs on every frame while the car is stopped, so the audio Stop call
                // and both triggers repeat each frame.
                carAudio.Stop();
                carAnimator.SetTrigger("CarIdleRunning");
                carAnimator.SetTrigger("SmokeIdle");
                carMoveSpeed = 0f;
            break;

            case CarState.End:

                carMoveSpeed = carSpeed;
                carAnimator.SetTrigger("CarMoving");
                carAnimator.SetTrigger("SmokeRunning");
                transform.Translate(Vector3.right * carMoveSpeed * Time.deltaTime);
                if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.TravelDistance)
                {
                    if (transform.position.x >= (GameManager._instance.distanceToCover + 10))
                    {
                        currentCarState = CarState.Stop;
                    }
                }
                else if (transform.position.x >= 80f)
                {
                    currentCarState = CarState.Stop;
                }
            break;

            case CarState.Lift:
                // Overwrites the text of the panel's first Text child on every frame while the car
                // is in Lift.
                mainMissionPanel.GetComponentInChildren<Text>().text = "Main mission completed! Get inside back of car to escape!!";
                mainMissionPanel.SetActive(true);
                portal.SetActive(true);
                break;

            case CarState.Go:

                if (!carAudio.isPlaying)
                {
                    carAudio.Play();
                }

                // CameraFollow reads xOffset, so the camera leads the car by 5 units while it is
                // in Go.
                xOffset = 5f;

                StartCoroutine(CarRunningAnimStart());

                // carMoveSpeed is not assigned in Go, so the car keeps whatever speed it already
                // held; a Stop before this leaves it at 0.
                transform.Translate(Vector3.right * carMoveSpeed * Time.deltaTime);
            break;


        }
        // Runs after the switch on every frame, but does nothing unless the state is Go.
        MoveCarUpDown();
    }

    public void MoveCarUpDown()
    {
        if (currentCarState == CarState.Go)
        {
            Vector3 movement = new Vector3(0f, joystick.Vertical(), 0);

            // Vertical speed is a third of carMoveSpeed, scaled by the joystick value. Example:
            // carMoveSpeed 9 and Vertical() 1 give 3 units per second.
            transform.position += movement * carMoveSpeed / 3 * Time.deltaTime;

            // The car's y is held between -17 and -12.
            if (transform.position.y < -17f)
            {
                transform.position = new Vector2(transform.position.x, -17f);
            }
            else if (transform.position.y > -12f)
            {
                transform.position = new Vector2(transform.position.x, -12f);
            }
        }
    }

    /// <summary>
    /// Each call waits 2 seconds, then switches the Animator to the moving and smoke-running
    /// triggers.
    /// </summary>
    IEnumerator CarRunningAnimStart()
    {
        carAnimCoroutineCalledOnce = true;
        yield return new WaitForSeconds(2);
        carAnimator.SetTrigger("CarMoving");
        carAnimator.SetTrigger("SmokeRunning");
    }
}
