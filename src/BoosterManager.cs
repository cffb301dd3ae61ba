/*
 * Shows which booster picture sits in each of three slots. The slot buttons set key, then Back
 * reads that slot's saved index from PlayerPrefs and enables only the matching object in that
 * slot's array. Start resets all three saved indices to -1, so each slot starts empty every time
 * this component starts.
 */
using UnityEngine;

public class BoosterManager : MonoBehaviour
{
    public int boosterSlot1;
    public int boosterSlot2;
    public int boosterSlot3;
    public GameObject[] booster1;
    public GameObject[] booster2;
    public GameObject[] booster3;
    public string key;

    // Start is called before the first frame update
    void Start()
    {
        // -1 matches no array index, so Back hides every object in the slot until a real index is
        // saved.
        PlayerPrefs.SetInt("BoosterSlot1", -1);
        PlayerPrefs.SetInt("BoosterSlot2", -1);
        PlayerPrefs.SetInt("BoosterSlot3", -1);
    }

    public void Back()
    {
        boosterSlot1 = PlayerPrefs.GetInt("BoosterSlot1");
        boosterSlot2 = PlayerPrefs.GetInt("BoosterSlot2");
        boosterSlot3 = PlayerPrefs.GetInt("BoosterSlot3");

        // Any key other than the three slot names changes nothing, for example before any slot
        // button was pressed.
        switch (key)
        {
            case "BoosterSlot1":
                for (int i = 0; i < booster1.Length; i++)
                {
                    // For example, a saved index of 2 with four objects enables booster1[2] and
                    // disables 0, 1 and 3.
                    if (boosterSlot1 == i)
                    {
                        booster1[i].SetActive(true);
                    }

                    else
                    {
                        booster1[i].SetActive(false);
                    }
                }
                break;

            case "BoosterSlot2":
                for (int i = 0; i < booster2.Length; i++)
                {
                    if (boosterSlot2 == i)
                    {
                        booster2[i].SetActive(true);
                    }

                    else
                    {
                        booster2[i].SetActive(false);
                    }
                }
                break;

            case "BoosterSlot3":
                for (int i = 0; i < booster3.Length; i++)
                {
                    if (boosterSlot3 == i)
                    {
                        booster3[i].SetActive(true);
                    }

                    else
                    {
                        booster3[i].SetActive(false);
                    }
                }
                break;

            default:
                break;

        }
    }

    public void BoosterSelectSlotFirst()
    {
        key = "BoosterSlot1";
    }

    public void BoosterSelectSlotSecond()
    {
        key = "BoosterSlot2";
    }

    public void BoosterSelectSlotThird()
    {
        key = "BoosterSlot3";
    }
}
