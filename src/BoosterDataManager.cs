using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop and equip screen for boosters, reachable through the static Instance.
/// </summary>
public class BoosterDataManager : MonoBehaviour
{
    public BoosterItem[] boosterItems;
    public MenuUI menuUi;
    public static BoosterDataManager Instance;

    public void Awake()
    {
        Instance = this; //Creating a singleton class
    }

    private void OnEnable()
    {
        // Fetched on every enable; GetComponentsInChildren skips inactive children, and OnDisable
        // turns them all on again so each one is found next time.
        boosterItems = GetComponentsInChildren<BoosterItem>(); //Getting all the booster items

        for (int i = 0; i < boosterItems.Length; i++)
        {
            //Displaying information about each booster item to the user
            boosterItems[i].ShowBoosterDetails(i, PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[i].name), Configurations.Instance.boosterData[i].amount),
                Configurations.Instance.boosterData[i].maxAmount, Configurations.Instance.boosterData[i].name, Configurations.Instance.boosterData[i].cost,
                Configurations.Instance.boosterData[i].boosterDescription, Configurations.Instance.boosterData[i].boosterImage, Configurations.Instance.boosterData[i].costImage);
        }

        //Loop through the booster items
        for (int i = 0; i < boosterItems.Length; i++)
        {
            //Loop through the equipped booster items list
            for (int j = 0; j < Configurations.Instance.equipBoosters.Length; j++)
            {
                //Here we are matching them to their respective ID's
                if (boosterItems[i].id == Configurations.Instance.equipBoosters[j].boosterID)
                {
                    boosterItems[i]._isActive = true;
                    boosterItems[i].activeOnSlot = string.Format("BOOSTER_SLOT_{0}", j);
                }
            }
        }

        // Only equipped items are filtered here: those on the current slot stay visible, those on
        // other slots are hidden, and unequipped ones stay visible.
        for (int i = 0; i < boosterItems.Length; i++)
        {
            //Displaying all the boosters that are pasted on the different parts of the body
            if (boosterItems[i].isActive)
            {
                //Display it be in the right body part
                if (boosterItems[i].activeOnSlot == string.Format("BOOSTER_SLOT_{0}", TestBoosterManager.Instance.currentBoosterSlotItem.id))
                {
                    boosterItems[i].gameObject.SetActive(true);
                }
                //Don't display it if it belongs to another slot
                else
                {
                    boosterItems[i].gameObject.SetActive(false);
                }
            }
        }

    }

    private void OnDisable()
    {

        // Re-enables every item so the next OnEnable lookup includes items hidden for other slots.
        for (int i = 0; i < boosterItems.Length; i++)
        {

            boosterItems[i].gameObject.SetActive(true);
        }

    }

    public void BuyBoosterItem(BoosterItem boosterItem)
    {

        // Buying that booster item
        int id = boosterItem.id;
        // Local copies of the balance; the new value is saved to PlayerPrefs, which PlayerData
        // reads on every call, so the next purchase starts from it.
        int playerCash = 0;
        int playerCoins = 0;
        int cost = Configurations.Instance.boosterData[id].cost;
        playerCash = PlayerData.Instance.playerCash;
        playerCoins = PlayerData.Instance.playerCoins;

        //Checking if the buy button bought using cash or coins
        switch (Configurations.Instance.boosterData[id].buyFor)
        {
            case BoosterBuyType.Cash:

                //Checking if the player has enough money to afford the booster
                if (cost <= playerCash)
                {
                    //Increment booster amount
                    boosterItem.amount++;
                    //Deducting the cost
                    playerCash -= cost;
                    //Showing the maximum button
                    if (boosterItem.amount >= boosterItem.maxAmount)
                    {
                        boosterItem.buyButton.SetActive(false);
                        boosterItem.maxButton.SetActive(true);
                    }
                    boosterItem.boosterAmountTXT.text = boosterItem.amount.ToString();
                    PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[id].name), boosterItem.amount);
                    // Cash and stock are saved separately, so a crash between the two writes
                    // leaves them out of step.
                    PlayerPrefs.SetInt("PlayerCash", playerCash);

                }

                else
                {
                    Debug.Log("You do not have enough cash for this");
                    menuUi.CloseAllPopUpsAndScreens();
                    // Screen 9 is the not-enough-funds screen for both cash and coins.
                    menuUi.screens[9].SetActive(true);
                }
                break;
            case BoosterBuyType.Coins:

                //Checking if the player has enough money to afford the booster
                if (cost <= playerCoins)
                {
                    //Increment booster amount
                    boosterItem.amount++;
                    //Deducting the cost
                    playerCoins -= cost;
                    //Showing the maximum button
                    if (boosterItem.amount >= boosterItem.maxAmount)
                    {
                        boosterItem.buyButton.SetActive(false);
                        boosterItem.maxButton.SetActive(true);
                    }
                    boosterItem.boosterAmountTXT.text = boosterItem.amount.ToString();
                    PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[id].name), boosterItem.amount);
                    PlayerPrefs.SetInt("PlayerCoins", playerCoins);

                }

                else
                {
                    Debug.Log("You do not have enough coins for this");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[9].SetActive(true);
                }
                break;

            default:
                break;

        }


    }

    public void SelectBooster(BoosterItem boosterItem)
    {
        //FIRST WE CHECK WHETHER OR NOT THE USER HAS THAT SPECIFIC BOOSTER
        if (boosterItem.amount > 0)
        {
            //Here we are selecting a specific item to be used

            BoosterItem[] allBoosterItems = GetComponentsInChildren<BoosterItem>();

            //Setting that boosterItem to active were we will be able to track all the booster items that are active
            boosterItem._isActive = true;

            // Equips the booster into the slot being edited in TestBoosterManager.
            Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterID = boosterItem.id;
            Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterName = Configurations.Instance.boosterData[boosterItem.id].name;
            boosterItem.activeOnSlot = string.Format("BOOSTER_SLOT_{0}", TestBoosterManager.Instance.currentBoosterSlotItem.id);

            //Updating the UI
            foreach (var item in allBoosterItems)
            {
                // Any other item with this ID stays selected; all others are unselected, including
                // those equipped in other slots.
                if (item.id != boosterItem.id)
                {
                    item._isActive = false;
                    item.activeOnSlot = string.Empty;
                }
            }


            TestBoosterManager.Instance.currentBoosterSlotItem.boosterImage.sprite = Configurations.Instance.boosterData[boosterItem.id].boosterImage;
            // The count is read back from PlayerPrefs, falling back to the configured amount.
            TestBoosterManager.Instance.currentBoosterSlotItem.amountTXT.text = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterItem.id].name), Configurations.Instance.boosterData[boosterItem.id].amount).ToString();
            TestBoosterManager.Instance.currentBoosterSlotItem.boosterSlot.SetActive(true);
        }
        else
        {
            Debug.Log("You do not have this booster");
            menuUi.CloseAllPopUpsAndScreens();
            // Screen 11 is shown when a booster with no stock is selected.
            menuUi.screens[11].SetActive(true);
        }

    }

    public void DeselectBooster(BoosterItem boosterItem)
    {
        //Here we are deselecting a specific item to be used
        boosterItem._isActive = false;

        // -1 marks the slot as empty, which BoosterController checks for.
        Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterID = -1;
        Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterName = string.Empty;
        boosterItem.activeOnSlot = string.Empty;

        TestBoosterManager.Instance.currentBoosterSlotItem.boosterImage.sprite = null;
        TestBoosterManager.Instance.currentBoosterSlotItem.amountTXT.text = string.Empty;
        TestBoosterManager.Instance.currentBoosterSlotItem.boosterSlot.SetActive(false);

    }

}
