/*
 * Runs the weapon shop panel. On enable it fills each child WeaponItem from PlayerPrefs, falling
 * back to Configurations.Instance.gunData at the same index, then hides guns bound to a slot other
 * than the one TestWeaponManager has open. ShowUpgradeDetails must run before UpgradeGun, since it
 * sets currentWeapon and the panel fields and resets the percentages Upgrade reads to choose a
 * star level. Unlock and UpgradeGun charge PlayerData balances and save results to PlayerPrefs.
 * SelectWeapon and DeselectWeapon bind or unbind a gun on TestWeaponManager's current gun slot and
 * refresh that slot's image and stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunDataManager : MonoBehaviour
{
    /// <summary>
    /// OnEnable pairs index i with Configurations.Instance.gunData[i], so child order must follow
    /// configuration order and gunData needs at least as many entries.
    /// </summary>
    public WeaponItem[] weaponItems;

    public Text upgradePanelGunName;
    public Text upgradePanelDamageAmount;
    public Text upgradePanelClipAmount;
    public Text upgradePanelDamageIncreaseAmount;
    public Text upgradePanelClipIncreaseAmount;
    public Text upgradePanelCostAmount;
    public Image upgradePanelGunImage;
    public Image upgradePanelCostImage;
    public Image[] upgradePanelStars;
    public Sprite[] starsSP;
    public GameObject upgradePanel;
    public GameObject upgradeButton;
    /// <summary>
    /// Static copy of the id last opened by ShowUpgradeDetails, readable without an instance.
    /// </summary>
    public static int gunId;
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one reached through Instance.
    /// </summary>
    public static GunDataManager Instance;
    public WeaponItem currentWeapon;
    /// <summary>
    /// Both are percentages of the item's maximum; ShowUpgradeDetails resets them to 0 and Upgrade
    /// sets them, and only clipPercent decides the star level.
    /// </summary>
    public float damagePercent;
    public float clipPercent;
    public int currentDamage;
    /// <summary>
    /// Counted only in OnEnable, including guns hidden there; DeselectWeapon refuses to clear a gun
    /// unless more than one was counted.
    /// </summary>
    public int totalActiveGuns;
    public MenuUI menuUi;
    
    /// <summary>
    /// Write through _upgradeLevel rather than here, so the panel stars are redrawn.
    /// </summary>
    private int upgradeLevel;

    public int _upgradeLevel
    {
        get { return upgradeLevel; }
        set
        {
            upgradeLevel = value;

            // Stars fill from the left with starsSP[1] and the rest get starsSP[0]; for example,
            // level 2 fills the first two. Zero or negative values fill none.
            if (upgradeLevel < 1)
            {
                upgradePanelStars[0].sprite = starsSP[0];
                upgradePanelStars[1].sprite = starsSP[0];
                upgradePanelStars[2].sprite = starsSP[0];
            }
            else if (upgradeLevel == 1)
            {
                upgradePanelStars[0].sprite = starsSP[1];
                upgradePanelStars[1].sprite = starsSP[0];
                upgradePanelStars[2].sprite = starsSP[0];
            }
            else if (upgradeLevel == 2)
            {
                upgradePanelStars[0].sprite = starsSP[1];
                upgradePanelStars[1].sprite = starsSP[1];
                upgradePanelStars[2].sprite = starsSP[0];
            }

            else if (upgradeLevel >= 3)
            {
                upgradePanelStars[0].sprite = starsSP[1];
                upgradePanelStars[1].sprite = starsSP[1];
                upgradePanelStars[2].sprite = starsSP[1];
                // At level 3 or above the increase labels and the upgrade button are hidden.
                // ShowUpgradeDetails shows them again before assigning the level, so a lower-level
                // gun opened next gets them back.
                upgradePanelDamageIncreaseAmount.gameObject.SetActive(false);
                upgradePanelClipIncreaseAmount.gameObject.SetActive(false);
                upgradeButton.SetActive(false);
            }
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        
        // GetComponentsInChildren skips inactive objects by default, which is why OnDisable
        // reactivates every item. Without that, guns hidden last time would drop out and shift the
        // index pairing with gunData.
        weaponItems = GetComponentsInChildren<WeaponItem>();

        // Each saved value is read from a GUN_{name}_ key with the configured value as default, so
        // a gun never saved shows its configuration; maximums, unlock cost and images come only
        // from configuration. Index 0 is handled separately: its unlocked flag is the configured
        // isunlocked rather than a saved key, and its active flag falls back to the configured
        // isActive.
        weaponItems[0].ShowWeaponDetails(0, Configurations.Instance.gunData[0].name,
            PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].damage),
            Configurations.Instance.gunData[0].maxDamage,
            PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE_INCREASE", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].damageToIncrease),
            PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].clip),
            Configurations.Instance.gunData[0].maxClip,
            PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP_INCREASE", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].clipToIncrease),
            PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].upgradCost),
            Configurations.Instance.gunData[0].unlockCost,
            Configurations.Instance.gunData[0].costImage,
            Configurations.Instance.gunData[0].gunImage,
            PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].upgradeLevel),
            Configurations.Instance.gunData[0].isunlocked,
            PlayerPrefz.GetBool(string.Format("GUN_{0}_MAXED", Configurations.Instance.gunData[0].name)),
            PlayerPrefz.GetBool(string.Format("GUN_{0}_IS_ACTIVE", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].isActive),
            PlayerPrefs.GetString(string.Format("GUN_{0}_ACTIVE_ON_SLOT", Configurations.Instance.gunData[0].name),
                Configurations.Instance.gunData[0].activeOnSlot));


        // The remaining guns read their unlocked flag from GUN_{name}_UNLOCKED, which Unlock
        // writes, and pass no configured default for the active flag.
        for (int i = 1; i < weaponItems.Length; i++)
        {
            weaponItems[i].ShowWeaponDetails(i, Configurations.Instance.gunData[i].name,
                PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[i].name),
                    Configurations.Instance.gunData[i].damage),
                Configurations.Instance.gunData[i].maxDamage,
                PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE_INCREASE", Configurations.Instance.gunData[i].name),
                    Configurations.Instance.gunData[i].damageToIncrease),
                PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[i].name),
                    Configurations.Instance.gunData[i].clip),
                Configurations.Instance.gunData[i].maxClip,
                PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP_INCREASE", Configurations.Instance.gunData[i].name),
                    Configurations.Instance.gunData[i].clipToIncrease),
                PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[i].name),
                    Configurations.Instance.gunData[i].upgradCost),
                Configurations.Instance.gunData[i].unlockCost,
                Configurations.Instance.gunData[i].costImage,
                Configurations.Instance.gunData[i].gunImage,
                PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", Configurations.Instance.gunData[i].name),
                    Configurations.Instance.gunData[i].upgradeLevel),
                PlayerPrefz.GetBool(string.Format("GUN_{0}_UNLOCKED", Configurations.Instance.gunData[i].name)),
                PlayerPrefz.GetBool(string.Format("GUN_{0}_MAXED", Configurations.Instance.gunData[i].name)),
                PlayerPrefz.GetBool(string.Format("GUN_{0}_IS_ACTIVE", Configurations.Instance.gunData[i].name)),
                PlayerPrefs.GetString(
                    string.Format("GUN_{0}_ACTIVE_ON_SLOT", Configurations.Instance.gunData[i].name),
                    Configurations.Instance.gunData[i].activeOnSlot));
        }

        // Only active guns are touched: one bound to WEAPON_SLOT_{id} for TestWeaponManager's
        // current id stays visible, and one bound elsewhere is hidden. Example: with id 2, a gun
        // on WEAPON_SLOT_2 shows and one on WEAPON_SLOT_1 hides; inactive guns keep whatever state
        // OnDisable left.
        for (int i = 0; i < weaponItems.Length; i++)
        {
            if (weaponItems[i].isActive)
            {
                if (weaponItems[i].activeOnSlot == string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.id))
                {
                    weaponItems[i].gameObject.SetActive(true);
                }
                else
                {
                    weaponItems[i].gameObject.SetActive(false);
                }
            }
        }

        // Reset first because OnEnable runs each time the panel is enabled; the count includes
        // active guns just hidden above.
        totalActiveGuns = 0;
        
        for (int i = 0; i < weaponItems.Length; i++)
        {
            if (weaponItems[i].isActive)
            {
                totalActiveGuns++;
            }
        }
    }

    private void OnDisable()
    {
        // Restores every item so the next OnEnable finds all of them again.
        for (int i = 0; i < weaponItems.Length; i++)
        {
            weaponItems[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Loads the chosen item into the upgrade panel and makes it currentWeapon, which UpgradeGun
    /// and Upgrade then act on.
    /// </summary>
    public void ShowUpgradeDetails(WeaponItem weaponItem)
    {
        // Cleared so percentages from a previously shown weapon cannot reach Upgrade's level
        // checks.
        damagePercent = 0;
        clipPercent = 0;

        currentWeapon = weaponItem;
        gunId = weaponItem.id;
        upgradePanelGunName.text = Configurations.Instance.gunData[weaponItem.id].name;
        upgradePanelGunImage.sprite = Configurations.Instance.gunData[weaponItem.id].gunImage;
        upgradePanelDamageAmount.text = currentWeapon.damage.ToString();
        upgradePanelDamageIncreaseAmount.text = "+" + currentWeapon.damageToIncrease.ToString();
        upgradePanelClipAmount.text = currentWeapon.clip.ToString();
        upgradePanelClipIncreaseAmount.text = "+" + currentWeapon.clipToIncrease.ToString();
        upgradePanelCostImage.sprite = Configurations.Instance.gunData[weaponItem.id].costImage;
        // Copied from the item's own cost label, which UpgradeGun updates together with the panel
        // after each purchase.
        upgradePanelCostAmount.text = currentWeapon.cost.text;

        // Made visible again for every weapon opened; the level setter below hides the increase
        // labels and the button again for a gun at level 3.
        upgradePanelDamageIncreaseAmount.gameObject.SetActive(true);
        upgradePanelClipIncreaseAmount.gameObject.SetActive(true);
        upgradePanelCostAmount.gameObject.SetActive(true);
        upgradePanelCostImage.gameObject.SetActive(true);
        
        upgradeButton.SetActive(true);
        _upgradeLevel = currentWeapon._upgradeLevel;
        upgradePanel.SetActive(true);
    }

    /// <summary>
    /// Charges the configured unlockCost in coins or cash depending on unlockType, and a balance
    /// equal to the cost is enough. Example: a cost of 500 against 800 coins saves 300 as
    /// PlayerCoins and marks the gun unlocked; any other unlock type does nothing.
    /// </summary>
    public void Unlock(WeaponItem weaponItem)
    {
        int gunId = weaponItem.id;
        
        int playerCash = PlayerData.Instance.playerCash;
        int playerCoins = PlayerData.Instance.playerCoins;
        
        switch(Configurations.Instance.gunData[gunId].unlockType)
        {
            case UnlockType.Coins:
                if (Configurations.Instance.gunData[gunId].unlockCost <= playerCoins)
                {
                    // This saved flag is what OnEnable reads back for guns after index 0.
                    PlayerPrefz.SetBool(string.Format("GUN_{0}_UNLOCKED", Configurations.Instance.gunData[gunId].name), true);
                    playerCoins -= Configurations.Instance.gunData[gunId].unlockCost;
                    PlayerPrefs.SetInt("PlayerCoins", playerCoins);
                    weaponItem.isUnlocked = true;
                    Debug.Log("Unlocked");
                }
                else
                {
                    Debug.Log("You do not have enough coins to unlock this");
                    // When the balance is too low, all open screens close and menuUi.screens[10]
                    // is opened.
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
            break;
            
            case UnlockType.Cash:
                if (Configurations.Instance.gunData[gunId].unlockCost <= playerCash)
                {
                    PlayerPrefz.SetBool(string.Format("GUN_{0}_UNLOCKED", Configurations.Instance.gunData[gunId].name), true);
                    playerCash -= Configurations.Instance.gunData[gunId].unlockCost;
                    PlayerPrefs.SetInt("PlayerCash", playerCash);
                    weaponItem.isUnlocked = true;
                    Debug.Log("Unlocked with Cash");
                }
                else
                {
                    Debug.Log("You do not have enough cash to unlock this");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
            break; 
            
            default:
            break; 
        }
    }

    /// <summary>
    /// Buys one upgrade of currentWeapon, so ShowUpgradeDetails must have run first. The price is
    /// the saved GUN_{name}_UPGRADE_COST, defaulting to the configured upgradCost, and is paid in
    /// coins or cash by upgradeType; other types do nothing.
    /// </summary>
    public void UpgradeGun()
    {
        
        int playerCash = PlayerData.Instance.playerCash;
        int playerCoins = PlayerData.Instance.playerCoins;

        int upgradeCost = PlayerPrefs.GetInt(
            string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[currentWeapon.id].name),
            Configurations.Instance.gunData[currentWeapon.id].upgradCost);

        switch (Configurations.Instance.gunData[currentWeapon.id].upgradeType)
        {
            case UpgradeType.Coins:
                if (upgradeCost <= playerCoins)
                {
                    // Upgrade runs before the balance is reduced and has no price check of its
                    // own. Afterwards the price rises by upgradeCostToIncrease and is saved and
                    // shown on both panel and item. For example, 100 with an increase of 50 makes
                    // the next upgrade cost 150.
                    Upgrade();
                    playerCoins -= upgradeCost;
                    PlayerPrefs.SetInt("PlayerCoins", playerCoins);
                    upgradeCost += Configurations.Instance.gunData[currentWeapon.id].upgradeCostToIncrease;
                    PlayerPrefs.SetInt(
                        string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[currentWeapon.id].name),
                        upgradeCost);
                    upgradePanelCostAmount.text = upgradeCost.ToString();
                    currentWeapon.cost.text = upgradeCost.ToString();
                }
                else
                {
                    Debug.Log("You do not have enough coins");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
                break;

            case UpgradeType.Cash:
                if (upgradeCost <= playerCash)
                {
                    Upgrade();
                    playerCash -= upgradeCost;
                    PlayerPrefs.SetInt("PlayerCash", playerCash);
                    upgradeCost += Configurations.Instance.gunData[currentWeapon.id].upgradeCostToIncrease;
                    PlayerPrefs.SetInt(
                        string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[currentWeapon.id].name),
                        upgradeCost);
                    upgradePanelCostAmount.text = upgradeCost.ToString();
                    currentWeapon.cost.text = upgradeCost.ToString();
                }
                else
                {
                    Debug.Log("You do not have enough cash");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Raises damage and clip separately, each only while below the configured maximum and clamped
    /// to it. It then grows each step, saves the results and derives the star level from
    /// clipPercent.
    /// </summary>
    public void Upgrade()
    {
        if (currentWeapon.damage < Configurations.Instance.gunData[currentWeapon.id].maxDamage)
        {
            // Example: damage 10, step 5 and maximum 12 give 15, clamped to 12; the step then
            // grows by the configured damageIncrease for the next upgrade.
            currentWeapon.damage = currentWeapon.damage + currentWeapon.damageToIncrease;
            if (currentWeapon.damage >= Configurations.Instance.gunData[currentWeapon.id].maxDamage)
            {
                currentWeapon.damage = Configurations.Instance.gunData[currentWeapon.id].maxDamage;
            }

            currentDamage = currentWeapon.damage;
            
            // Measured against the item's maxDamage, not the configured one used for clamping; the
            // cast keeps the division from truncating to 0.
            damagePercent = ((float) currentWeapon.damage / currentWeapon.maxDamage) * 100;

            currentWeapon.damageToIncrease = currentWeapon.damageToIncrease +
                                             Configurations.Instance.gunData[currentWeapon.id].damageIncrease;
            PlayerPrefs.SetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[currentWeapon.id].name),
                currentWeapon.damage);
            PlayerPrefs.SetInt(
                string.Format("GUN_{0}_DAMAGE_INCREASE", Configurations.Instance.gunData[currentWeapon.id].name),
                currentWeapon.damageToIncrease);

            upgradePanelDamageAmount.text = currentWeapon.damage.ToString();
            currentWeapon.damageSlider.value = currentWeapon.damage;
            upgradePanelDamageIncreaseAmount.text = "+" + currentWeapon.damageToIncrease;
        }

        if (currentWeapon.clip < Configurations.Instance.gunData[currentWeapon.id].maxClip)
        {
            currentWeapon.clip = currentWeapon.clip + currentWeapon.clipToIncrease;
            if (currentWeapon.clip >= Configurations.Instance.gunData[currentWeapon.id].maxClip)
            {
                currentWeapon.clip = Configurations.Instance.gunData[currentWeapon.id].maxClip;
            }
            
            // Example: clip 30 with step 20 and maxClip 100 becomes 50, so clipPercent is 50.
            clipPercent = (((float) currentWeapon.clip / currentWeapon.maxClip) * 100);
            
            currentWeapon.clipToIncrease = currentWeapon.clipToIncrease +
                                           Configurations.Instance.gunData[currentWeapon.id].clipIncrease;
            PlayerPrefs.SetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[currentWeapon.id].name),
                currentWeapon.clip);
            PlayerPrefs.SetInt(
                string.Format("GUN_{0}_CLIP_INCREASE", Configurations.Instance.gunData[currentWeapon.id].name),
                currentWeapon.clipToIncrease);

            upgradePanelClipAmount.text = currentWeapon.clip.ToString();
            currentWeapon.clipSlider.value = currentWeapon.clip;
            upgradePanelClipIncreaseAmount.text = "+" + currentWeapon.clipToIncrease;
        }

        // Bands: 25 up to 50 gives level 1, 50 up to 75 gives level 2, and exactly 100 gives level
        // 3; values below 25, or from 75 up to 100, leave the level unchanged. If the clip block
        // was skipped, clipPercent keeps its value from the previous call or the 0 set by
        // ShowUpgradeDetails. Continuing the example with clipIncrease 5, a step of 25 takes clip
        // 50 to 75, which changes nothing. The next step of 30 reaches 105, clamped to 100, which
        // gives level 3.
        if (clipPercent >= 25 && clipPercent < 50)
        {
            _upgradeLevel = 1;
            currentWeapon._upgradeLevel = 1;
            // Each level is written to the panel, the item and TestWeaponManager's current gun
            // slot so all three star rows match, and saved as GUN_{name}_UPGRADE_LEVEL.
            TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 1;
            PlayerPrefs.SetInt(
                string.Format("GUN_{0}_UPGRADE_LEVEL", Configurations.Instance.gunData[currentWeapon.id].name), 1);
        }

        if (clipPercent >= 50 && clipPercent < 75)
        {
            _upgradeLevel = 2;
            currentWeapon._upgradeLevel = 2;
            TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 2;
            PlayerPrefs.SetInt(
                string.Format("GUN_{0}_UPGRADE_LEVEL", Configurations.Instance.gunData[currentWeapon.id].name), 2);
        }

        // The exact comparison holds after clamping when the item's maxClip equals the configured
        // one, since x / x * 100 is exactly 100 in floating point.
        if (clipPercent == 100)
        {
            _upgradeLevel = 3;
            currentWeapon._upgradeLevel = 3;
            TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 3;
            // A maxed gun is flagged in memory and under GUN_{name}_MAXED, and its price display
            // is hidden.
            currentWeapon.isMaxed = true;
            upgradePanelCostAmount.gameObject.SetActive(false);
            upgradePanelCostImage.gameObject.SetActive(false);
            PlayerPrefs.SetInt(
                string.Format("GUN_{0}_UPGRADE_LEVEL", Configurations.Instance.gunData[currentWeapon.id].name), 3);
            PlayerPrefz.SetBool(string.Format("GUN_{0}_MAXED", Configurations.Instance.gunData[currentWeapon.id].name), true);
        }
    }
    
    /// <summary>
    /// Equips weaponItem on TestWeaponManager's current gun slot and unbinds the other visible
    /// guns, saving both sides to PlayerPrefs.
    /// </summary>
    public void SelectWeapon(WeaponItem weaponItem)
    {
        // Collected before any change. Inactive objects are skipped, so guns that OnEnable hid for
        // being bound to other slots keep their binding below.
        var enabledItems = GetComponentsInChildren<WeaponItem>();
        weaponItem._isActive = true;
        weaponItem.activeOnSlot = string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id);
        //save active gun
        PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id),
            weaponItem.id);
        // The slot keeps both the gun's id and its name, while the gun records that it is active
        // and which slot it is on; DeselectWeapon clears the same keys.
        PlayerPrefs.SetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", TestWeaponManager.Instance.currentGunSlot.id),
            Configurations.Instance.gunData[weaponItem.id].name);
        PlayerPrefz.SetBool(string.Format("GUN_{0}_IS_ACTIVE",
            Configurations.Instance.gunData[weaponItem.id].name), true);
        PlayerPrefs.SetString(
            string.Format("GUN_{0}_ACTIVE_ON_SLOT", Configurations.Instance.gunData[weaponItem.id].name),
            string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id));
        
        // Keyed by TestWeaponManager.Instance.id: ids 2 and 3 store GUN_SLOT{id}_FIRST_ACTIVE as
        // 1, id 1 stores FIRST_GUN_CHANGED, and other ids write neither.
        if (TestWeaponManager.Instance.id == 2)
        {
            PlayerPrefs.SetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", TestWeaponManager.Instance.id), 1);
        }
        else if (TestWeaponManager.Instance.id == 3)
        {
            PlayerPrefs.SetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", TestWeaponManager.Instance.id), 1);
        }

        if (TestWeaponManager.Instance.id == 1)
        {
            PlayerPrefs.SetInt("FIRST_GUN_CHANGED", 1);
        }
        
        // Example: selecting gun 4 while guns 2 and 4 are visible sets gun 2 inactive with an
        // empty slot, both in memory and in PlayerPrefs.
        foreach (var item in enabledItems)
        {
            if (item.id != weaponItem.id)
            {
                item._isActive = false;
                item.activeOnSlot = string.Empty;
                PlayerPrefz.SetBool(string.Format("GUN_{0}_IS_ACTIVE",
                    Configurations.Instance.gunData[item.id].name), false);
                PlayerPrefs.SetString(
                    string.Format("GUN_{0}_ACTIVE_ON_SLOT", Configurations.Instance.gunData[item.id].name),
                    string.Empty);
            }
        }
        
        //show selected weapon on the slot ui element
        TestWeaponManager.Instance.currentGunSlot.gunSlotImage.sprite = Configurations.Instance.gunData[weaponItem.id].gunImage;
        // Setting the level through the slot's property redraws its stars to match the gun.
        TestWeaponManager.Instance.currentGunSlot._upgradeLevel = weaponItem._upgradeLevel;
        TestWeaponManager.Instance.currentGunSlot.gunSlot.SetActive(true);
    }

    /// <summary>
    /// Clears the current slot only when more than one gun was counted active at the last OnEnable;
    /// otherwise nothing changes.
    /// </summary>
    public void DeselectWeapon(WeaponItem weaponItem)
    {
        if (totalActiveGuns > 1)
        {
            // Undoes what SelectWeapon saved: the slot key gets -1 in place of a gun id, the slot
            // name and the gun's slot binding become empty, and its active flag becomes false.
            weaponItem._isActive = false;
            weaponItem.activeOnSlot = string.Empty;
            //remove active gun
            PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id),
                -1);
            PlayerPrefs.SetString(
                string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", TestWeaponManager.Instance.currentGunSlot.id),
                string.Empty);
            PlayerPrefz.SetBool(string.Format("GUN_{0}_IS_ACTIVE",
                Configurations.Instance.gunData[weaponItem.id].name), false);
            PlayerPrefs.SetString(
                string.Format("GUN_{0}_ACTIVE_ON_SLOT", Configurations.Instance.gunData[weaponItem.id].name),
                string.Empty);

            //clear the slot ui element
            TestWeaponManager.Instance.currentGunSlot.gunSlotImage.sprite = null;
            // Level 0 sets every slot star to spritesSP[0] before the slot object is hidden.
            TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 0;
            TestWeaponManager.Instance.currentGunSlot.gunSlot.SetActive(false);
        }
    }
}
