/*
 * Runs one friend's menu button, with a cooldown that lasts across sessions, a paid skip,
 * one-at-a-time selection and an h/m/s countdown. Start seeds the remaining time from a
 * PlayerPrefs flag under cooldownCheckSaveLocation, where 0 means a full cooldown and 1 means
 * skipped. It then subtracts what cooldownTimeManager.CheckDate returns, after optionally
 * resetting through SaveDate. Update counts down and hides the cooldown controls at zero. The
 * chosen friend's name is stored under "FriendSlot", and SelectFriend updates every friend listed
 * by friendButtonManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Friend : MonoBehaviour {

	public CooldownTimeManager cooldownTimeManager;

	public BackUpFriendButtonManager friendButtonManager;

	public float maxCooldownTime;
	public float remainingCooldownTime;
	public bool timerRun;

	public int speedupCost;
	public Text speedupCostTextDisplay;

	public bool resetCooldownTimer;

	public GameObject cooldownEffectImage;
	public GameObject selectedButton;
	public GameObject selectButton;
	public GameObject speedupButton;
	public GameObject speedupAmountObject;

	public Text cooldownTimeDisplayTextHrs;
	public Text cooldownTimeDisplayTextMins;
	public Text cooldownTimeDisplayTextSecs;

	public float cooldownTimeHrs;
	public float cooldownTimeMins;
	public float cooldownTimeSecs;

	public string friendName;

	public string cooldownCheckSaveLocation;

	// Use this for initialization
	void Start () {

		speedupCostTextDisplay.text = speedupCost.ToString();

		if(resetCooldownTimer == true)
		{
			//call the function to save the current time
			cooldownTimeManager.SaveDate();
			PlayerPrefs.SetInt (cooldownCheckSaveLocation, 0);
		}

		//Call the function to check the time since the last log in
		if(PlayerPrefs.GetInt (cooldownCheckSaveLocation) == 0)
		{
			// A missing key reads as 0, so a friend with no stored flag starts a full cooldown;
			// any value other than 0 or 1 keeps the serialized remainingCooldownTime.
			remainingCooldownTime = maxCooldownTime;
		}
		else if(PlayerPrefs.GetInt (cooldownCheckSaveLocation) == 1)
		{
			remainingCooldownTime = 0;
		}

		// Example: maxCooldownTime 3600 with CheckDate returning 1000 leaves 2600 seconds; a
		// result at or below zero means the cooldown is over.
		remainingCooldownTime -= cooldownTimeManager.CheckDate();

		//Run timer
		if(remainingCooldownTime > 0)
		{
			timerRun = true;
		}

		if(remainingCooldownTime <= 0)
		{
			cooldownEffectImage.SetActive (false);

			speedupAmountObject.SetActive (false);
			speedupButton.SetActive (false);

			selectButton.SetActive (true);
		}

		else if(remainingCooldownTime > 0)
		{
			cooldownEffectImage.SetActive (true);

			speedupAmountObject.SetActive (true);
			speedupButton.SetActive (true);
			selectButton.SetActive (false);
		}

		// The stored selection overrides the select button set above; a friend that is not chosen
		// can be chosen only once its cooldown is over.
		if(PlayerPrefs.GetString ("FriendSlot") == friendName)
		{
			selectedButton.SetActive (true);
			selectButton.SetActive (false);
		}

		else
		{
			selectedButton.SetActive (false);
			selectButton.SetActive (remainingCooldownTime <= 0);
		}
		
	}

	/// <summary>
	/// Lays out the buttons again from the current remaining time each time the object is enabled,
	/// without rereading the PlayerPrefs cooldown flag.
	/// </summary>
	void OnEnable() {

		//Run timer
		if(remainingCooldownTime > 0)
		{
			timerRun = true;
		}

		if(remainingCooldownTime <= 0)
		{
			cooldownEffectImage.SetActive (false);

			speedupAmountObject.SetActive (false);
			speedupButton.SetActive (false);

			selectButton.SetActive (true);
		}

		else if(remainingCooldownTime > 0)
		{
			cooldownEffectImage.SetActive (true);

			speedupAmountObject.SetActive (true);
			speedupButton.SetActive (true);
			selectButton.SetActive (false);
		}

		if(PlayerPrefs.GetString ("FriendSlot") == friendName)
		{
			selectedButton.SetActive (true);
			selectButton.SetActive (false);
		}

		else
		{
			selectedButton.SetActive (false);
			selectButton.SetActive (remainingCooldownTime <= 0);
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(timerRun)
		{
			// The time can dip slightly below zero on the last frame; the check below treats that
			// as finished.
			remainingCooldownTime -= Time.deltaTime;
		}

		// This hides the cooldown controls on every frame once the time has run out; the select
		// button shows unless the friend is already chosen.
		if(remainingCooldownTime <= 0)
		{
			timerRun = false;

			speedupAmountObject.SetActive (false);
			speedupButton.SetActive (false);
			cooldownEffectImage.SetActive (false);

			// selectedButton's own active state decides this, so a chosen friend keeps showing as
			// selected instead of selectable.
			selectButton.SetActive (!selectedButton.activeSelf);
		}
		DisplayCooldownTime();
	}

	public void SpeedUP()
	{
		// The purchase succeeds when cash equals the cost. Flag 1 makes the next Start begin at
		// zero, and the new cash total is saved under PlayerCash. Update hides speedupAmountObject
		// on the next frame, since the remaining time is then zero.
		if(speedupCost <= PlayerData.Instance.playerCash)
		{
			remainingCooldownTime = 0;
			
			PlayerPrefs.SetInt(cooldownCheckSaveLocation, 1);
			 
			cooldownEffectImage.SetActive(false);
			speedupButton.SetActive (false);

			selectButton.SetActive (true);
			
			PlayerData.Instance.playerCash -= speedupCost;
			
			PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
		}

		else
		{
			Debug.Log("You do not have enough cash");
		}
	}

	public void SelectFriend()
	{
		PlayerPrefs.SetString ("FriendSlot", friendName);

		// The loop includes this friend too, so it gets its selected state through the same path
		// as the others.
		foreach(Friend friend in friendButtonManager.friends)
		{
			if(friend.friendName == friendName)
			{
				friend.selectedButton.SetActive(true);
				friend.selectButton.SetActive(false);
			}
			else if(friend.friendName != friendName)
			{
				friend.selectedButton.SetActive(false);
				// A friend that is not chosen shows its select button only once its own cooldown
				// is over.
				friend.selectButton.SetActive (friend.remainingCooldownTime <= 0);
			}

		}

	}

	void DisplayCooldownTime()
	{
		//Time Format
		TimeSpan cooldownTime = System.TimeSpan.FromSeconds(remainingCooldownTime);

		// Hours is only the hours part, 0 to 23, so whole days are not shown: 3725 seconds shows
		// 1h 2m 5s, and 90000 seconds shows 1h. Any part equal to zero has its text hidden.
		cooldownTimeHrs = cooldownTime.Hours;
		cooldownTimeMins = cooldownTime.Minutes;
		cooldownTimeSecs = cooldownTime.Seconds;

		if(cooldownTimeHrs > 0)
		{
			cooldownTimeDisplayTextHrs.text = cooldownTimeHrs.ToString() + "h";
			cooldownTimeDisplayTextHrs.gameObject.SetActive(true);
		}
		else
		{
			cooldownTimeDisplayTextHrs.gameObject.SetActive(false);
		}
		if(cooldownTimeMins > 0)
		{
			cooldownTimeDisplayTextMins.text = cooldownTimeMins.ToString() + "m";
			cooldownTimeDisplayTextMins.gameObject.SetActive(true);
		}
		else
		{
			cooldownTimeDisplayTextMins.gameObject.SetActive(false);
		}
		if(cooldownTimeSecs > 0)
		{
			cooldownTimeDisplayTextSecs.text = cooldownTimeSecs.ToString() + "s";
			cooldownTimeDisplayTextSecs.gameObject.SetActive(true);
		}
		else
		{
			cooldownTimeDisplayTextSecs.gameObject.SetActive(false);
		}
	}
	
}
