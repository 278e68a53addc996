/*
 * Holds a serializable store item whose purchase state Purchase updates and Save and Load persist
 * in PlayerPrefs, keyed by its name.
 */
using UnityEngine;
using System;



using SimpleJSON;


[System.Serializable]
public class Item{
	
	public string name;
	public string name_chinese = "TODO";
	public string description;
	public string description_chinese = "TODO";
	public bool available = true;

	public  EItem type;
	public  EItemSubType subType=EItemSubType.Single;
	public  EItem baseType;
	public int packAmount=1;
	public EItemCategory category;
	public ESubCategory subCategory=ESubCategory.NONE;

	public int cost;
	public int consumable;
	public int purchased;
	public int amountPurchased;
	public int maxAmount=999;
	public Texture2D icon;
	public Texture2D sourceTexture;
	public Renderer targetRenderer;

	public EAnimType animType=EAnimType.Normal;
	public string dynamicPriceKey=null;

	public virtual void Purchase(int _amount)
	{
		// Consumables add the amount; others become owned, so repeat purchases keep
		// amountPurchased at 1.
		if (consumable == 1)
			amountPurchased += _amount;
		else
		{
			amountPurchased=1;
			purchased=1;
		}
	}
	
	public virtual void Save()
	{
		// Keys depend on name, so two items sharing a name overwrite each other's saved state.
		PlayerPrefs.SetInt ("item_purchased_" + name, purchased);
		PlayerPrefs.SetInt ("item_purchasedAmount_" + name, amountPurchased);
	}
	
	public virtual void Load()
	{
		// Missing keys default to 0, so an unsaved item loads as not purchased.
		purchased = PlayerPrefs.GetInt ("item_purchased_" + name, 0);
		amountPurchased = PlayerPrefs.GetInt ("item_purchasedAmount_" + name, 0);
	}
}

[System.Serializable]
public class IAPManager : MonoBehaviour {

	public void Main () {
	
	}
}
