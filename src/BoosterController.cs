using UnityEngine;

/// <summary>
/// Shows the booster equipped in slot key, or hides the holder when the slot is empty or its stock
/// is gone.
/// </summary>
public class BoosterController : MonoBehaviour
{
    public GameObject[] boosters;
    public int selectBooster;
    public int key;
    public int amount;
    public GameObject holder;
    
    // Start is called before the first frame update
    void Start()
    {
        // A boosterID below 0 marks an empty slot; boosterData is not read for it.
        selectBooster = Configurations.Instance.equipBoosters[key].boosterID;

        if (selectBooster >= 0)
        {
            // With no saved value the stock is the booster's configured amount, as the shop reads it.
            amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[selectBooster].name), Configurations.Instance.boosterData[selectBooster].amount);
        }

        //CaseNo.1
        if(selectBooster < 0 || amount < 1)
        {
            holder.SetActive(false);
        }
        //CaseNo.2
        else if (selectBooster >= 0 && amount >= 1)
        {
            holder.SetActive(true);
            // Only the child whose index equals the booster ID is shown, so boosters must be in ID
            // order.
            for (int i = 0; i < boosters.Length; i++)
            {
                if(i == selectBooster)
                {
                    boosters[i].SetActive(true);
                }
                else
                {
                    boosters[i].SetActive(false);
                }
            }
        }

        
    }

    
}
