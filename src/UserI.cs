/*
 * Keeps the in-level HUD in step with live game state each frame. Start caches the player and
 * timer and sizes the health bar. Update then copies values into the text and slider fields:
 * health, ammo for the active gun, coins, time, kills, distance and the counter for the level's
 * main mission. The values are read from the PlayerController, the GameManager and PlayerData
 * singletons, the static WeaponGuns.activeGun, and the Configurations entry picked by
 * LevelManager.worldId and levelId. The HUD only reads this state and never writes it back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UserI : MonoBehaviour
{
    public Slider playerHPBar;
    public Text playerHP;
    public Text bulletText;
    PlayerController player;
    Timer levelTimer;
    public Text coins;
    public Text timerSeconds;
    public Text timerMinutes;
    public Text zombieCounterUI;
	public Text distanceUI;
	public Text blueCoinsCollectedText;
	public Text tntBoxCounterText;
	public Text bigZombieCounterText;

	int distanceInt;
	int distanceToCoverInt;
	float tempHP_F;
	int tempHP_I;
	public AudioManager audioManager;

    // Start is called before the first frame update
    void Start()
    {
        // Both lookups need a Timer in the scene and an object tagged "Player"; Update and
        // DisplayTime dereference these fields every frame.
        levelTimer = FindObjectOfType<Timer>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        // The bar's maximum is the player's health at Start, so a full-health player shows a full
        // bar. Later health changes only move the value, never the maximum.
        playerHPBar.maxValue = player.playerHealth;
        playerHPBar.minValue = 0;
        playerHPBar.value = player.playerHealth;

		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // The health bar is hidden while the robot is active and shown again once it is not.
        if (player.robotActive)
        {
            playerHPBar.gameObject.SetActive(false);
        }
        else
        {
            playerHPBar.gameObject.SetActive(true);
        }

        playerHPBar.value = player.playerHealth;

        // Going through tempHP_F and tempHP_I truncates toward zero: 45.9 health shows as "45".
        tempHP_F = player.playerHealth;
        tempHP_I = (int)tempHP_F;
        // Negative health is shown as "0" rather than, for example, "-3".
        if (player.playerHealth < 0)
        {
            playerHP.text = "0";
        }
        else 
        {
            playerHP.text = tempHP_I.ToString();
        }

        // This chain matches WeaponGuns.activeGun against exact display names, and each name reads
        // its own ammo field. A name not listed here leaves bulletText with whatever it showed
        // last.
        if (WeaponGuns.activeGun == "Glock18")
        {
            bulletText.text = player.bulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "SMG")
        {
            bulletText.text = player.smgBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "AWP")
        {
            bulletText.text = player.awpBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Grenade")
        {
            bulletText.text = player.grenadeAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Flashbomb")
        {
            bulletText.text = player.flashbombAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M3")
        {
            bulletText.text = player.m3BulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Galil")
        {
            bulletText.text = player.galilBulletAmount.ToString();           
        }
        else if (WeaponGuns.activeGun == "Dual 96G")
        {
            bulletText.text = player.dualGunBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Chainsaw")
        {
            bulletText.text = player.chainsawBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M3 Gold")
        {
            bulletText.text = player.m3goldBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Minigun")
        {
            bulletText.text = player.minigunBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Lasergun")
        {
            bulletText.text = player.lasergunBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M3 Super 90")
        {
            bulletText.text = player.m3superBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Bazooka")
        {
            bulletText.text = player.bazookaBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "AK47")
        {
            bulletText.text = player.ak47BulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M16")
        {
            bulletText.text = player.m16BulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Little Friend")
        {
            bulletText.text = player.littleFriendBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M41A")
        {
            bulletText.text = player.m41aBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Flamethrower")
        {
            bulletText.text = player.flamethrowerBulletAmount.ToString();
        }

        coins.text = GameManager._instance.playerCoins.ToString();
        DisplayTime();
        // Shown as "killed / required", for example "7 / 20".
        zombieCounterUI.text = GameManager._instance.enemiesKilled.ToString() + " / " + GameManager._instance.enemiesToBeKilled.ToString();
		distanceInt = (int)GameManager._instance.distanceCovered;
		distanceUI.text = distanceInt.ToString();
		// Once the covered distance reaches the target, the target is shown instead, so covering
		// 512.8 of 500 reads "500" rather than "512".
		if(GameManager._instance.distanceCovered >= GameManager._instance.distanceToCover)
        {
			distanceToCoverInt = (int)GameManager._instance.distanceToCover;
			distanceUI.text = distanceToCoverInt.ToString();
        }

		// Only the counter for this level's main mission is refreshed; the other counter texts
		// keep whatever they last held.
		if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.CollectBlueTicket)
        {
            blueCoinsCollectedText.text = GameManager._instance.blueCoinsCollected.ToString() + "/" + PlayerData.Instance.blueCoinsToBeCollected.ToString();
        }

        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.BlowUpTNT)
        {
            tntBoxCounterText.text = GameManager._instance.tNTBoxesDestroyed.ToString() + "/" + PlayerData.Instance.tNTBoxesToDestroy;
        }

        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.KillBigZombie)
        {
            bigZombieCounterText.text = GameManager._instance.bigZombieKilled.ToString() + " / " + GameManager._instance.bigZombieToBeKilled.ToString();
        }
    }

    /// <summary>
    /// TimeSpan.Minutes and Seconds are components, not totals: 125 seconds gives "2m" and "5s". A
    /// zero component hides its text, so 120 seconds shows only "2m".
    /// </summary>
    void DisplayTime()
    {
        float minutes, seconds;
        TimeSpan t = TimeSpan.FromSeconds(levelTimer.timer);

        minutes = t.Minutes;
        seconds = t.Seconds;
        if (minutes > 0)
        {
            timerMinutes.text = minutes.ToString() + "m";
            timerMinutes.gameObject.SetActive(true);
        }
        else 
        {
            timerMinutes.gameObject.SetActive(false);
        }

        if (seconds > 0)
        {
            timerSeconds.text = seconds.ToString() + "s";
            timerSeconds.gameObject.SetActive(true);
        }
        else 
        {
            timerSeconds.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the "Click" sound through the AudioManager found by tag in Start.
    /// </summary>
    public void ClickSound()
    {
        audioManager.PlaySound("Click");
    }
}
