using UnityEngine;

/// <summary>
/// One world page of the level menu. When shown, it fills its levels from the saved unlocks and
/// stars and tells the LevelManager which world is on screen.
/// </summary>
public class WorldsData : MonoBehaviour
{
    public int worldId;
    public LevelItem[] lvlItems;

    private bool unlocked;

    /// <summary>
    /// The first level of an open world is open too, including right after the world is bought.
    /// </summary>
    public bool isUnlocked
    {
        get { return unlocked; }
        set
        {
            unlocked = value;
            if (unlocked)
            {
                lvlItems[0].isUnlocked = true;
            }
        }
    }

    void OnEnable()
    {
        // World 0 is always open; the first level of an open world is too.
        isUnlocked = worldId == 0 || PlayerPrefz.GetBool(Configurations.WORLD_UNLOCKED + worldId);

        for (int i = 0; i < lvlItems.Length; i++)
        {
            lvlItems[i].SetLevelData(i,
                PlayerPrefz.GetBool(string.Format(Configurations.WORLD_LEVEL_MISSION, worldId, i, 0)),
                PlayerPrefz.GetBool(string.Format(Configurations.WORLD_LEVEL_MISSION, worldId, i, 1)),
                PlayerPrefz.GetBool(string.Format(Configurations.WORLD_LEVEL_MISSION, worldId, i, 2)),
                lvlItems[i].iconImg.sprite, worldId,
                (i == 0 && isUnlocked) || PlayerPrefz.GetBool(string.Format(Configurations.WORLD_LEVEL_UNLOCKED, worldId, i)));
        }

        LevelManager.Instance.PageChanged(worldId);
    }
}
