/*
 * Drives the level-select screen as a singleton set in Awake. ShowLevelDetails records the chosen
 * level in currLevel and in the static worldId and levelId. It highlights that level within its
 * world and fills the buttons, stars, cost and mission texts from Configurations. UnlockLevel and
 * UnlockWorld spend PlayerData cash, save the unlock and the new cash total, and refresh the view.
 * PageChanged switches between a world's level info and its locked panel. PlayGame starts the
 * background music and asks MenuUI for a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class GoldPrizeData
{
    public int tag;
    public int amount;
    public Sprite image;
}
[System.Serializable]
public class CashPrizeData
{
    public int tag;
    public int amount;
    public Sprite image;
}
[System.Serializable]
public class BoosterPrizeData
{
    public int tag;
    public string name;
    public string key;
    public Sprite image;
}
public class LevelManager : MonoBehaviour {

    public GameObject loadingScreenPanel;
    public WorldsData[] worlds;
    public Text levelMissionTitle;
    public Text worldTitleText;
    public Text levelCostText;
    public Text worldCostText;
    public Text worldStarText;
    public Text missionOnDeplyScreen;
    public Image[] levelStars;
	public Text[] levelMissions;
    public GameObject unlockBtn;
    public GameObject deployBtn;
    public GameObject infoPanel;
    public GameObject lockWorldUI;
    public MenuUI menuUI;
    public Sprite[] starSp;
    /// <summary>
    /// These are static, so any script can read the selection and it outlives this instance.
    /// </summary>
    public static int worldId;
    public static int levelId;
    public static LevelManager Instance;
    internal LevelItem currLevel;
    void Awake(){
        Instance = this;
    }
	/// <summary>
	/// Running Start as a coroutine selects the first level of world 0 half a second after the
	/// scene starts rather than in the first frame.
	/// </summary>
	IEnumerator Start(){
        yield return new WaitForSeconds(0.5f);
        ShowLevelDetails(worlds[0].lvlItems[0]);
	}
    public void UnlockLevel(){
		// The cost check uses currLevel, while the saved unlock key is built from the static
		// worldId and levelId. On success, cash is lowered and saved under PlayerCash, and the
		// item and panel are refreshed.
		if (Configurations.Instance.worldData[currLevel.worldId].levelData[currLevel.id].levelCost <= PlayerData.Instance.playerCash) {
            Debug.Log("LevelUnlocked");
			PlayerPrefz.SetBool (string.Format ("WORLD_{0}LEVEL_{1}UNLOCKED",worldId,levelId,1), true);
			PlayerData.Instance.playerCash -= Configurations.Instance.worldData[currLevel.worldId].levelData[currLevel.id].levelCost;
			PlayerPrefs.SetInt ("PlayerCash", PlayerData.Instance.playerCash);
			currLevel.isUnlocked = true;
            ShowLevelDetails(currLevel);
		}
        else
        {
            Debug.Log("You do not have enough cash");
            menuUI.screens[12].SetActive(true);
        }
	}
	public void ShowLevelDetails(LevelItem lvl){
        // Collected from this object's children so the other items' highlights can be cleared.
        LevelItem[] levelItems = GetComponentsInChildren<LevelItem>();
        currLevel = lvl;
        worldId = currLevel.worldId;
		levelId = currLevel.id;
        Debug.Log(string.Format("{0} {1}",worldId,levelId));
        if (lvl.isUnlocked)
        {
            currLevel.activeState.SetActive(true);
            currLevel.lockActiveState.SetActive(false);
        }
        else
        {
            // A locked selection turns on its lock highlight, and its activeState is left as it
            // was.
            currLevel.lockActiveState.SetActive(true);
        }
        // Other levels in the same world lose both highlights. Items in other worlds are left
        // untouched.
        foreach (LevelItem levelItem in levelItems)
        {
            if (levelItem.worldId == worldId)
            {
                if(levelItem.id != levelId)
                {
                    levelItem.activeState.SetActive(false);
                    levelItem.lockActiveState.SetActive(false);
                }
            }
        }
			deployBtn.SetActive (currLevel.isUnlocked);
			unlockBtn.SetActive (!currLevel.isUnlocked);
			levelStars [0].sprite = starSp [lvl.mission1?1:0];
			levelStars [1].sprite = starSp [lvl.mission2?1:0];
			levelStars [2].sprite = starSp [lvl.mission3?1:0];
        if (!lvl.isUnlocked)
        {
            // The cost text is rewritten only for locked levels, and the label is hidden for
            // unlocked ones.
            levelCostText.text = Configurations.Instance.worldData[lvl.worldId].levelData[lvl.id].levelCost.ToString();
        }
        levelCostText.gameObject.SetActive(!lvl.isUnlocked);

        missionOnDeplyScreen.text = Configurations.Instance.worldData[lvl.worldId].levelData[lvl.id].levelMissions.missionTitle;

        levelMissions[0].text = Configurations.Instance.worldData[lvl.worldId].levelData[lvl.id].levelMissions.missionTitle;
        levelMissions[1].text = Configurations.Instance.worldData[lvl.worldId].levelData[lvl.id].levelMissions.missionTitle2;
        levelMissions[2].text = Configurations.Instance.worldData[lvl.worldId].levelData[lvl.id].levelMissions.missionTitle3;
    }

    internal void PageChanged(int worldIndex)
    {
        worldTitleText.text = Configurations.Instance.worldData[worldIndex].worldName;
        worldId = worldIndex;
        // worldId is set before this check, so UnlockWorld acts on the page shown last.
        if (worlds[worldId].isUnlocked)
        {
            infoPanel.SetActive(true);
            lockWorldUI.SetActive(false);
            ShowLevelDetails(worlds[worldId].lvlItems[0]);
        }
        else
        {
            infoPanel.SetActive(false);
            lockWorldUI.SetActive(true);
            worldCostText.text = Configurations.Instance.worldData[worldIndex].worldCost.ToString();
            worldStarText.text = Configurations.Instance.worldData[worldIndex].starsToUnlock.ToString();

        }

    }

    public void UnlockWorld()
    {
        if (PlayerData.Instance.playerCash >= Configurations.Instance.worldData[worldId].worldCost)
        {
            worlds[worldId].isUnlocked = true;
            // Saved under WORLDUNLOCKED_ plus the index. PageChanged runs before cash is deducted,
            // so the world's panel is rebuilt while cash still holds the old amount.
            PlayerPrefz.SetBool("WORLDUNLOCKED_" + worldId, true);
            PageChanged(worldId);
            PlayerData.Instance.playerCash -= Configurations.Instance.worldData[worldId].worldCost;
            PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
        }
        else
        {
            Debug.Log("You do not have enough cash");
            menuUI.screens[12].SetActive(true);
        }
    }

    public void PlayGame()
    {
        
        AudioManager._instance.musicSource.clip = AudioManager._instance.bgScore;
        AudioManager._instance.musicSource.Play();
        string sceneName = Configurations.Instance.worldData[currLevel.worldId].levelData[currLevel.id].sceneName;
        // Scene names World1, World2 and World3 start MenuUI's scene coroutine with 2, and every
        // other name starts it with 3.
        if (sceneName.Equals("World1") || sceneName.Equals("World2") || sceneName.Equals("World3"))
        {
            menuUI.SceneStartCoroutine(2);
        }
        else
        {
            menuUI.SceneStartCoroutine(3);
        }
    }

    public void OnClickOpenPrivacy()
    {
        Application.OpenURL("https://privacy.example/policy");
    }
}
