/*
 * Equips the saved melee weapon at scene start. It reads the index from PlayerPrefs, publishes
 * that weapon's name and damage through static fields, shows its image and enables only the
 * matching object in meleeWeapons.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponMelee : MonoBehaviour
{
	public static float damage;
	public float damageHolder;
	public Image meleeWeaponImage;
	public int selectedMeleeWeapon;
	public static string meleeweaponName;
	public GameObject[] meleeWeapons;

    void Start()
    {
		// A missing key reads as 0, selecting the first melee weapon; meleeWeapons must be ordered
		// like Configurations.Instance.meleData.
		selectedMeleeWeapon = PlayerPrefs.GetInt("SELECTED_MELE_WEAPON");
		meleeweaponName = Configurations.Instance.meleData[selectedMeleeWeapon].name;
		meleeWeaponImage.sprite = Configurations.Instance.meleData[selectedMeleeWeapon].meleImage;
		damage = Configurations.Instance.meleData[selectedMeleeWeapon].damage;
		damageHolder = damage;
		for (int i = 0; i < meleeWeapons.Length; i++)
		{
			if (i == selectedMeleeWeapon)
			{
				meleeWeapons[i].SetActive(true);
			} else
			{
				meleeWeapons[i].SetActive(false);
			}
		}

    }

    
}
