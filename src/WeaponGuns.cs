/*
 * Manages the player's ranged loadout. Start fills four slots from PlayerPrefs and equips the
 * first one that is not -1. SwitchGun cycles the slots or leaves melee. ChangeGuns activates one
 * gun object, loads its damage and sets the Animator's hold flags. Static fields publish the
 * active gun's name, id, damage and hand mode for other scripts such as the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponGuns : MonoBehaviour
{
	public string[] gunNames;
	public GameObject[] gunsObjects;
	public int selectedGun;
	public static string activeGun;
	public string _activeGun;
	public static bool sameHands;
	public bool _sameHands;
	public bool firstTimeMsgDisplayed;
	public static float damage;
	public PlayerController playerControl;
	public GameObject player;
    /// <summary>
    /// Shared static array of four slot ids; -1 marks an empty slot and any id 0 or above must
    /// index both Configurations.Instance.gunData and gunsObjects.
    /// </summary>
    public static int[] gunIds = new int[4];
	public Image gunImage;
	public GameObject melee;
	public GameObject gunSlot;
	public GameObject gunSlot2;
	public float damageHolder;
	public int firstGunChanged;
    public static int totalEquipableGuns=0;

    public static int activeGunID;
    public int _activeGunID;

    public GameObject mainMissonPanel;
    public Text mainMissionPanelText;

    public int[] _gunIds;

    private void Awake()
	{

	}


	void Start()
	{
        // Arrays are references, so this exposes the same static array in the Inspector rather
        // than a copy.
        _gunIds = gunIds;
		playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		player = GameObject.FindGameObjectWithTag("Player");
		firstGunChanged = PlayerPrefs.GetInt("FIRST_GUN_CHANGED");
		// While FIRST_GUN_CHANGED is 0, which is also what a missing key reads as, slot one is
		// fixed to id 0. For any value other than 0 or 1, the arrays keep their previous contents.
		if (firstGunChanged == 0)
		{
			gunNames[0] = "Pistol";
			gunNames[1] = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 2));
			gunNames[2] = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 3));
			gunNames[3] = "None";
			gunIds[0] = 0;
			gunIds[1] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 2));
			gunIds[2] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 3));
			gunIds[3] = -1;
		} else if (firstGunChanged == 1)
		{
			gunNames[0] = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 1));
			gunNames[1] = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 2));
			gunNames[2] = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 3));
			gunNames[3] = "None";
			gunIds[0] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 1));
			gunIds[1] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 2));
			gunIds[2] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 3));
			gunIds[3] = -1;
		}

        for (int i = 0; i < gunIds.Length; i++)
        {
            if (gunIds[i] != -1)
            {
                ChangeGuns(gunIds[i]);
                break;
            }
        }

        // totalEquipableGuns is static, so it is counted afresh each time Start runs.
        totalEquipableGuns = 0;
        // Only slots holding an id of 0 or above are counted; SwitchGun needs more than one to
        // cycle.
        for (int i=0; i<gunIds.Length; i++)
		{
			if (gunIds[i] >= 0)
			{
				totalEquipableGuns++;
			}
		}

		_sameHands = sameHands;
    }

	public void SwitchGun()
	{
		melee.SetActive(false);
		gunSlot.SetActive(true);
		gunSlot2.SetActive(true);
		// Leaving melee returns to the current gun without advancing the slot, restoring the
		// Animator flag that matches its hand mode.
		if (playerControl.MeleSelected == true)
		{
			playerControl.MeleSelected = false;
			if (sameHands == false)
			{
				if (activeGun == "Chainsaw")
				{
					player.GetComponent<Animator>().SetBool("ChainsawRunning", true);
				} else {
					player.GetComponent<Animator>().SetBool("GunHold", true);
				}
			} else if (sameHands == true)
			{
				player.GetComponent<Animator>().SetBool("GunHold", false);
				player.GetComponent<Animator>().SetBool("ChainsawRunning", false);
			}
		} else if (totalEquipableGuns>1)
		{
            AudioManager._instance.PlaySound("WeaponSwitch");
            // Empty slots are skipped by recursing. With gunIds {0,5,3,-1} and selectedGun 2, the
            // index becomes 3. That slot is empty and last, so the index resets to -1, and the
            // recursive call lands on 0 and equips gun 0.
            selectedGun=selectedGun+1;

            if (selectedGun < gunIds.Length)
            {
			    if(gunIds[selectedGun] >= 0)
			    {
				    ChangeGuns(gunIds[selectedGun]); 
			    } else if (gunIds[selectedGun] < 0)
			    {
                    if(selectedGun == gunIds.Length - 1)
                    {
                        selectedGun = -1;
                    }
                    SwitchGun();
			    }
            }

            // Reaching the last slot sets -1 so the next increment wraps to slot 0.
            if (selectedGun == gunIds.Length - 1)
            {
				selectedGun = -1;
			}
		} else
		{
			Debug.Log("No more guns to switch");
		}
    }

    private void Update()
    {
        // The hint is shown once per component lifetime; the flag is not persisted, so a new scene
        // shows it again.
        if (activeGun == "AWP" && !firstTimeMsgDisplayed)
        {
            firstTimeMsgDisplayed = true;
            mainMissionPanelText.text = "Hold shoot button for a while to shoot";
            mainMissonPanel.SetActive(true);
        }
    }


    public void ChangeGuns(int id)
	{	
        gunImage.sprite = Configurations.Instance.gunData[id].gunImage;
		for (int i = 0; i < gunsObjects.Length; i++)
		{
			if (i == id)
			{
				gunsObjects[i].SetActive(true);
			}
			else
			{
				gunsObjects[i].SetActive(false);
			}
		}
		activeGun = Configurations.Instance.gunData[id].name;
		_activeGun = activeGun;
        activeGunID = id;
        _activeGunID = activeGunID;
        sameHands = Configurations.Instance.gunData[id].sameHands;
		// A damage stored under GUN_{name}_DAMAGE overrides the configured default.
		damage = PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[id].name), Configurations.Instance.gunData[id].damage);
		damageHolder = damage;
		// Animator flags change only outside melee. A same-hands gun clears both flags, a chainsaw
		// sets ChainsawRunning, and any other gun sets GunHold.
		if (sameHands == true && playerControl.MeleSelected == false)
		{
			player.GetComponent<Animator>().SetBool("GunHold", false);
			player.GetComponent<Animator>().SetBool("ChainsawRunning", false);
		}
		else if (sameHands == false && playerControl.MeleSelected == false)
		{
			if (activeGun == "Chainsaw")
			{
				player.GetComponent<Animator>().SetBool("ChainsawRunning", true);
			} else
			{
				player.GetComponent<Animator>().SetBool("GunHold", true);
			}
		}
    }

}
