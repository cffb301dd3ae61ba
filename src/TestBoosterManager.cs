/*
 * Sets up the three booster slots in the pre-match UI and records which slot the player picks. On
 * Start it reads each slot's equipped booster id from Configurations and its saved stock from
 * PlayerPrefs. A slot with a booster and stock shows its image and count. Otherwise it is
 * unequipped in Configurations by setting the id to -1 and clearing the name. Selecting a slot
 * stores it and opens the booster selection screen.
 */
using UnityEngine;

public class TestBoosterManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one reachable here.
    /// </summary>
    public static TestBoosterManager Instance;
    public BoosterSlotItem currentBoosterSlotItem;
    public int id;
    public GameObject boosterSelectScreen;
    /// <summary>
    /// Filled from child objects in hierarchy order; entries 0 to 2 stand for slots 1 to 3, so at
    /// least three children are needed.
    /// </summary>
    public BoosterSlotItem[] boosterSlotItems;

    public int boosterSlot1;
    public int boosterSlot2;
    public int boosterSlot3;

    public int booster1Amount;
    public int booster2Amount;
    public int booster3Amount;

    public void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        boosterSlotItems = GetComponentsInChildren<BoosterSlotItem>();

        boosterSlot1 = Configurations.Instance.equipBoosters[0].boosterID;
        // A negative id marks an empty slot; its amount then keeps its current value, 0 unless set
        // in the Inspector.
        if(boosterSlot1 >= 0)
        {
            // No default is passed, so a booster with no saved count reads as 0 and is unequipped
            // below.
            booster1Amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot1].name));
        }
        
        boosterSlot2 = Configurations.Instance.equipBoosters[1].boosterID;
        if (boosterSlot2 >= 0)
        {
            booster2Amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot2].name));
        }

        boosterSlot3 = Configurations.Instance.equipBoosters[2].boosterID;
        if (boosterSlot3 >= 0)
        {
            booster3Amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot3].name));
        }
            

        if (boosterSlot1 >= 0 && booster1Amount > 0)
        {
            boosterSlotItems[0].boosterImage.sprite = Configurations.Instance.boosterData[boosterSlot1].boosterImage;
            // The count is read from PlayerPrefs again rather than from booster1Amount, and gives
            // the same value.
            boosterSlotItems[0].amountTXT.text = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot1].name)).ToString();
            boosterSlotItems[0].boosterSlot.SetActive(true);
        }
        else if (booster1Amount <= 0)
        {
            Configurations.Instance.equipBoosters[0].boosterID = -1;
            Configurations.Instance.equipBoosters[0].boosterName = string.Empty;
        }

        if (boosterSlot2 >= 0 && booster2Amount > 0)
        {
            boosterSlotItems[1].boosterImage.sprite = Configurations.Instance.boosterData[boosterSlot2].boosterImage;
            boosterSlotItems[1].amountTXT.text = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot2].name)).ToString();
            boosterSlotItems[1].boosterSlot.SetActive(true);
        }
        else if (booster2Amount <= 0)
        {
            Configurations.Instance.equipBoosters[1].boosterID = -1;
            Configurations.Instance.equipBoosters[1].boosterName = string.Empty;
        }

        if (boosterSlot3 >= 0 && booster3Amount > 0)
        {
            boosterSlotItems[2].boosterImage.sprite = Configurations.Instance.boosterData[boosterSlot3].boosterImage;
            boosterSlotItems[2].amountTXT.text = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot3].name)).ToString();
            boosterSlotItems[2].boosterSlot.SetActive(true);
        }
        else if (booster3Amount <= 0)
        {
            Configurations.Instance.equipBoosters[2].boosterID = -1;
            Configurations.Instance.equipBoosters[2].boosterName = string.Empty;
        }
    }

    public void SelectBooserSlot(BoosterSlotItem boosterSlotItem)
    {
        // The slot and its id stay in public fields, reachable through Instance while the
        // selection screen is open.
        currentBoosterSlotItem = boosterSlotItem;
        id = currentBoosterSlotItem.id;
        boosterSelectScreen.SetActive(true);
    }   
}
