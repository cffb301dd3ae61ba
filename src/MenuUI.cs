/*
 * Drives the main menu. ShowPanel and ShowScreen each activate exactly one entry of their arrays
 * by index. Start shows the first screen and loads the XP bar and level from PlayerPrefs, and
 * Update refreshes the coin, cash, star and free-spin displays every frame. SceneStartCoroutine
 * shows the loading panel while a scene loads asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    public Text playerCoinText;
    public Text playerExp;
    public Text playerLevel;

    public Text playerCashText;
    public Text starsCollectedText;

    //XP Bar
    public Slider playerExpBar;

    public GameObject freeSpinsGameObject;
    public Text freeSpins;

    public GameObject[] panels;
    public GameObject[] screens;
    public GameObject loadingScreenPanel;

    public ScrollRect iapScrollRect;


    public void ShowPanel(int id)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            // An id outside the array hides every panel.
            panels[i].SetActive(id == i);
        }
    }

    public void ShowScreen(int id)
    {
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(id == i);
        }
    }

    public void CloseAllPopUpsAndScreens()
    {
        foreach (GameObject p in panels)
        {
            if (p.activeSelf) { p.SetActive(false); }
        }

        foreach (GameObject s in screens)
        {
            if (s.activeSelf) { s.SetActive(false); }
        }
    }

    public void PositionIAPScrollRect(float pos)
    {
        // 0 is the left end of the in-app purchase scroll and 1 the right end.
        iapScrollRect.horizontalNormalizedPosition = pos;
    }

    // Start is called before the first frame update
    void Start()
    {
        ShowScreen(0);
        // XP and level are read only here, so they show the values saved when the menu started.
        playerExpBar.maxValue = PlayerPrefs.GetInt("ToNextLevel");
        playerExpBar.value = PlayerPrefs.GetInt("PlayerExp");
        playerLevel.text = (PlayerPrefs.GetInt("PlayerLevel")).ToString();
        playerExp.text = (PlayerPrefs.GetInt("PlayerExp")).ToString();


    }

    // Update is called once per frame
    void Update()
    {
        playerCoinText.text = PlayerData.Instance.playerCoins.ToString();
        playerCashText.text = PlayerData.Instance.playerCash.ToString();

        // For example, 12 of 40 stars shows as "12 / 40".
        starsCollectedText.text = string.Format("{0} / {1}", PlayerData.Instance.totalStars, Configurations.Instance.totalStarsToBeCollected);

        // The free-spin badge appears only while at least one token is saved.
        if (PlayerPrefs.GetInt("FreeSpins") > 0)
        {
            freeSpins.text = PlayerPrefs.GetInt("FreeSpins").ToString();
            freeSpinsGameObject.SetActive(true);
        }
        else
        {
            freeSpinsGameObject.SetActive(false);
        }



    }

    public void SceneStartCoroutine(int index)
    {
        StartCoroutine(LoadAsynchronously(index));
    }


    IEnumerator LoadAsynchronously(int index)
    {
        loadingScreenPanel.SetActive(true);
        AsyncOperation operation = SceneManager.LoadSceneAsync(index);
        // Waits frame by frame until loading finishes, keeping the loading panel up for the whole
        // load.
        while (!operation.isDone)
        {
            yield return null;
        }
    }



}
