/*
 * While active, launches a rocket every 0.6 seconds from a random launch point and drains a fill
 * image over the booster's cooldown time. When the timer runs out, it hides the fill image and
 * resets the timer, and it hides the holder once the booster has no uses left.
 */
using UnityEngine;
using UnityEngine.UI;

public class SWATCooldown : MonoBehaviour
{
    public SWATBooster booster;
    public float cooldownTime;
    public float cooltime;
    public GameObject holder;
    public Image cooldownEffect;

    public Transform[] launchPoints;
    public GameObject rocketPrefab;
    public float rocketLaunchTime;
    private float fireRate = 0.6f;

    void Start()
    {
        cooldownTime = booster.cooldownTime;
        cooltime = cooldownTime;
    }

    void Update()
    {
        CooldownTimer();
    }

    void CooldownTimer()
    {
        if(Time.time > rocketLaunchTime)
        {
            LaunchRocket();
        }

        cooltime -= Time.deltaTime;
        // The fill runs from 1 down to 0: with cooldownTime 10, after 2.5 s cooltime is 7.5 and
        // the fill is 0.75.
        cooldownEffect.fillAmount = (cooltime / cooldownTime) * 1;

        if(cooltime <= 0)
        {
            cooldownEffect.gameObject.SetActive(false);
            // The reset means the next activation starts from a full fill.
            cooltime = booster.cooldownTime;

            if(booster.boosterAmount <= 0)
            {
                holder.SetActive(false);
            }
        }
    }
    void LaunchRocket()
    {
        rocketLaunchTime = Time.time + fireRate;
        // Random.Range with int bounds excludes the upper one, so the index always falls inside
        // launchPoints.
        Instantiate(rocketPrefab, launchPoints[Random.Range(0, launchPoints.Length)].position, Quaternion.Euler(0, 0, -30));
    }

}
