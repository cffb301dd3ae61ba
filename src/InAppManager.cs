/*
 * Defines a serializable in-app offer record and a UI component that writes an item's quantity,
 * price text and icon into its assigned UI elements.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class IAPItem
{
    public Sprite icon;
    public string type;
    public string id;
    public string priceLocal;
    public int coins;
}
public class InAppItem : MonoBehaviour 
{
	public Image iconImg;
    public Text quantityText;
    public Text priceText;
    public void SetValues(string quantity,string price,Sprite img){
      quantityText.text = quantity;
      priceText.text = price;
      iconImg.sprite = img;
	}

    internal void SetLocalPrice(string localizedPriceString)
    {
        // Overwrites only the price label, so the quantity and icon set by SetValues stay as they
        // were.
        priceText.text = localizedPriceString;
    }
}
