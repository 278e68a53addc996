/*
 * Sets up the smallest coin shop that can be populated and checks that a player holding
 * DoubleCoins gets no VIP row. ShopInput gets two row templates made into prefabs, plus a scroll
 * list. PlayerManager gets one player with that item, and ItemManager has no items.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 17: a VIP player (VIP is kept as the DoubleCoins item) gets no VIP row in the coin shop.
public class ShopVipTests
{
	static UIListItem Template(string name)
	{
		var go = new GameObject(name);
		Engine.MakePrefab(go);
		return (UIListItem)go.AddComponent(typeof(UIListItem));
	}

	[Fact]
	public void VipPlayerGetsNoVipRowInCoinList()
	{
		Engine.Reset();
		var shop = (ShopInput)new GameObject("_ShopInputListener").AddComponent(typeof(ShopInput));
		shop.coinListItem_VIP = Template("VIPRow");
		shop.coinListItem_1 = Template("CoinRow");
		shop.coinsScrollList = (UIScrollList)new GameObject("_CoinsList").AddComponent(typeof(UIScrollList));
		var pm = (PlayerManager)new GameObject("_I_PlayerManager").AddComponent(typeof(PlayerManager));
		pm.players = new[] { new Player { items = new PlayerItem[0] } };
		pm.players[0].AddItem(EItem.DoubleCoins, EItemCategory.Coins);
		var im = (ItemManager)new GameObject("_ItemManager").AddComponent(typeof(ItemManager));
		im.items = new Item[0];
		// Reflection assigns the non-public player field, so ItemManager is tied to this
		// PlayerManager.
		typeof(ItemManager).GetField("player", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(im, pm);
		Engine.Step();

		im.PopulateCoins(EItemCategory.Coins);
		// 50Parent is looked up by name and must not exist after PopulateCoins for a VIP player.
		Assert.Null(GameObject.Find("50Parent"));
	}
}
