using UnityEngine;
using Xunit;

// Job 13: statistics added by StatsManager are saved through PlayerPrefs when the app pauses and loaded by the next start.
public class StatsTests
{
	[Fact]
	public void StatsAreSavedOnPauseAndLoadedByTheNextStart()
	{
		Play.Boot();
		StatsManager sm = Play.Get<StatsManager>("_StatsManager");
		sm.Add(EStat.Combos, 2);
		sm.Add(EStat.Combos, 1);
		Engine.SendToAll("OnApplicationPause", true);
		Assert.Equal(3, PlayerPrefs.GetFloat("stat_lifetimeCombos", 0));

		Play.Boot(false);
		sm = Play.Get<StatsManager>("_StatsManager");
		sm.ResetGameStats();
		sm.Add(EStat.Combos, 1);
		Assert.Equal(1, sm.GetGameStat(EStat.Combos));
		Assert.Equal(3, sm.GetBestGameStat(EStat.Combos));
		Assert.Equal(4, sm.GetLifeTimeStat(EStat.Combos));
	}
}
