/*
 * Holds a limited stack of a healing booster whose count is saved under BOOSTER_{name}_AMOUNT,
 * defaulting to the configured amount for the booster at index key. RestoreHealth spends one,
 * restores the player to GameManager's full playerHP and starts two timed effects. Update keeps
 * the count label current and hides the holder once the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthBooster : MonoBehaviour
{
    public int boosterAmount;
    public GameObject holder;
    public Text boosterAmountText;
    public GameObject coolDownEffectObject;
    public GameObject healthRestoreEffect;
    public float coolDownTime;
    public PlayerController playerController;
    public int key;
    // Start is called before the first frame update
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT",  Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
    }

    // Update is called once per frame
    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
        if (boosterAmount <= 0)
        {
            holder.SetActive(false);
        }
    }

    public void RestoreHealth()
    {
        // The reduced count is saved right away. Both coroutines then run side by side, the heal
        // effect for one second and the cooldown overlay for coolDownTime seconds.
        boosterAmount--;
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT",  Configurations.Instance.boosterData[key].name), boosterAmount);
        AudioManager._instance.PlaySound("Heal");
        playerController.playerHealth = GameManager._instance.playerHP;
        StartCoroutine(HealthRestoreEffect());
        StartCoroutine(CoolDownEffect());
    }

    IEnumerator CoolDownEffect()
    {
        coolDownEffectObject.SetActive(true);
        yield return new WaitForSeconds(coolDownTime);
        coolDownEffectObject.SetActive(false);
    }

    IEnumerator HealthRestoreEffect()
    {
        healthRestoreEffect.SetActive(true);
        yield return new WaitForSeconds(1);
        healthRestoreEffect.SetActive(false);
    }
}
