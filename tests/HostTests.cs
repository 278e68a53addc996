using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The host: its sample input plays an arcade round to the results screen with coins awarded; a second run keeps them.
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
}
