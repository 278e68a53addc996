using UnityEngine;
using Xunit;

// Job 16: a coin pack tapped in the coin shop goes to Google billing; the store stand-in answers unpaid and nothing is
// credited; with the test-only hook the purchase succeeds and the coins and the first-purchase encores are credited.
public class CoinPurchaseTests
{
	[Fact]
	public void UnpaidCoinPackAddsNothingAndAPaidOneCreditsCoins()
	{
		Play.Boot();
		ItemManager im = Play.Get<ItemManager>("_ItemManager");
		PlayerManager pm = Play.Get<PlayerManager>("_I_PlayerManager");
		Play.Until(() => Play.Get<IABManager>("IABManager").productListReceived, 10);
		im.BuyItem(EItem.BuyCoinPackOne);
		Play.Run(1);
		Assert.Equal(0, pm.GetNumCoins());
		Assert.Equal(0, PlayerPrefs.GetInt("MrFrog_FirstPurchase", 0));

		GoogleIAB.testOnlyPurchasesSucceed = true;
		try
		{
			im.BuyItem(EItem.BuyCoinPackOne);
			Play.Run(1);
		}
		finally { GoogleIAB.testOnlyPurchasesSucceed = false; }
		Assert.Equal(1000, pm.GetNumCoins());
		Assert.Equal(1, PlayerPrefs.GetInt("MrFrog_FirstPurchase", 0));
		Assert.Equal(9, pm.ItemCount(EItem.Encore));
	}
}
