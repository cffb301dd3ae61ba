/*
 * Tracks and spends the stock of one magnet booster. The count is loaded from PlayerPrefs under a
 * key built from the booster's configured name, with the configured amount as the default. Each
 * ActivateMagnet call spends one, saves the new count, turns on the player's magnet flag and shows
 * the cooldown effect object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagnetBooster : MonoBehaviour
{
    public int boosterAmount;

    public Text boosterAmountText;

    //UI
    public GameObject coolDownEffectObject;

    public float coolDownTime;

    public PlayerController playerController;

    public int key;

    // Start is called before the first frame update
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);



    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so the label follows every spend.
        boosterAmountText.text = boosterAmount.ToString();
    }

    public void ActivateMagnet()
    {
     
        boosterAmount--;
        AudioManager._instance.PlaySound("Magnet");
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);


        playerController.magnetBooster = true;
        coolDownEffectObject.SetActive(true);
    }
}
