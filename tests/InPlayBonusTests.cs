using System;
using System.IO;
using UnityEngine;
using Xunit;

// In play: the multiplier bonus's bonus bug (arcade and survival), the exploder button and the score achievements, in an arcade round.
public class InPlayBonusTests
{
	// The player holds the item (as a purchase adds it), then starts a round (arcade unless asked).
	static PlayerManager Items(EItem item, int count, out GameControl gc, string mode = "PlayNormalMode")
	{
		gc = Play.Boot();
		PlayerManager pm = Play.Get<PlayerManager>("_I_PlayerManager");
		pm.MultiAddItem(item, EItemCategory.Item, count);
		Play.Get<BattleList>("_BattleList").maxLives = 99; // survival: the idle player loses a life per escaped fly
		ArcadeRoundTests.StartArcade(gc, mode);
		return pm;
	}

	[Theory]
	[InlineData("PlayNormalMode")]
	[InlineData("PlaySurvivalMode")]
	public void BonusBugIsReleasedOnceAndCatchingItDoublesTheNextCatches(string mode)
	{
		GameControl gc;
		PlayerManager pm = Items(EItem.IncreaseMultiplier, 1, out gc, mode);
		Assert.Equal(0, pm.ItemCount(EItem.IncreaseMultiplier));
		FlyControl bug = ArcadeRoundTests.InReach(f => f.flyType == EFlyType.MultiplierFly, 40);
		Vector3 was = bug.transform.position;
		Play.Run(0.5f);
		Assert.NotEqual(was, bug.transform.position);
		Assert.Single(GameObject.FindGameObjectsWithTag("BonusBug"));

		Play.Drag(bug.transform.position);
		Play.Run(1);
		Assert.Equal(2f, gc.tongueControl.scoreMultiplier);
		StatsManager sm = Play.Get<StatsManager>("_StatsManager");
		int score = gc.frogControl.GetScore();
		float eaten = sm.GetGameStat(EStat.TotalBugsEaten);
		// A bad time bug on the first drag's path freezes the frog for a while.
		Play.Drag(ArcadeRoundTests.InReach(f => f.flyType != EFlyType.BadFly && !gc.bIsFrozen, 5).transform.position);
		Play.Run(1);
		Assert.True(sm.GetGameStat(EStat.TotalBugsEaten) > eaten);
		Assert.Equal(20 * (sm.GetGameStat(EStat.TotalBugsEaten) - eaten), gc.frogControl.GetScore() - score);
		Assert.Equal(1, sm.GetGameStat(EStat.MultiplierBug));
		Assert.DoesNotContain(ArcadeRoundTests.Flies(), f => f.flyType == EFlyType.MultiplierFly && !f.IsCapturedByTongue);
	}

	[Fact]
	public void ExploderButtonBlowsUpTheFliesOnScreenAndSpendsOneExploder()
	{
		GameControl gc;
		PlayerManager pm = Items(EItem.Exploder, 2, out gc);
		ExplodeButton eb = Play.Get<ExplodeButton>("ExploderPanel");
		StatsManager sm = Play.Get<StatsManager>("_StatsManager");
		Play.Until(() => eb.isDisplayed && ArcadeRoundTests.OnScreen().Length >= 2, 10);
		Assert.True(eb.panel.broughtIn);

		Play.Tap("Explode");
		float eaten = sm.GetGameStat(EStat.TotalBugsEaten);
		Assert.True(eaten >= 2);
		Assert.Equal(10 * eaten, gc.frogControl.GetScore());
		Assert.Empty(ArcadeRoundTests.OnScreen());
		Assert.Equal(1, pm.ItemCount(EItem.Exploder));
		Assert.Equal("1", eb.exploderDisplayCount.GetComponent<exSpriteFont>().text);

		// The last one, in the happy ending after time is up.
		Play.Until(() => Play.Get<BattleList>("_BattleList").happyEndingInit && ArcadeRoundTests.OnScreen().Length > 0, 90);
		int score = gc.frogControl.GetScore();
		Play.Tap("Explode");
		Assert.True(gc.frogControl.GetScore() > score);
		Play.Run(0.1f);
		Assert.Equal(0, pm.ItemCount(EItem.Exploder));
		Assert.False(eb.panel.broughtIn);
	}

	[Fact]
	public void RoundScoringPast250EarnsScore250AndShowAchievementsListsIt()
	{
		GameControl gc = ArcadeRoundTests.StartArcade();
		for (int i = 0; i < 26; i++)
			gc.frogControl.IncrementScore();
		Play.Until(() => gc.gameState == EGameState.GameOver || gc.gameState == EGameState.ShowWinnings, 120, 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_Earned_Score250", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_Earned_Score500", 0));

		TextWriter console = Console.Out;
		StringWriter shown = new StringWriter();
		Console.SetOut(shown);
		Play.Tap("ShowAchievements");
		Console.SetOut(console);
		Assert.Contains("Achievement Score250: 250/250 (earned)", shown.ToString());
	}
}
