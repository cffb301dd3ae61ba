/*
 * Times one body-armour use. The image fill drains from full to empty over the booster's
 * cooldownTime. Then playerDamageTake returns to 1, the effect hides and the timer resets for the
 * next use.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyArmourCooldown : MonoBehaviour
{
    public BodyArmourBooster booster;
    public float cooldownTime;
    [HideInInspector]
    public float cooltime;
    public Image cooldownEffect;
    public GameObject holder;
    public PlayerController player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        cooldownTime = booster.cooldownTime;
        cooltime = cooldownTime;
    }

    // Update is called once per frame
    void Update()
    {
        CooldownTimer();
    }

    void CooldownTimer()
    {
        cooltime -= Time.deltaTime;
        // The fill is the fraction of time left: with cooldownTime 10, after 4 seconds cooltime is
        // 6 and the fill is 0.6.
        cooldownEffect.fillAmount = ((cooltime / cooldownTime) * 1f);

        if (cooltime <= 0)
        {
            player.playerDamageTake = 1f;
            cooldownEffect.gameObject.SetActive(false);
            cooltime = booster.cooldownTime;

            // With no stock left, the whole booster holder is hidden.
            if (booster.boosterAmount <= 0)
            {
                holder.gameObject.SetActive(false);
            }
        }
    }
}
