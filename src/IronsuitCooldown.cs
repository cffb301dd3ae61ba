/*
 * Counts down the suit's active time and ends the suit when the time runs out. Each frame it
 * lowers coolTime by the frame time and shows the remaining fraction as the fill of
 * cooldownEffect. At expiry it restores the saved gun damage and spawns a blast, unless IronSuit
 * has already blasted. It then deactivates the suit and slider, reactivates twelve objects, resets
 * the player, and refills both the timer and the suit's health. It hides the holder once no
 * boosters remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class IronsuitCooldown : MonoBehaviour {

    public IronsuitBooster booster;
    public float cooldownTime;
    public float coolTime;
    public Image cooldownEffect;
    public GameObject holder;
    public PlayerController player;
    public GameObject game1;
    public GameObject game2;
    public GameObject game3;
    public GameObject game4;
    public GameObject game5;
    public GameObject game6;
    public GameObject game7;
    public GameObject game8;
    public GameObject game9;
    public GameObject game10;
    public GameObject game11;
    public GameObject game12;

    public GameObject ironsuit;

    public GameObject blastPrefab;
    // Use this for initialization
    void Start() {
          player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
          ironsuit = GameObject.FindGameObjectWithTag("Ironsuit");
          cooldownTime = booster.cooldownTime;
          coolTime = cooldownTime;
    }
	
	// Update is called once per frame
	void Update () {
        CooldownTimer();
    }


    void CooldownTimer()
    {
        coolTime -= Time.deltaTime;
        // Example: with cooldownTime 10 and coolTime 2.5 the fill is 0.25. The (1f) factor leaves
        // the value unchanged.
        cooldownEffect.fillAmount = (coolTime / cooldownTime) * (1f);
        if (coolTime < 0f)
        {
            if (!ironsuit.GetComponent<IronSuit>().alreadyBlasted)
            {
                // Restoring the gun damage sits inside this branch, so it happens only when the
                // suit has not already blasted.
                WeaponGuns.damage = booster.tempWeaponDamage;
                GameObject blast = Instantiate(blastPrefab, ironsuit.transform.position, Quaternion.identity);
                Destroy(blast, 3.5f);
            }
            ironsuit.SetActive(false);
            booster.hpSlider.SetActive(false);
            game1.SetActive(true);
            game2.SetActive(true);
            game3.SetActive(true);
            game4.SetActive(true);
            game5.SetActive(true);
            game6.SetActive(true);
            game7.SetActive(true);
            game8.SetActive(true);
            game9.SetActive(true);
            game10.SetActive(true);
            game11.SetActive(true);
            game12.SetActive(true);
            player.robotActive = false;
            player.moveSpeed = 2f;
          cooldownEffect.gameObject.SetActive(false);
          // Refilled so the next activation counts down from the full time again.
          coolTime = booster.cooldownTime;
          ironsuit.GetComponent<IronSuit>().health = player.ironsuitHealth;
          if(booster.boosterAmount <= 0)
          {
              holder.SetActive(false);
          }
        }




    }



    }
