/*
 * Tracks which booster is assigned to the slot whose PlayerPrefs key is boosterManager.key. The
 * slot value is a tag number 0 to 9, or -1 for empty. Each Set method first checks the owned count
 * in PlayerPrefs. If the count is above zero, it writes its tag under the slot key, shows the
 * object passed in, and marks the matching BoosterData entries as in use on this slot.
 * DeselectBooster reverses this. OnEnable reads the same setActive and activeOnSlot fields to hide
 * boosters already in use on another slot, so the data written by the Set methods only shows in
 * the list the next time the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boosters : MonoBehaviour
{
    /// <summary>
    /// One entry per booster button. tag is the number a Set method matches and stores under the
    /// slot key, boosterType is the object OnEnable shows or hides, and setActive with activeOnSlot
    /// record that the booster is in use and on which slot key.
    /// </summary>
    [System.Serializable]
    public class BoosterData
    {
        public int tag;
        public GameObject boosterType;
        public bool setActive;
        public string activeOnSlot;
    }

    /// <summary>
    /// boosterManager.key serves two roles: it is the PlayerPrefs key the slot value is written
    /// under, and it is the value compared against each entry's activeOnSlot. Every method here
    /// depends on it.
    /// </summary>
    public BoosterManager boosterManager;
    public List<BoosterData> booster;

    /// <summary>
    /// An entry is hidden only when it is in use on a different slot; entries in use on this slot,
    /// or not in use at all, are shown. Example: with setActive true and activeOnSlot "A", the
    /// booster is hidden while key is "B" and shown while key is "A". Assignments made while the
    /// component stays enabled take effect in the list only on the next enable.
    /// </summary>
    private void OnEnable()
    {
        foreach (BoosterData b in booster)
        {
            if (b.setActive && b.activeOnSlot != boosterManager.key)
            {
                b.boosterType.SetActive(false);
            }
            else
            {
                b.boosterType.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Writing -1 marks the slot as empty. Every entry in use on this slot is freed, so OnEnable
    /// shows it again when viewed from other slots. obj is hidden, which undoes the
    /// obj.SetActive(true) made by the Set methods.
    /// </summary>
    public void DeselectBooster(GameObject obj)
    {
        PlayerPrefs.SetInt(boosterManager.key, -1);

        foreach (BoosterData b in booster)
        {
            if (b.activeOnSlot == boosterManager.key)
            {
                b.setActive = false;
            }
        }

        obj.SetActive(false);
    }

    /// <summary>
    /// GetInt returns 0 for a key that was never written, so a booster never bought counts as not
    /// owned. The owned count is only checked here, not reduced. Entries with other tags are left
    /// as they are, including one that was previously in use on this slot.
    /// </summary>
    public void SetAmmoPackBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_AmmoPack_AMOUNT") > 0)
        {
            // Overwrites whatever tag the slot held before with tag 0.
            PlayerPrefs.SetInt(boosterManager.key, 0);

            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                // Every entry whose tag is 0 is claimed for this slot, not just the first one.
                if (b.tag == 0)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }
                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            // Not owned: nothing is written, and obj keeps its current active state.
            Debug.Log("You dont have that booster");
        }
    }
    /// <summary>
    /// Same pattern as SetAmmoPackBooster, with count key "BOOSTER_AmmoBox_AMOUNT" and tag 1.
    /// </summary>
    public void SetAmmoBoxBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_AmmoBox_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 1);

            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 1)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }
                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        } 
        else
        {
            Debug.Log("You do not have that booster");
        }
    }

    /// <summary>
    /// Same pattern, with count key "BOOSTER_BodyArmor_AMOUNT" and tag 2.
    /// </summary>
    public void SetBodyArmorBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_BodyArmor_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 2);

            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 2)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }

    /// <summary>
    /// Same pattern, with count key "BOOSTER_MedKit_AMOUNT" and tag 3.
    /// </summary>
    public void SetMedKitBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_MedKit_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 3);
            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 3)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }
                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You dont have that booster");
        }

    }

    /// <summary>
    /// Same pattern, with count key "BOOSTER_IntHat_AMOUNT" and tag 4.
    /// </summary>
    public void SetIntHatBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_IntHat_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 4);

            obj.SetActive(true);
           
            foreach (BoosterData b in booster)
            {
                if (b.tag == 4)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }

                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }

    /// <summary>
    /// Same pattern, with count key "BOOSTER_Speedboots_AMOUNT" and tag 5.
    /// </summary>
    public void SetSpeedboots(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_Speedboots_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 5);
            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 5)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }

                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }

    /// <summary>
    /// Same pattern, with count key "BOOSTER_AtkGloves_AMOUNT" and tag 6.
    /// </summary>
    public void SetAtkGloves(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_AtkGloves_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 6);
            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 6)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }

                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same pattern, with count key "BOOSTER_CoinMagnet_AMOUNT" and tag 7.
    /// </summary>
    public void SetCoinMagnetBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_CoinMagnet_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 7);
            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 7)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }

                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }

    /// <summary>
    /// Same pattern, with count key "BOOSTER_IronSuit_AMOUNT" and tag 8.
    /// </summary>
    public void SetIronSuitBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_IronSuit_AMOUNT") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 8);
            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 8)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }

                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }

    /// <summary>
    /// Same pattern, with count key "BOOSTER_Swat_AMOUNT" and tag 9.
    /// </summary>
    public void SetSwatBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BOOSTER_Swat_AMOUNT") > 0)
        {
            // Across the ten setters the slot key only ever receives tags 0 through 9; the value
            // -1 comes only from DeselectBooster.
            PlayerPrefs.SetInt(boosterManager.key, 9);
            obj.SetActive(true);

            foreach (BoosterData b in booster)
            {
                if (b.tag == 9)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;

                }

                if (!b.setActive)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }

}
