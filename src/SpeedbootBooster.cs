using UnityEngine;
using UnityEngine.UI;
using System.Collections;


/// <summary>
/// i put this on the button speedboost in the game to activate it and
/// this script manage speedboost logic as well
/// </summary>
public class SpeedbootBooster : MonoBehaviour
{
    public int boosterAmount;
    public float speed;
    public GameObject coolDownEffectObject;
    public Text boosterAmountText;
    public float coolDownTime;
    public PlayerController player;
    public int key;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        // The configured amount is used only when nothing has been saved for this booster yet.
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
    }

    /// <summary>
    /// The count is saved right after decrementing so the use is kept even if the game quits during
    /// the boost.
    /// </summary>
    public void Speedboots() { // for button function directly

        // No use without stock or while a boost is still running.
        if (boosterAmount <= 0 || coolDownEffectObject.activeSelf)
        {
            return;
        }
        boosterAmount--;
        AudioManager._instance.PlaySound("Speedboots");
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);
        // SpeedbootCooldown resets boostSpeed to 0 when its timer runs out.
        player.boostSpeed = speed;
        coolDownEffectObject.SetActive(true);
        }

    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();

        if (boosterAmount <= 0) {
        }
    }

    /// <summary>
    /// Not started anywhere in this class.
    /// </summary>
    IEnumerator ResetMoveSpeed() {
        yield return new WaitForSeconds(20f);
        player.moveSpeed = 2f;
    }
  }
