/*
 * Plain data for the game's configuration: enums that name a mission, side mission, gun or
 * currency, and serializable records that Unity shows in the Inspector and stores as fields of
 * whatever component holds them. A world holds its levels, and each level holds its missions.
 * Guns, boosters, melee weapons and characters each have a record of their own. None of these
 * types has behavior; they only carry values.
 */
using UnityEngine;
using Configs;

/// <summary>
/// Unity stores a serialized enum field as its integer, so these members count up from Survive as
/// 0, and inserting or reordering members changes what existing data means.
/// </summary>
public enum MissionType
{
    Survive,
    KillZombies,
    TravelDistance,
    Protect,
    CollectBlueTicket,
    ProtectChopper,
    BlowUpTNT,
    KillBigZombie
}

namespace Configs
{
    /// <summary>
    /// SubMissionType lives in Configs while MissionType does not, and the using Configs directive
    /// lets LevelMissions name it unqualified. Its TravelDistance and KillZombies are separate from
    /// MissionType's members of the same names.
    /// </summary>
    public enum SubMissionType
    {
        Health,
        TimeSpend,
        TravelDistance,
        KillZombies,
        HealthOfDependent,
        DestroyObstacles,
        KillByMeleWeapon,
        UseM3,
        UseAWP,
        CollectCoins
    }
}

/// <summary>
/// Guns in the order of Configurations.gunData, so a value indexes its entry.
/// </summary>
public enum GUN_TYPE
{
    /// <summary>
    /// Glock18 is 0 and Flamethrower is 18, nineteen entries in all, so a gun added anywhere but
    /// the end shifts every later index.
    /// </summary>
    Glock18,
    SMG,
    AWP,
    Grenade,
    Flashbomb,
    M3,
    Galil,
    DualGun,
    Chainsaw,
    M3Gold,
    Minigun,
    Lasergun,
    M3Super,
    Bazooka,
    AK47,
    M16,
    LittleFriend,
    M41A,
    Flamethrower
}

public enum UnlockType
{
    /// <summary>
    /// Coins is 0 and Cash is 1 here, as in UpgradeType and BoosterBuyType, but the three are
    /// separate types and convert only by a cast.
    /// </summary>
    Coins,
    Cash
}

public enum UpgradeType
{
    Coins,
    Cash
}

public enum BoosterBuyType
{
    Coins,
    Cash
}

[System.Serializable]
public class worldData
{
    public string worldName;
    public int worldCost;
    public int starsToUnlock;
    public LevelData[] levelData;
}

[System.Serializable]
public class LevelData
{
    public string sceneName;
    public int levelCost;
    public LevelMissions levelMissions;
}

/// <summary>
/// The main mission and two side missions of a level, with their targets and titles.
/// </summary>
[System.Serializable]
public class LevelMissions
{
    public MissionType mainMission;
    public SubMissionType mission2;
    public SubMissionType mission3;
    public float missionFloat;
    public float missionFloat2;
    public float missionFloat3;
    public string missionTitle;
    public string missionTitle2;
    public string missionTitle3;
}

[System.Serializable]
public class GunData
{
    public string name;
    public int damage;
    public int maxDamage;
    public int damageToIncrease;
    public int damageIncrease;
    public int clip;
    public int maxClip;
    public int clipToIncrease;
    public int clipIncrease;
    public int upgradCost;
    public int upgradeCostToIncrease;
    public int unlockCost;
    public int upgradeLevel;
    public bool isunlocked;
    public bool isActive;
    public string activeOnSlot;
    public Sprite costImage;
    public Sprite gunImage;
    public UnlockType unlockType;
    public UpgradeType upgradeType;
    public bool sameHands;
}

[System.Serializable]
public class BoosterData
{
    public string name;
    public int amount;
    public int maxAmount;
    public int cost;
    public string boosterDescription;
    public Sprite boosterImage;
    public Sprite costImage;
    public BoosterBuyType buyFor;
}

[System.Serializable]
public class MeleData
{
    public string name;
    public Sprite meleImage;
    public float damage;
}

/// <summary>
/// A booster slot of the loadout; boosterID -1 is an empty slot.
/// </summary>
[System.Serializable]
public class equippedBoosters
{
    public int boosterID;
    public string boosterName;
}

[System.Serializable]
public class CharacterData
{
    public string name;
    public Sprite selectedCharacterImage;
}
