/*
 * Drives one weapon card in the upgrade shop, persisting its progress as JSON in the app's
 * persistent data folder. Start loads the saved state and then chooses between the locked,
 * upgradeable and maxed layouts. Update mirrors the current fields into the texts and sliders
 * every frame. The upgrade and unlock handlers charge PlayerData coins or cash, store the new
 * balance in PlayerPrefs and write the file again. maxDamage, maxClip, unlockCost,
 * upgradeCostIncrease and playerLevelToUnlock are never saved, so they always come from the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Serializable snapshot handed to JsonUtility; its public fields become the JSON keys, so renaming
/// one orphans values already on disk.
/// </summary>
[System.Serializable]
public class WeaponData
{
    public float damage;
    public float damageToIncrease;
    public int clip;
    public int clipToIncrease;
    public int upgradeLevel;
    public int upgradeCost;
    public bool unlocked;

    /// <summary>
    /// Parameter order differs from field order; SaveFile passes damage, damageToIncrease, clip,
    /// clipToIncrease, upgradeLevel, upgradeCost, unlocked.
    /// </summary>
    public WeaponData(float damageFloat, float damageToIncreaseFloat, int clipInt, int clipToIncreaseInt, int upgradeLevelInt, int upgradeCostInt, bool unlockedBool)
    {
        damage = damageFloat;
        clip = clipInt;
        upgradeLevel = upgradeLevelInt;
        upgradeCost = upgradeCostInt;
        unlocked = unlockedBool;
        damageToIncrease = damageToIncreaseFloat;
        clipToIncrease = clipToIncreaseInt;
    }
}

/// <summary>
/// The same card state drives several panels, so the fields here mirror the serialized WeaponData
/// plus the Inspector-only limits and costs.
/// </summary>
public class Weapon : MonoBehaviour
{
    public bool unlocked;
    public float maxDamage;
    public float damage;
    public float damageToIncrease;
    public int maxClip;
    public int clip;
    public int clipToIncrease;
    public int upgradeLevel;
    public int upgradeCost;
    public int upgradeCostIncrease;
    public int unlockCost;
    public int playerLevelToUnlock;
    public Text requiredLevelText;
    public string filename;
    public Text damageText;
    public Text clipText;
    public Text unlockAmountText;
    public Text upgradedAmountText;
    public GameObject maxButton;
    public GameObject upgradeButton;
    public GameObject unlockButton;
    public GameObject unlockAmount;
    public GameObject upgradeAmount;
    public GameObject unlockImage;
    public GameObject upgradePanelUpgradeButton;
    public GameObject upgradePanelClipIncrease;
    public GameObject upgradePanelDamageIncrease;
    public float percentage;
    public int firstTimeRun;
    public GameObject mainUpgradePanel;
    public Slider damageSlider;
    public Slider clipSlider;

    // Start is called before the first frame update
    void Start()
    {
        requiredLevelText.text = playerLevelToUnlock.ToString();
        firstTimeRun = PlayerPrefs.GetInt("FirstTimeWeaponOpen");

        LoadFile();
        // The unlock controls are skipped if the file says unlocked or the stored PlayerLevel is
        // strictly greater than playerLevelToUnlock. A level equal to the requirement still shows
        // them.
        if (unlocked || PlayerPrefs.GetInt("PlayerLevel") > playerLevelToUnlock)
        {
            unlockButton.SetActive(false);
            unlockAmount.SetActive(false);
            unlockImage.SetActive(false);
            upgradeAmount.SetActive(true);
        }
        else
        {
            unlockButton.SetActive(true);
            unlockAmount.SetActive(true);
            upgradeAmount.SetActive(false);
        }

        // Level 3 is the top tier set by the upgrade handlers once damage reaches maxDamage, so it
        // shows the max button instead of any price.
        if (upgradeLevel == 3)
        {
            maxButton.SetActive(true);
            upgradeButton.SetActive(false);
            unlockAmount.SetActive(false);
            upgradeAmount.SetActive(false);
        }
        else
        {
            maxButton.SetActive(false);
            upgradeButton.SetActive(true);
        }

        // Slider maxima are set before values so a value above the old maximum is not clamped.
        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;
        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }

    // Update is called once per frame
    void Update()
    {
        damageText.text = damage.ToString();
        clipText.text = clip.ToString();
        unlockAmountText.text = unlockCost.ToString();
        upgradedAmountText.text = upgradeCost.ToString();
        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;
        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }

    /// <summary>
    /// The path is a plain concatenation, so filename must supply any leading separator. Each call
    /// overwrites the whole file.
    /// </summary>
    public void SaveFile()
    {
        string destination = Application.persistentDataPath + filename;

        WeaponData data = new WeaponData(damage, damageToIncrease, clip, clipToIncrease, upgradeLevel, upgradeCost, unlocked);
        File.WriteAllText(destination, JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Every early return leaves the fields at their current values. On a first run, with no file
    /// yet, those are the Inspector defaults.
    /// </summary>
    public void LoadFile()
    {
        string destination = Application.persistentDataPath + filename;
        string json;
        if (File.Exists(destination))
        {
            json = File.ReadAllText(destination);
        }
        else
        {
            Debug.LogError("File not found");
            return;
        }

        WeaponData dataLoaded;
        try
        {
            dataLoaded = JsonUtility.FromJson<WeaponData>(json);
        }
        catch (System.ArgumentException)
        {
            Debug.LogError("Weapon data could not be read");
            return;
        }
        if (dataLoaded == null)
        {
            return;
        }

        damage = dataLoaded.damage;
        clip = dataLoaded.clip;
        upgradeLevel = dataLoaded.upgradeLevel;
        unlocked = dataLoaded.unlocked;
        upgradeCost = dataLoaded.upgradeCost;
        clipToIncrease = dataLoaded.clipToIncrease;
        damageToIncrease = dataLoaded.damageToIncrease;
    }

    public void UpgradeWithCoins()
    {
        // Reloading first means the purchase builds on the saved state rather than on fields that
        // may have changed since.
        LoadFile();
        if (upgradeCost <= PlayerData.Instance.playerCoins)
        {
            PlayerData.Instance.playerCoins -= upgradeCost;
            PlayerPrefs.SetInt("PlayerCoins", PlayerData.Instance.playerCoins);
            // Worked example: clip 30 +10 and damage 40 +10 with maxDamage 100 give clip 40 and
            // damage 50. damageToIncrease then becomes 17 and clipToIncrease 20 for the next
            // purchase, so steps grow each time.
            clip += clipToIncrease;
            if (clip >= maxClip)
            {
                clip = maxClip;
            }
            damage += damageToIncrease;
            if (damage >= maxDamage)
            {
                damage = maxDamage;
            }
            upgradeCost += upgradeCostIncrease;
            damageToIncrease += 7f;
            clipToIncrease += 10;
            // With damage 50 of 100, percentage is 50, so upgradeLevel becomes 1. Below 50 the
            // level is left unchanged. Exactly 100 is reached only when damage was clamped to
            // maxDamage.
            percentage = (damage / maxDamage) * 100;
            if (percentage >= 50f && percentage < 75)
            {
                upgradeLevel = 1;
            }
            if (percentage >= 75 && percentage < 100)
            {
                upgradeLevel = 2;
            }
            if (percentage == 100)
            {
                upgradeLevel = 3;
            }
            SaveFile();
        }
        else
        {
            Debug.Log("You do not have enough coins/cash");
        }

        // This runs whether or not the purchase went through, so the panels always reflect the
        // current damage against maxDamage.
        if (damage >= maxDamage)
        {
            maxButton.SetActive(true);
            upgradePanelUpgradeButton.SetActive(false);
            mainUpgradePanel.SetActive(false);
            upgradeAmount.SetActive(false);
            upgradePanelClipIncrease.SetActive(false);
            upgradePanelDamageIncrease.SetActive(false);
        }
        else
        {
            upgradePanelUpgradeButton.SetActive(true);
            upgradeAmount.SetActive(true);
            upgradePanelClipIncrease.SetActive(true);
            upgradePanelDamageIncrease.SetActive(true);
        }

        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;
        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }

    public void UpgradeWithCash()
    {
        // Same flow as UpgradeWithCoins, charged against PlayerData cash and stored under
        // "PlayerCash".
        LoadFile();
        if (upgradeCost <= PlayerData.Instance.playerCash)
        {
            PlayerData.Instance.playerCash -= upgradeCost;
            PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
            clip += clipToIncrease;
            if (clip >= maxClip)
            {
                clip = maxClip;
            }
            damage += damageToIncrease;
            if (damage >= maxDamage)
            {
                damage = maxDamage;
            }
            upgradeCost += upgradeCostIncrease;
            damageToIncrease += 7f;
            clipToIncrease += 10;
            percentage = (damage/maxDamage) * 100;
            if (percentage >= 50f && percentage < 75)
            {
                upgradeLevel = 1;
            }
            if (percentage >= 75 && percentage < 100)
            {
                upgradeLevel = 2;
            }
            if (percentage == 100)
            {
                upgradeLevel = 3;
            }
            SaveFile();
        }
        else
        {
            Debug.Log("You do not have enough coins/cash");
        }

        if (damage >= maxDamage)
        {
            maxButton.SetActive(true);
            upgradePanelUpgradeButton.SetActive(false);
            upgradeAmount.SetActive(false);
            mainUpgradePanel.SetActive(false);
            upgradePanelClipIncrease.SetActive(false);
            upgradePanelDamageIncrease.SetActive(false);
        }
        else
        {
            upgradePanelUpgradeButton.SetActive(true);
            upgradeAmount.SetActive(true);
            upgradePanelClipIncrease.SetActive(true);
            upgradePanelDamageIncrease.SetActive(true);
        }

        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;
        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }

    /// <summary>
    /// Charges cash and needs a balance at least equal to unlockCost. SaveFile persists unlocked =
    /// true so Start skips the unlock controls next time.
    /// </summary>
    public void UnlockWeapon(GameObject lockImage)
    {
        if (unlockCost <= PlayerData.Instance.playerCash)
        {
            lockImage.SetActive(false);
            unlockButton.SetActive(false);
            unlocked = true;
            PlayerData.Instance.playerCash -= unlockCost;
            PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
            unlockAmount.SetActive(false);
            upgradeAmount.SetActive(true);
            SaveFile();
        }
        else 
        {
            Debug.Log("You do not have enough coins.");
        }
    }

    /// <summary>
    /// Same as UnlockWeapon, but paid from coins and saved under "PlayerCoins".
    /// </summary>
    public void UnlockWeaponWithCoins(GameObject lockImage)
    {
        if (unlockCost <= PlayerData.Instance.playerCoins)
        {
            lockImage.SetActive(false);
            unlockButton.SetActive(false);
            unlocked = true;
            PlayerData.Instance.playerCoins -= unlockCost;
            PlayerPrefs.SetInt("PlayerCoins", PlayerData.Instance.playerCoins);
            unlockAmount.SetActive(false);
            upgradeAmount.SetActive(true);
            SaveFile();
        }
        else
        {
            Debug.Log("You do not have enough coins.");
        }
    }
}
