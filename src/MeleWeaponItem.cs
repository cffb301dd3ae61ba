/*
 * One selectable melee weapon entry in a list. The manager fills in its name, image and damage and
 * assigns its id, the isSelected setter keeps the highlight object in step with the flag, and a
 * press hands the item to MeleWeaponManager.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeleWeaponItem : MonoBehaviour
{
    public Text meleNameText;
    public Image meleImage;
    public Text damageAmountText;

    public GameObject selectedImage;

    public int id;

    public bool _isSelected;
    public bool isSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            selectedImage.SetActive(_isSelected);
        }
    }

    public void SetMeleWeaponData(int id, string name, Sprite image, float damage)
    {
        this.id = id;
        meleNameText.text = name;
        meleImage.sprite = image;
        damageAmountText.text = damage.ToString();
    }

    public void SelectMeleWeapon()
    {
        MeleWeaponManager.Instance.SelectMele(this);
    }
}
