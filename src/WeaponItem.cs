/*
 * Represents one weapon row in the shop list. Property setters push each state change straight
 * into the row's visuals. ShowWeaponDetails fills the row from caller-supplied values, and the
 * click handlers forward this row to the GunDataManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItem : MonoBehaviour
{

    public GameObject lockImage;
    public GameObject unlockButton;
    public GameObject maxButton;
    public GameObject selectedImage;
    public Text gunName;
    public Text cost;
    public Image gunImage;
    public Image costImage;
    public Slider damageSlider;
    public Slider clipSlider;
    public Image[] stars;
    public Sprite[] starsSP;


    //this is for inspection field
    public string activeOnSlot;
    public int id;
    public int damage;
    public int maxDamage;
    public int clip;
    public int maxClip;
    public int unlockCost;
    public int upgradeCost;
    public int damageToIncrease;
    public int clipToIncrease;
    public bool _isUnlocked;
    public bool isActive;
    bool _isMaxed;
    int upgradeLevel;

    //building a property for unlock
    public bool isUnlocked
    {
        get
        {
            return _isUnlocked;
        }
        set
        {
            _isUnlocked = value;
            lockImage.SetActive(!_isUnlocked);
            unlockButton.SetActive(!_isUnlocked);//show button

            if (_isUnlocked)
            {
                cost.text = upgradeCost.ToString();//change unlock cost to upgrade cost because its unlocked already now
            }
            else if (!_isUnlocked)
            {
                cost.text = unlockCost.ToString();//change upgrade cost to unlock cost, because it is locked
            }


        }
    }

    /// <summary>
    /// Toggles only the selection highlight to match the value.
    /// </summary>
    public bool _isActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;

            if (isActive)
            {
                selectedImage.SetActive(isActive);
            }
            else if (!isActive)
            {
                selectedImage.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// A maxed row shows the max button and hides the price text and currency icon.
    /// </summary>
    public bool isMaxed
    {
        get
        {
            return _isMaxed;
        }
        set
        {
            _isMaxed = value;
            maxButton.SetActive(_isMaxed);
            cost.gameObject.SetActive(!_isMaxed);
            costImage.gameObject.SetActive(!_isMaxed);
        }
    }


    /// <summary>
    /// Fills stars in order: level 2 gives the first two stars starsSP[1] and the third starsSP[0].
    /// Anything below 1 leaves all three at starsSP[0], and anything above 3 fills all three.
    /// </summary>
    public int _upgradeLevel
    {
        get
        {
            return upgradeLevel;
        }
        set
        {
            upgradeLevel = value;
            //now this void is called if there is any value changed to upgradelevel
            if (upgradeLevel < 1)
            {
                stars[0].sprite = starsSP[0];
                stars[1].sprite = starsSP[0];
                stars[2].sprite = starsSP[0];
            }
            else if (upgradeLevel == 1)
            {
                stars[0].sprite = starsSP[1];
                stars[1].sprite = starsSP[0];
                stars[2].sprite = starsSP[0];
            }
            else if (upgradeLevel == 2)
            {
                stars[0].sprite = starsSP[1];
                stars[1].sprite = starsSP[1];
                stars[2].sprite = starsSP[0];
            }
            else if (upgradeLevel >= 3)
            {
                stars[0].sprite = starsSP[1];
                stars[1].sprite = starsSP[1];
                stars[2].sprite = starsSP[1];
            }

        }
    }

    //our display method
    public void ShowWeaponDetails(int id, string gunName, int damage, int maxDamage, int damageToIncrease,int clip, int maxClip, int clipToIncrease, int upgradeCost, int unlockCost, Sprite costImage, Sprite gunImage,int level,bool unlocked, bool maxed,bool active,string activeOnSlot)
    {
        this.id = id;
        this.gunName.text = gunName;
        this.gunImage.sprite = gunImage;
        this.costImage.sprite = costImage;
        this.damage = damage;
        this.maxDamage = maxDamage;
        this.damageToIncrease = damageToIncrease;
        this.clip = clip;
        this.maxClip = maxClip;
        this.clipToIncrease = clipToIncrease;
        this.upgradeCost = upgradeCost;
        _upgradeLevel = level;
        this.activeOnSlot = activeOnSlot;
        _isActive = active;
        damageSlider.maxValue = maxDamage;
        damageSlider.value = this.damage;
        clipSlider.maxValue = maxClip;
        clipSlider.value = this.clip;
        // Both costs are assigned before isUnlocked because its setter writes one of them into the
        // cost text.
        this.upgradeCost = upgradeCost;
        this.unlockCost = unlockCost;
        isUnlocked = unlocked;
        isMaxed = maxed;
    }

    /// <summary>
    /// The row passes itself so the manager can read its id, stats and costs.
    /// </summary>
    public void UpgradeWeaponButtonClick()
    {
        GunDataManager.Instance.ShowUpgradeDetails(this);

    }

    public void SelectWeaponOnClick()
    {
        GunDataManager.Instance.SelectWeapon(this);
    }

    public void DeselectWeaponOnClick()
    {
        GunDataManager.Instance.DeselectWeapon(this);
    }
}
