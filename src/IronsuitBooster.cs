/*
 * Turns on the iron suit when the booster is used, spending one stored booster. The count is
 * loaded from PlayerPrefs under a key built from the booster's name in Configurations, falls back
 * to its configured amount, and is saved back after each use. Activation swaps the shared gun
 * damage for the suit's damage and stops the player. After 1.5 seconds it restores movement, hides
 * twelve linked objects, marks the robot active and shows the health slider. IronsuitCooldown
 * later reverses these changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IronsuitBooster : MonoBehaviour {
    public int boosterAmount;
    public Text boosterAmountText;
    public float robotHealth;
    public float robotDamage;
    public GameObject cooldownEffectGameObject;
    public float speedModfier;
    public float cooldownTime;
    public PlayerController player;
    public Collider2D playerCollider;
    public float tempPlayerHealth;
    public float tempWeaponDamage;

    /// <summary>
    /// Index into Configurations.Instance.boosterData that selects which booster this button
    /// spends.
    /// </summary>
    public int key;

    public GameObject ironsuit;

    public GameObject hpSlider;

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
    // Use this for initialization
    void Start()
    {
          player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
          robotHealth = player.ironsuitHealth;
          robotDamage = player.ironsuitDamage;
          boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT",Configurations.Instance.boosterData[key].name),Configurations.Instance.boosterData[key].amount);
    }
	
	// Update is called once per frame
	void Update () {
        boosterAmountText.text = boosterAmount.ToString();
	}


    public void IronSuitBooster()
    {
        ironsuit.SetActive(true);
        player.moveSpeed = 0;
        StartCoroutine(DisablePlayer());
        // The count is only lowered here. IronsuitCooldown hides the button's holder once it
        // reaches zero or less.
        boosterAmount--;
        // The previous gun damage is kept so IronsuitCooldown can restore it when the suit ends.
        tempWeaponDamage = WeaponGuns.damage;
        WeaponGuns.damage = robotDamage;
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT",Configurations.Instance.boosterData[key].name), boosterAmount);
        AudioManager._instance.PlaySound("Ironman");
        cooldownEffectGameObject.SetActive(true);
    }
    IEnumerator DisablePlayer()
    {
        yield return new WaitForSeconds(1.5f);
        player.moveSpeed = 1.5f;
        game1.SetActive(false);
        game2.SetActive(false);
        game3.SetActive(false);
        game4.SetActive(false);
        game5.SetActive(false);
        game6.SetActive(false);
        game7.SetActive(false);
        game8.SetActive(false);
        game9.SetActive(false);
        game10.SetActive(false);
        game11.SetActive(false);
        game12.SetActive(false);
        player.robotActive = true;
        hpSlider.SetActive(true);

    }







}
