/*
 * Animates the speed-boost cooldown fill and, when the timer runs out, ends the boost by zeroing
 * the player's boostSpeed, hiding the effect image and hiding the holder once the SpeedbootBooster
 * has no stock left.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedbootCooldown : MonoBehaviour
{
    public SpeedbootBooster booster;
    public float cooldownTime;
    public float cooltime;
    public GameObject holder;
    public Image cooldownEffect;
    public PlayerController player;


    void Start(){
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        cooldownTime = booster.coolDownTime;
        cooltime = cooldownTime;
    }
    
    void Update()    {

        CoolDownTimer();
    }

    void CoolDownTimer() {
        cooltime -= Time.deltaTime;

        // The fill is the fraction of time left; with cooldownTime 20, after 5 seconds cooltime is
        // 15 and the fill is 0.75.
        cooldownEffect.fillAmount = cooltime / cooldownTime * 1;

        if (cooltime <= 0f)
        {           
            player.boostSpeed = 0;
            cooldownEffect.gameObject.SetActive(false);//cooldown effect false in speedup button
            cooltime = booster.coolDownTime;
            if (booster.boosterAmount <= 0)
            {  
                holder.SetActive(false); //speedup button disppered for rest of the game
            }
        }
    }
}
