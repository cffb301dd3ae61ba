/*
 * Counts down booster.cooldownTime every frame and shrinks cooldownEffect's fill from 1 toward 0.
 * At zero it resets the booster's exp to 1, hides the effect and restarts the count, and it hides
 * holder once no boosters remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpBoosterCooldown : MonoBehaviour
{
	public ExpMultipierBooster  booster;
	public                float cooldownTime;
	public float cooltime;
	public GameObject holder;
	public Image cooldownEffect;

	void Start()
	{
		cooldownTime = booster.cooldownTime;
		cooltime     = cooldownTime;
	}

	void Update()
	{
		CooldownTimer();
	}

	void CooldownTimer()
	{
		cooltime              -= Time.deltaTime;
		cooldownEffect.fillAmount = (cooltime / cooldownTime) * 1f;

		if (cooltime <= 0)
		{
			booster.exp = 1;
			cooldownEffect.gameObject.SetActive(false);
			cooltime = booster.cooldownTime;
			if (booster.boosterAmount <= 0)
			{
				holder.SetActive(false);
			}
		}
	}
}
