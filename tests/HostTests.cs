using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The host: its sample input plays an arcade round to the results screen with coins awarded; a second run keeps them.
// In the coin shop the first-purchase prompt and the unpaid store's message are tapped away and the shop answers again.
public class HostTests
{
	static string Here([CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }

	[Fact]
	public void SampleInputReachesResultsAndASecondRunKeepsTheCoins()
	{
		Engine.Reset();
		string prefs = Path.Combine(Path.GetTempPath(), "t_host_playerprefs.json");
		System.Environment.SetEnvironmentVariable("GAME_PLAYERPREFS", prefs);
		PlayerPrefs.DeleteAll();
		StringWriter output = new StringWriter();
		GameControl gc = Script.Run(File.ReadAllLines(Path.Combine(Here(), "..", "host", "sample-input.txt")), output);
		Assert.Contains("ShowWinnings", output.ToString());
		int coins = gc.playMan.GetNumCoins();
		Assert.True(coins > 0);
		Assert.Contains("player-coins_0", File.ReadAllText(prefs));

		Engine.Reset();
		gc = Script.Run(new[] { "wait 1" }, new StringWriter());
		Assert.Equal(coins, gc.playMan.GetNumCoins());
	}

	[Fact]
	public void CoinShopDialogsAreTappedAwayAndTheShopAnswersAgain()
	{
		Engine.Reset();
		System.Environment.SetEnvironmentVariable("GAME_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "t_host_playerprefs.json"));
		PlayerPrefs.DeleteAll();
		StringWriter output = new StringWriter();
		GameControl gc = Script.Run(new[] { "wait 9", "tap ShopButtonPressed", "wait 2", "tap CoinMenuButtonPressed", "wait 2",
			"tap FirstPurchaseBoard", "tap 46", "wait 2", "show", "tap MessageBox", "wait 1", "show", "tap ShopBackButtonPressed", "wait 2" }, output);
		string[] shows = output.ToString().Split("state: CoinMenu");
		Assert.Contains("  Message: ", shows[1]);
		Assert.DoesNotContain("  Message: ", shows[2]);
		Assert.Equal(EGameState.ShopMainMenu, gc.gameState);
	}
}
