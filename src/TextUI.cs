/*
 * Shows the PlayerPrefs integer under key, re-read every frame; a missing key shows 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextUI : MonoBehaviour
{
    public Text amountText;
    public string key;

    void Start()
    {
        amountText.text = PlayerPrefs.GetInt(key).ToString();
    }

    void Update()
    {
        amountText.text = PlayerPrefs.GetInt(key).ToString();
    }
}
