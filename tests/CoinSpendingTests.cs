using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 12, 14, 15: coins spent on skipping an objective and on a shop item (tapped in its row, each level at its bar's
// price), each refused without enough coins; the shop's need-more-coins prompt closes by its button. The clothing shop
// sets up past an unavailable hat, and packs owned turn into their items once.
public class CoinSpendingTests
{
	[Fact]
	public void SkippingAnObjectiveNeedsItsPriceAndCompletesAndSavesIt()
	{
		Play.Boot();
		ObjectivesManager om = Play.Get<ObjectivesManager>("_ObjectivesManager");
		PlayerManager pm = Play.Get<PlayerManager>("_I_PlayerManager");
		BadgeManager bm = Play.Get<BadgeManager>("BadgeManager");
		Objective first = om.Objectives[om.activeObjectives[0]];
		bm.UpdateBadges();
		int badges = bm.numArcadeTalentsActive;

		Play.Tap("SkipTalentOneButtonPressed");
		Play.Tap("SkipObjectiveOKPressed");
		Assert.False(first.Earned);

		pm.AddNumCoins(150);
		Play.Tap("SkipTalentOneButtonPressed");
		Play.Tap("SkipObjectiveOKPressed");
		Assert.True(first.Earned);
		Assert.Equal(0, pm.GetNumCoins());
		Engine.SendToAll("OnApplicationPause", true);
		Assert.Equal(1, PlayerPrefs.GetFloat("objective_Earned_" + first.Name, 0));
		bm.UpdateBadges();
		Assert.Equal(badges - (first.ObjectiveType == EObjectiveType.Arcade ? 1 : 0), bm.numArcadeTalentsActive);
	}

	[Fact]
	public void ShopItemIsBoughtWithCoinsOnlyWhenAffordable()
	{
		GameControl gc = Play.Boot();
		PlayerManager pm = Play.Get<PlayerManager>("_I_PlayerManager");
		Play.Tap("0");
		Assert.Equal(0, pm.ItemCount(EItem.IncreaseTongueLength));
		Assert.True(gc.needMoreCoinsDialogDisplayed);
		Play.Tap("HideNeedMoreCoinsPrompt");
		Assert.False(gc.needMoreCoinsDialogDisplayed);

		pm.AddNumCoins(300);
		Play.Tap("0");
		Assert.Equal(1, pm.ItemCount(EItem.IncreaseTongueLength));
		Assert.Equal(50, pm.GetNumCoins());
		Assert.Equal(75, gc.tongueControl.maxTongueLength);
		Assert.Equal(50, PlayerPrefs.GetInt("player-coins_0", 0));

		// The upgrade bar prices the next level; the row shows it and the tap charges it.
		Play.Run(1);
		string second = GameObject.Find("0Parent").GetComponentsInChildren<exSpriteFont>().First(f => f.name == "Price").text;
		Assert.Equal("500", second);
		pm.AddNumCoins(500);
		Play.Tap("0");
		Assert.Equal(2, pm.ItemCount(EItem.IncreaseTongueLength));
		Assert.Equal(50, pm.GetNumCoins());
	}

	[Fact]
	public void AnUnavailableHatLeavesTheClothingShopToFinishItsSetUp()
	{
		Play.Boot(beforeStart: () => Play.Get<ItemManager>("_ItemManager").items[1].available = false);
		var im = Play.Get<ItemManager>("_ItemManager");
		Play.Until(() => im.clothingInitialised, 10);
	}

	[Fact]
	public void TwoPacksOwnedTurnIntoTheirItemsOnce()
	{
		Play.Boot();
		var pm = Play.Get<PlayerManager>("_I_PlayerManager");
		int encores = pm.ItemCount(EItem.Encore);
		pm.AddItem(EItem.EncoreThreePack, EItemCategory.Item);
		pm.AddItem(EItem.EncoreThreePack, EItemCategory.Item);
		pm.ApplyItems();
		pm.ApplyItems();
		Assert.Equal(encores + 6, pm.ItemCount(EItem.Encore));
		Assert.Equal(0, pm.ItemCount(EItem.EncoreThreePack));
	}
}
