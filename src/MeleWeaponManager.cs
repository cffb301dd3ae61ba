/*
 * Manages the melee weapon list. On each enable it collects the child items, fills them from the
 * configuration by child order and highlights the one saved in the SELECTED_MELE_WEAPON pref.
 * SelectMele saves a new choice and clears every other highlight.
 */
using UnityEngine;

public class MeleWeaponManager : MonoBehaviour
{
    public static MeleWeaponManager Instance;

    public MeleWeaponItem[] meleweaponItems;
    public int meleId;
    public MeleWeaponItem currentMeleWeapon;
    public int selectedMeleWeapon;

    public void Awake()
    {
        // Set in Awake so items can reach SelectMele through it.
        Instance = this;
    }

    private void OnEnable()
    {
        // PlayerPrefs.GetInt returns 0 when nothing is saved, so the first item is highlighted by
        // default.
        selectedMeleWeapon = PlayerPrefs.GetInt("SELECTED_MELE_WEAPON");

        meleweaponItems = GetComponentsInChildren<MeleWeaponItem>();

        for (int i = 0; i < meleweaponItems.Length; i++)
        {
            // Item ids are their child indices, so meleData must have at least as many entries as
            // there are items.
            meleweaponItems[i].SetMeleWeaponData(i, Configurations.Instance.meleData[i].name, Configurations.Instance.meleData[i].meleImage, Configurations.Instance.meleData[i].damage);

        }

        foreach (MeleWeaponItem item in meleweaponItems)
        {
            if (item.id == selectedMeleWeapon) { item.isSelected = true; }
            else if (item.id != selectedMeleWeapon) { item.isSelected = false; }
        }
    }

    public void SelectMele(MeleWeaponItem meleWeapon)
    {
        currentMeleWeapon = meleWeapon;
        meleId = meleWeapon.id;
        selectedMeleWeapon = meleId;
        PlayerPrefs.SetInt("SELECTED_MELE_WEAPON", meleId);

        currentMeleWeapon.isSelected = true;

        foreach (MeleWeaponItem item in meleweaponItems)
        {
            if (item.id != meleId)
            {
                item.isSelected = false;
            }
        }
    }
}
