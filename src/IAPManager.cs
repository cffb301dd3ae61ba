/*
 * Fills the child coin-pack items with the amount, local price and icon of iapItems at the same
 * index. A pack is credited only when InAppStore.Purchase reports it paid. Packs typed "cash" add
 * to PlayerCash and all others to PlayerCoins, both read and written directly through PlayerPrefs.
 */
using Store;
using UnityEngine;
using UnityEngine.UI;


public class IAPManager : MonoBehaviour
{
    public IAPItem[] iapItems;
    /// <summary>
    /// Start replaces this six-element array with whatever children exist, and iapItems needs at
    /// least as many entries.
    /// </summary>
    private InAppItem[] coinItems = new InAppItem[6];

    public Sprite freeSp;
    
    void Start()
    {
        coinItems = GetComponentsInChildren<InAppItem>();

        for (int i = 0; i < coinItems.Length; i++)
        {
            coinItems[i].SetValues(iapItems[i].coins.ToString(), iapItems[i].priceLocal, iapItems[i].icon);
        }
    }

    /// <summary>
    /// The pack is credited only when the store answers that it was paid.
    /// </summary>
    public void BuyCoins(int iapID)
    {
        if (InAppStore.Purchase(iapItems[iapID].id))
        {
            if (iapItems[iapID].type == "cash")
            {
                AddCash(iapItems[iapID].id);
            }
            else
            {
                AddCoins(iapItems[iapID].id);
            }
        }
        else
        {
            Debug.Log("Purchase not paid");
        }
    }

    public void AddCoins(string id)
    {
        // Every item with a matching id is credited, and the Buy sound plays even if none matched.
        foreach (var item in iapItems)
        {
            if (item.id == id)
            {
                int playerCoins = PlayerPrefs.GetInt("PlayerCoins");
                playerCoins += item.coins;
                PlayerPrefs.SetInt("PlayerCoins", playerCoins);
            }
        }

        AudioManager._instance.PlaySound("Buy");
    }

    public void AddCash(string id)
    {
        foreach (var item in iapItems)
        {
            if (item.id == id)
            {
                int playerCash = PlayerPrefs.GetInt("PlayerCash");
                playerCash += item.coins;
                PlayerPrefs.SetInt("PlayerCash", playerCash);
            }
        }

        AudioManager._instance.PlaySound("Buy");
    }
}
