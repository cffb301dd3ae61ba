/*
 * Sets up the three weapon slots in the pre-match UI from PlayerPrefs and records which slot the
 * player picks. Each slot has a saved weapon index and an active gun name. Slots 2 and 3 are
 * forced empty until their first-active flag is saved as nonzero. Each slot with an index of 0 or
 * more shows the gun's image from Configurations and the upgrade level saved under the gun's name.
 * Selecting a slot stores it and opens the weapon selection screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestWeaponManager : MonoBehaviour
{
    public static TestWeaponManager Instance;
    public GunSlotItem currentGunSlot;
    public GameObject weaponSelectScreen;
    /// <summary>
    /// Filled from child objects in hierarchy order; entries 0 to 2 are slots 1 to 3.
    /// </summary>
    public GunSlotItem[] gunSlotItems;
    public int id;

    public int slot1;
    public int slot2;
    public int slot3;

    public string slot1GunName;
    public string slot2GunName;
    public string slot3GunName;

    public int gun2FirstActive;
    public int gun3FirstActive;


    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        gunSlotItems = GetComponentsInChildren<GunSlotItem>();

        // Unsaved flags read as 0, which counts as not yet unlocked.
        gun2FirstActive = PlayerPrefs.GetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", 2));
        gun3FirstActive = PlayerPrefs.GetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", 3));

        // While the flag is 0, the slot's index is overwritten with -1 on every start, so any
        // weapon saved there stays hidden.
        if (gun2FirstActive == 0)
        {
            PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", 2), -1);
        }

        if (gun3FirstActive == 0)
        {
            PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", 3), -1);
        }


        // An unsaved slot 1 index reads as 0, so the first slot shows gunData[0] by default.
        slot1 = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 1));
        slot2 = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 2));
        slot3 = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 3));

        // Only slot 1 has a name fallback, gunData[0]'s name, which matches its default index of
        // 0.
        slot1GunName = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 1) , Configurations.Instance.gunData[0].name);
        slot2GunName = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 2));
        slot3GunName = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 3));

        if (slot1 >= 0)
        {
            gunSlotItems[0].gunSlotImage.sprite = Configurations.Instance.gunData[slot1].gunImage;
            // The upgrade level is looked up by gun name, not by index, so the name and index
            // saved for a slot need to refer to the same gun.
            gunSlotItems[0]._upgradeLevel = PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", slot1GunName));
            gunSlotItems[0].gunSlot.SetActive(true);
        }

        if (slot2 >= 0)
        {
            gunSlotItems[1].gunSlotImage.sprite = Configurations.Instance.gunData[slot2].gunImage;
            gunSlotItems[1]._upgradeLevel = PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", slot2GunName));
            gunSlotItems[1].gunSlot.SetActive(true);
        }

        if (slot3 >= 0)
        {
            gunSlotItems[2].gunSlotImage.sprite = Configurations.Instance.gunData[slot3].gunImage;
            gunSlotItems[2]._upgradeLevel = PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", slot3GunName));
            gunSlotItems[2].gunSlot.SetActive(true);
        }
    }

    public void SelectGunSlot(GunSlotItem gunSlotItem)
    {
        // Kept in public fields, reachable through Instance while the selection screen is open.
        currentGunSlot = gunSlotItem;
        id = currentGunSlot.id;
        weaponSelectScreen.SetActive(true);
    }
}
