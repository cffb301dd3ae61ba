/*
 * UI slot entry holding a booster's image, amount text and id; a click passes this slot to
 * TestBoosterManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterSlotItem : MonoBehaviour
{
    public GameObject boosterSlot;
    public Image boosterImage;
    public Text amountTXT;
    public int id;

    public void BoosterSlotOnClick()
    {
        TestBoosterManager.Instance.SelectBooserSlot(this);
    }
}
