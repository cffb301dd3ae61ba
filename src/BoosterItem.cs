/*
 * One booster entry in the shop. ShowBoosterDetails fills its labels and images and picks the Buy
 * or Max button. _isActive ties the selection state to a highlight image. The click handlers pass
 * this item to the BoosterDataManager singleton, which buys, equips or unequips it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterItem : MonoBehaviour
{
    public GameObject buyButton;
    public GameObject maxButton;
    public GameObject selectedImage;
    public Text boosterNameTXT;
    public Text boosterAmountTXT;
    public Text boosterCostTXT;
    public Text boosterDescriptionTXT;
    public Image boosterImage;
    public Image costImage;
    public int id, amount, maxAmount;
    public string activeOnSlot;

    /// <summary>
    /// Writing this field directly changes the state without updating selectedImage.
    /// BoosterDataManager reads it but writes through _isActive.
    /// </summary>
    public bool isActive;

    public bool _isActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
            // Both branches call SetActive with the new value, so the highlight always matches it.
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

    public void ShowBoosterDetails(int id, int amount, int maxAmount, string boosterName, int boosterCost, string boosterDescription, Sprite boosterImage, Sprite boosterCostImage)
    {
        //Assigning all the values to their respective variables
        this.id = id;
        this.amount = amount;
        this.maxAmount = maxAmount;

        boosterNameTXT.text = boosterName;
        boosterAmountTXT.text = this.amount.ToString();
        boosterCostTXT.text = boosterCost.ToString();
        boosterDescriptionTXT.text = boosterDescription;
        this.boosterImage.sprite = boosterImage;
        this.costImage.sprite = boosterCostImage;

        //Checking to see if the buy booster button will be active or not
        if (this.amount >= this.maxAmount)
        {
            //Showing the maximum booster button
            buyButton.SetActive(false);
            // The Buy button goes once the stock reaches the cap: amount 5 with maxAmount 5 shows
            // Max, and amount 4 shows Buy.
            maxButton.SetActive(true);
        }
        else
        {
            //Buy button is active - MAX ACTIVE
            buyButton.SetActive(true);
            maxButton.SetActive(false);
        }
    }

    public void SelectBoosterItemOnClick()
    {
        //Selects booster
        BoosterDataManager.Instance.SelectBooster(this);

    }

    public void BuyBoosterItemOnClick()
    {
        //Calls the function 
        BoosterDataManager.Instance.BuyBoosterItem(this);

    }

    public void DeSelectBooster()
    {
        //Calls the De-Select Function
        BoosterDataManager.Instance.DeselectBooster(this);

    }
}
