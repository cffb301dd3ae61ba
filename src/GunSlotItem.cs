/*
 * Shows one weapon slot: its gun image, a row of three stars for the equipped gun's upgrade level,
 * and a click handler that passes the slot to TestWeaponManager.SelectGunSlot.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSlotItem : MonoBehaviour
{
    public GameObject gunSlot;
    public Image gunSlotImage;
    public Image[] gunSlotStars;
    public Sprite[] spritesSP;
    public int id;

    private int upgradeLevel;
    
    public int _upgradeLevel
    {
        get { return upgradeLevel; }
        set
        {
            // Stars fill from the left with spritesSP[1] and the rest get spritesSP[0]; for
            // example, level 2 fills the first two. Levels above 3 store the value but leave the
            // stars as they were.
            upgradeLevel = value;
            if (upgradeLevel < 1)
            {
                gunSlotStars[0].sprite = spritesSP[0];
                gunSlotStars[1].sprite = spritesSP[0];
                gunSlotStars[2].sprite = spritesSP[0];
            }
            else if (upgradeLevel == 1)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[0];
                gunSlotStars[2].sprite = spritesSP[0];
            }
            else if (upgradeLevel == 2)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[1];
                gunSlotStars[2].sprite = spritesSP[0];
            }
            else if (upgradeLevel == 3)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[1];
                gunSlotStars[2].sprite = spritesSP[1];
            }
        }
    }

    public void GunSlotOnClick()
    {
        TestWeaponManager.Instance.SelectGunSlot(this);
    }
}
