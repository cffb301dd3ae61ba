/*
 * Counts down one magnet activation. Each frame it subtracts the frame time and shows the
 * remaining fraction as the image fill. At zero it clears the player's magnet flag, hides the fill
 * image, resets the timer from the booster and hides the holder once no boosters remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagnetCoolDown : MonoBehaviour
{
    public MagnetBooster booster;
    public float coolDownTime;
    public float coolTime;

    public GameObject holder;

    public Image cooldownEffect;

    public PlayerController playerController;

    // Start is called before the first frame update
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        coolDownTime = booster.coolDownTime;
        coolTime = coolDownTime;

    }

    // Update is called once per frame
    void Update()

    {
        CoolDownTimer();
    }



    void CoolDownTimer()
    {
        coolTime -= Time.deltaTime;
        // Fill runs from 1 down to 0; with a 10 s cooldown, 2.5 s in gives 7.5 / 10 = 0.75.
        cooldownEffect.fillAmount = coolTime / coolDownTime * 1.0f;

        if (coolTime <= 0)
        {
            playerController.magnetBooster = false;
            cooldownEffect.gameObject.SetActive(false);
            coolTime = booster.coolDownTime;

            if(booster.boosterAmount <= 0)
            {
                holder.SetActive(false);
            }
        }
    }
}
