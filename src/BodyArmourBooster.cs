/*
 * Uses one body-armour booster from the saved stock. BodyArmour sets the player's playerDamageTake
 * to 0 and turns on the cooldown object, whose timer later sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyArmourBooster : MonoBehaviour
{
    public int boosterAmount;
    public Text boosterAmountText;
    public GameObject cooldownEffectGameObject;
    public float cooldownTime;
    public PlayerController player;
    public int key;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        // The stock is saved per booster name. With no saved value, it falls back to the
        // configured starting amount.
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
    }

    // Update is called once per frame
    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
    }

    public void BodyArmour()
    {
        boosterAmount--;
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);
        player.playerDamageTake = 0;
        cooldownEffectGameObject.SetActive(true);
    }

}
