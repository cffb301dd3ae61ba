/*
 * Fills two Image slots with random sprites at start, taken from the items array for Boosters or
 * from the gunImage of each Configurations gunData entry for Weapons. The second index is drawn on
 * its own, and if it matches the first it is swapped for a fixed index rather than drawn again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Suggestion : MonoBehaviour
{
    public enum SuggestionType { 
    Boosters,
    Weapons
    
    }
    public SuggestionType suggestType;
    public Image image1;
    public Image image2;
    public Sprite[] items;

    private void Start()
    {
        switch (suggestType)
        {
            case SuggestionType.Boosters:
                {
                    // Random.Range with int arguments leaves out the upper bound, so the index
                    // runs from 0 to Length-1.
                    int rndIndex = Random.Range(0, items.Length);
                    image1.sprite = items[rndIndex];
                    int rndIndex1 = Random.Range(0, items.Length);
                    // On a repeat pick the second slot is forced to index 5 (0 when the first is 5),
                    // so items and gunData need at least 6 entries or this throws.
                    if (rndIndex1 == rndIndex)
                    {
                        rndIndex1 = rndIndex == 5 ? 0 : 5;
                    }
                    image2.sprite = items[rndIndex1];
                    break;
                }
            case SuggestionType.Weapons:
                {
                    int rndIndex = Random.Range(0, Configurations.Instance.gunData.Length);
                    image1.sprite = Configurations.Instance.gunData[rndIndex].gunImage;
                    int rndIndex1 = Random.Range(0, Configurations.Instance.gunData.Length);
                    // Same repeat rule as the Boosters case: a repeated 2 becomes 5, and a
                    // repeated 5 becomes 0.
                    if (rndIndex1 == rndIndex)
                    {
                        rndIndex1 = rndIndex == 5 ? 0 : 5;
                    }
                    image2.sprite = Configurations.Instance.gunData[rndIndex1].gunImage;
                    break;
                }
        }
    }
}
