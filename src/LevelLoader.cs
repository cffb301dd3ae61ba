/*
 * Applies the saved graphics choice, then loads the MainMenu scene asynchronously while showing
 * its progress on a slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {

    public Slider loadingBar;
    public int graphicsSettings;
    // Use this for initialization
        void Start()
    {
        // A missing key reads as 0, which selects quality level 5. A value of 1 selects level 0,
        // and any other value leaves quality unchanged.
        graphicsSettings = PlayerPrefs.GetInt("GraphicsSettings");
        if (graphicsSettings == 0)
        {
            QualitySettings.SetQualityLevel(5);
        }
        else if (graphicsSettings == 1)
        {
            QualitySettings.SetQualityLevel(0);
        }
        StartCoroutine(LoadSceneAsync());
    }

    IEnumerator LoadSceneAsync()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("MainMenu");

        while (!operation.isDone)
        {
            // Load progress stops at 0.9 until the scene activates, so dividing by 0.9 maps it
            // onto 0 to 1. For example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            loadingBar.value = progress;

            yield return null;
        }
    }

}
