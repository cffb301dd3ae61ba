/*
 * Loads a booster's stock in Start from PlayerPrefs, under a key built from the booster's
 * configured name, with the configured amount as the default. ExpMultiplier spends one, saves the
 * count, sets exp to expMultiplier and shows the cooldown effect, while Update mirrors the count
 * in text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpMultipierBooster : MonoBehaviour
{
	public int   boosterAmount;
	public Text  boosterAmountText;
	public int   expMultiplier;
	public int   exp;
	public GameObject cooldownEffectGameObject;
	public float cooldownTime;
	public               int key;

	void Start()
	{
		exp                     = 1;
		boosterAmount           = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
	}

	void Update()
	{
		boosterAmountText.text = boosterAmount.ToString();
	}

	public void ExpMultiplier()
	{
		boosterAmount--;
		PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);
		exp = expMultiplier;
		cooldownEffectGameObject.SetActive(true);
	}
}
