// The level bar of an upgradeable shop item: one lit segment per level owned; each level costs the base price times the level.
using UnityEngine;

public class UpgradeBar : MonoBehaviour {
	public EItem itemType;
	public Renderer[] segments;
	int basePrice;

	int Level() {
		return ((PlayerManager)GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager))).ItemCount(itemType);
	}

	public void UpdateBasePrices() {
		ItemManager im = (ItemManager)GameObject.Find("_ItemManager").GetComponent(typeof(ItemManager));
		PlaytomicManager pt = (PlaytomicManager)GameObject.Find("PlaytomicManager").GetComponent(typeof(PlaytomicManager));
		basePrice = int.Parse(pt.GetValue(im.GetItemByType(itemType).dynamicPriceKey));
		UpdateSegments();
	}

	public int GetCurrentPrice() {
		return basePrice * (Level() + 1);
	}

	public void UpdateSegments() {
		int level = Level();
		for (int i = 0; i < segments.Length; ++i)
			segments[i].enabled = i < level;
	}
}
