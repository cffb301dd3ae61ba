/*
 * Applies the saved weather option at start: 0, also the value for a missing key, enables the
 * weather object, 1 disables it, other values leave it unchanged.
 */
using UnityEngine;

public class Weather : MonoBehaviour
{
    public GameObject weatherGameObject;
    public int weatherSettings;

    // Start is called before the first frame update
    void Start()
    {
        weatherSettings = PlayerPrefs.GetInt("WeatherSettings");
        if (weatherSettings == 0)
        {
            weatherGameObject.SetActive(true);
        }
        else if (weatherSettings == 1)
        {
            weatherGameObject.SetActive(false);
        }
    }
}
