using UnityEngine;

//STOPWATCH: which count the levelScoreTime
public class StopwatchTimer : MonoBehaviour
{
    public float seconds;
    public bool startStopwatch;


    // Update is called once per frame
    void Update()
    {
        // Counts only while startStopwatch is set; elapsed time is in scaled game seconds.
        if (startStopwatch) {
            seconds += Time.deltaTime;
            Debug.Log(seconds);
        }
    }
}
