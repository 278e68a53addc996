/*
 * Drives whole arcade rounds through the Play helpers. StartArcade boots a GameControl, or reuses
 * one it is given, then taps the start and mode buttons and waits for the PlayGame state. Flies,
 * OnScreen and InReach pick live flies out of the scene. The two facts then drag the tongue onto a
 * fly or away from every fly, and check the score, the missed drags, and the stats and objectives
 * saved at the end of the round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 2, 3, 8, 9, 11, 13, 19: an arcade round in the host's scene, from the mode buttons to the results screen.
public class ArcadeRoundTests
{
	/// <summary>
	/// Passing a GameControl skips the boot. One second runs between the two taps, and the wait for
	/// PlayGame gives up after 20.
	/// </summary>
	internal static GameControl StartArcade(GameControl gc = null, string mode = "PlayNormalMode")
	{
		gc = gc ?? Play.Boot();
		Play.Tap("PlayInitButtonPressed");
		Play.Run(1);
		Play.Tap(mode);
		Play.Until(() => gc.gameState == EGameState.PlayGame, 20);
		return gc;
	}

	internal static FlyControl[] Flies()
	{
		// Only flies whose GameObject is active are counted, so inactive ones are left out.
		return Object.FindObjectsOfType(typeof(FlyControl)).Cast<FlyControl>().Where(f => f.gameObject.active).ToArray();
	}

	internal static FlyControl[] OnScreen()
	{
		return Flies().Where(f => f.IsOnScreen() && !f.IsCapturedByTongue && !f.doFadeOut).ToArray();
	}

	// Waits for an uncaught fly of the kind asked, on screen, that the tongue can reach, above it.
	internal static FlyControl InReach(System.Func<FlyControl, bool> kind, float maxSeconds)
	{
		Vector3 tongue = GameObject.Find("Tongue").transform.position;
		FlyControl fly = null;
		// The tongue's position is read once, before the wait, and flies are checked at every 1/60
		// s step. For example, with the tongue at (0,0,0), a fly at (10,20,0) qualifies: 20 > 8,
		// and its distance of about 22.4 is under 45.
		Play.Until(() => (fly = OnScreen().FirstOrDefault(f => kind(f) && f.transform.position.y > tongue.y + 8 && Vector3.Distance(f.transform.position, tongue) < 45)) != null, maxSeconds, 1f / 60f);
		return fly;
	}

	[Fact]
	public void TongueOverAFlyCatchesItAndTheRoundEndsSavedWithItsObjective()
	{
		GameControl gc = StartArcade();
		StatsManager sm = Play.Get<StatsManager>("_StatsManager");
		ObjectivesManager om = Play.Get<ObjectivesManager>("_ObjectivesManager");
		FlyControl fly = InReach(f => f.flyType != EFlyType.BadFly, 10);
		Vector3 was = fly.transform.position;
		// A single engine step must move the fly, which shows it is live before the drag.
		Engine.Step();
		Assert.NotEqual(was, fly.transform.position);

		Play.Drag(fly.transform.position);
		Play.Run(1);
		Assert.True(fly.IsCapturedByTongue);
		int score = gc.frogControl.GetScore();
		Assert.True(score > 0);
		float eaten = sm.GetGameStat(EStat.TotalBugsEaten);
		Assert.True(eaten > 0);

		Play.Until(() => gc.gameState == EGameState.GameOver || gc.gameState == EGameState.ShowWinnings, 120, 0.1f);
		Play.Run(5);
		// The round's only drag caught a fly, and this objective is expected to be earned.
		Assert.True(om.Objectives[(int)EObj.NoMissedDrags].Earned);
		gc.CloseObjectivesMenu();
		Play.Until(() => gc.gameState == EGameState.ShowWinnings, 10);
		Play.Run(3);
		Assert.Equal(score, PlayerPrefs.GetFloat("stat_gamePointsArcade", 0));
		Assert.Equal(eaten, PlayerPrefs.GetFloat("stat_lifetimeTotalBugsEaten", 0));
		Assert.Equal(1, sm.GetLifeTimeStat(EStat.ArcadeModeGamesPlayed));
		Assert.Equal(1, PlayerPrefs.GetFloat("objective_Earned_NoMissedDrags", 0));
		Assert.Equal((int)sm.GetGameStat(EStat.CoinsEarned), Play.Get<PlayerManager>("_I_PlayerManager").GetNumCoins());
		Assert.DoesNotContain((int)EObj.NoMissedDrags, om.activeObjectives);
	}

	[Fact]
	public void TongueThatMissesCatchesNothing()
	{
		GameControl gc = StartArcade();
		Vector3 aim = GameObject.Find("Tongue").transform.position + new Vector3(0, 20, 0);
		// The drag goes only once every fly is more than 15 units from the aim point, so the
		// tongue meets nothing.
		Play.Until(() => Flies().Length > 0 && Flies().All(f => Vector3.Distance(f.transform.position, aim) > 15), 10, 1f / 60f);
		Play.Drag(aim);
		Play.Run(1);
		Assert.Equal(0, gc.frogControl.GetScore());
		Assert.Equal(1, gc.tongueControl.missedDragCount);
		Assert.Equal(0, Play.Get<StatsManager>("_StatsManager").GetGameStat(EStat.TotalBugsEaten));
	}
}
