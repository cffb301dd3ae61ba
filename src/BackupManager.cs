/*
 * Shows the portrait of the character named in the "FriendSlot" preference and lets the player
 * clear it. Start and OnEnable run the same lookup, so the image is refreshed each time the object
 * is enabled again. RemoveFriend empties the stored name and hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackupManager : MonoBehaviour
{
    public CharacterData[] characters;
    public string selectedCharacter;
    public Image friendCharacterImage;

    // Start is called before the first frame update
    void Start()
    {
        selectedCharacter = PlayerPrefs.GetString("FriendSlot");
        for (int j = 0; j < characters.Length; j++)
        {
            // Each entry is matched by its asset name. On a match the sprite is shown and the loop
            // stops, so a match at index 0 leaves the image visible.
            if (selectedCharacter == characters[j].name)
            {
                friendCharacterImage.sprite = characters[j].selectedCharacterImage;
                friendCharacterImage.gameObject.SetActive(true);
                break;
            }

            // Each non-matching entry before a match hides the image. With an empty array, the
            // image keeps whatever state it had.
            friendCharacterImage.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        selectedCharacter = PlayerPrefs.GetString("FriendSlot");
        for (int j = 0; j < characters.Length; j++)
        {
            if (selectedCharacter == characters[j].name)
            {
                friendCharacterImage.sprite = characters[j].selectedCharacterImage;
                friendCharacterImage.gameObject.SetActive(true);
                break;
            }

            friendCharacterImage.gameObject.SetActive(false);
        }
    }

    public void RemoveFriend()
    {
        PlayerPrefs.SetString("FriendSlot", string.Empty);
        friendCharacterImage.gameObject.SetActive(false);
    }
}
