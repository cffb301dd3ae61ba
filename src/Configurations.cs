/*
 * A ScriptableObject holding the game's data arrays for worlds, guns, boosters, melee weapons and
 * equipped boosters, together with the PlayerPrefs key names. Many of those keys are format
 * strings whose placeholders take world, level, mission or gun values. Instance loads the asset
 * "GameConfigs" from Resources on first access and caches it in a static field. If that load
 * fails, it creates a new instance without the asset's data.
 */
using UnityEngine;

public class Configurations : ScriptableObject
{
    public worldData[] worldData;
    public int totalStarsToBeCollected;

    public GunData[] gunData;

    public BoosterData[] boosterData;

    public MeleData[] meleData;

    public equippedBoosters[] equipBoosters;

    public const string PLAYER_CASH = "PlayerCash";
    public const string FIRE_2 = "Fire2";
    public const string FIRE_1 = "Fire1";

    public const string Player_Coins = "PlayerCoins";
    /// <summary>
    /// With placeholders filled as string.Format would, world 1 and level 3 give the key
    /// "WORLD_1LEVEL_3UNLOCKED".
    /// </summary>
    public const string WORLD_LEVEL_UNLOCKED = "WORLD_{0}LEVEL_{1}UNLOCKED";
    public const string WORLD_LEVEL_MISSION = "WORLD_{0}LEVEL_{1}MISSION_{2}";
    public const string TOTAL_STARS = "TotalStars";
    public const string WORLD_UNLOCKED = "WORLDUNLOCKED_";

    public const string GUN_UNLOCKED = "GUN_{0}_UNLOCKED";
    public const string GUN_MAXED = "GUN_{0}_MAXED";

    public const string GUN_DAMAGE = "GUN_{0}_DAMAGE";
    public const string GUN_DAMAGE_INCREASE = "GUN_{0}_DAMAGE_INCREASE";
    public const string GUN_UPGRADE_LEVEL = "GUN_{0}_UPGRADE_LEVEL";
    public const string GUN_CLIP = "GUN_{0}_CLIP";
    public const string GUN_CLIP_INCREASE = "GUN_{0}_CLIP_INCREASE";
    public const string GUN_UPGRADE_COST = "GUN_{0}_UPGRADE_COST";

    public const string IS_ACTIVE = "GUN_{0}_IS_ACTIVE";

    public const string ACTIVE_ON_SLOT = "WEAPON_SLOT_{0}";
    public const string GUN_ACTIVE_ON_SLOT= "GUN_{0}_ACTIVE_ON_SLOT";

    public const string GUN_SLOT_FIRST_ACTIVE = "GUN_SLOT{0}_FIRST_ACTIVE";
    public const string FIRST_GUN_CHANGED = "FIRST_GUN_CHANGED";
    public const string GUN_SLOT_ACTIVE_GUN_NAME = "GUN_SLOT{0}_ACTIVE_GUN_NAME";

    /// <summary>
    /// Filled with "AmmoPack", this gives "BOOSTER_AmmoPack_AMOUNT", the same literal key Boosters
    /// reads.
    /// </summary>
    public const string BOOSTER_AMOUNT = "BOOSTER_{0}_AMOUNT";

    public const string ACTIVE_BOOSTER_SLOT = "BOOSTER_SLOT_{0}";

    public const string SELECTED_MELEWEAPON = "SELECTED_MELE_WEAPON";

    private const string assetDataPath = "Assets/BabloosVsZombies/Prefabs/Resources/";
    private const string assetName = "GameConfigs";
    private const string assetExt = ".asset";

    private static Configurations instance;

    public static Configurations Instance
    {
        get
        {
            if (instance == null)
            {
                // Resources.Load finds assets by name only inside a Resources folder, so the asset
                // must be named "GameConfigs" and placed there.
                instance = Resources.Load(assetName) as Configurations;

                if (instance == null)
                {
                    // The fallback object is not saved as an asset, but the static field returns
                    // it on every later call.
                    instance = CreateInstance<Configurations>();
                }
            }
            return instance;
        }
    }

    public static void DirtyEditor()
    {
    }
}
