/*
 * Keeps one booster's owned count in PlayerPrefs, under a key built from its configured name, and
 * shows it on a label each frame; SwatBooster spends one, saves the new count and turns on the
 * cooldown effect object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SWATBooster : MonoBehaviour
{
    public int boosterAmount;
    public Text boosterAmountText;
    public GameObject cooldownEffectGameObject;
    public float cooldownTime;
    public int key;

    void Start()
    {
        // The configured amount is only the fallback, used until a count has been saved under this
        // key.
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name) , Configurations.Instance.boosterData[key].amount);
    }

    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
    }

    public void SwatBooster()
    {
        boosterAmount--;
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);
        cooldownEffectGameObject.SetActive(true);
    }
}
