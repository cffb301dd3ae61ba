/*
 * Counts down from GameManager's timerInSeconds, or from a value given to StartTimer, keeping a
 * whole-second copy; it keeps going below zero.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public float timer;
    public int timerInInt;

    void Start()
    {
        timer = GameManager._instance.timerInSeconds;
    }

    public void Update()
    {
        timer -= Time.deltaTime;
        // The cast truncates toward zero: 3.7 gives 3 and -0.5 gives 0.
        timerInInt = (int)timer;
    }

    public void StartTimer (float seconds)
    {
        timer = seconds;

        // Calling Update straight away subtracts this frame's deltaTime and refreshes timerInInt
        // at once.
        Update();
    }
}
