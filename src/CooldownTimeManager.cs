using System;
using UnityEngine;

/// <summary>
/// Keeps when a backup friend was last used, under the "{name}CooldownTime" key that the level
/// writes when the friend was used or fell.
/// </summary>
public class CooldownTimeManager : MonoBehaviour
{
    public string friendName;

    public void SaveDate()
    {
        PlayerPrefs.SetString(string.Format(SupportCharacter.COOLDOWN_TIME, friendName), DateTime.Now.ToBinary().ToString());
    }

    /// <summary>
    /// Seconds since the friend was last used; a friend never used counts as used long ago.
    /// </summary>
    public float CheckDate()
    {
        string key = string.Format(SupportCharacter.COOLDOWN_TIME, friendName);
        DateTime used = PlayerPrefs.HasKey(key) ? DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key))) : DateTime.MinValue;
        return (float)(DateTime.Now - used).TotalSeconds;
    }
}
