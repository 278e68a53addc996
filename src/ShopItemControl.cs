/*
 * Puts a shop item's buttons in one of three states, buy, equip or equipped with unequip showing,
 * by turning the others off; Update holds the buy button at buyButtonPosition each frame.
 */
using UnityEngine;

[System.Serializable]
public class ShopItemControl : MonoBehaviour
{
	public GameObject buyButton;
	public GameObject equipButton;
	public GameObject unequipButton;
	public bool buyButtonEnabled = true;
	public bool equipButtonEnabled = true;
	public bool unequipButtonEnabled = true;
	public void Start()
	{
	}
	public bool isItem;
	
	public void Update()
	{
		if (buyButton != null){
			// Compares before assigning, so the position is written only after something has moved
			// the button.
			if (buyButton.transform.localPosition != buyButtonPosition)
				buyButton.transform.localPosition = buyButtonPosition;
		}
	}
	
	public void EnableBuyButton()
	{
		if (buyButton != null)
			buyButton.active = true;
		// unequipButton is switched inside the equipButton check, so the two are set together.
		if (equipButton != null)
		{
			equipButton.active = false;
			unequipButton.active = false;
		}
	}
	public void EnableEquipButton()
	{
		if (buyButton != null)
			buyButton.active = false;
		if (equipButton != null)
		{
			equipButton.active = true;
			unequipButton.active = false;
		}
	}
	
	public void SetItemEquipped()
	{
		if (buyButton != null)
			buyButton.active = false;
		if (equipButton != null)
		{
			equipButton.active = false;
			unequipButton.active = true;
		}
	}
	
	public Vector3 buyButtonPosition = new Vector3(10.45975f, -1.876938f,-.95f);
	public void SetIsItem (bool _isItem)
	{
		isItem = _isItem;
	}
}
