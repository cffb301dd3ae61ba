using UnityEngine;

/// <summary>
/// The player's balances, read from and written to their saved keys every time, so a balance that
/// the shop, the slots or the store write straight to PlayerPrefs shows at once. The mission
/// targets are the values for the level being played.
/// </summary>
public class PlayerData
{
    private static PlayerData instance;

    public static PlayerData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerData();
            }
            return instance;
        }
    }

    public int playerCash
    {
        get { return PlayerPrefs.GetInt(Configurations.PLAYER_CASH); }
        set { PlayerPrefs.SetInt(Configurations.PLAYER_CASH, value); }
    }

    public int playerCoins
    {
        get { return PlayerPrefs.GetInt(Configurations.Player_Coins); }
        set { PlayerPrefs.SetInt(Configurations.Player_Coins, value); }
    }

    public int totalStars
    {
        get { return PlayerPrefs.GetInt(Configurations.TOTAL_STARS); }
    }

    public int freeSpinsTokens
    {
        get { return PlayerPrefs.GetInt("FreeSpins"); }
    }

    public int blueCoinsToBeCollected;
    public int tNTBoxesToDestroy;
    public float healthToRemain;
    public float timeToSpend;
    public int obstaclesToBeDestroyed;
    public int zombiesToBeKilledWithMelee;
    public int coinsToBeCollected;
}
