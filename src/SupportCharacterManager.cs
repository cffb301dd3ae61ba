using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// this is for manage support character wethere you buy it or not
/// this is for business logic purpose
/// </summary>
[System.Serializable]
public class SupportCharacterHandler {
    public string name;
    public GameObject selectedCharacterObject;
}

public class SupportCharacterManager : MonoBehaviour
{
   public  List<SupportCharacterHandler> supportCharacters;
    public string selectedCharacter;


    /// <summary>
    /// Only the character whose name matches the saved FriendSlot is active; an empty or unknown
    /// slot leaves all of them inactive.
    /// </summary>
    void Start()
    {
        selectedCharacter = PlayerPrefs.GetString("FriendSlot");
        foreach (SupportCharacterHandler item in supportCharacters)
        {
             if (item.name == selectedCharacter)
             {
                 item.selectedCharacterObject.SetActive(true);
             }
              else
              {
                item.selectedCharacterObject.SetActive(false);
              }
         }
    }
}
