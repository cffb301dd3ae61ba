using UnityEngine;

/// <summary>
/// Hides this object on start when the PlayerPrefs int under key is 0 or missing.
/// </summary>
public class BoosterDeActivate : MonoBehaviour
{
    public string key;

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt(key) <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
