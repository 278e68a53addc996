using UnityEngine;
using Xunit;

// Job 8: the best score kept by ProfileManager; only a higher score counts as a new best.
public class HighScoreTests
{
	[Fact]
	public void SubmittedHighScoreIsKeptAndALowerOneIsNoNewBest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		var gc = (GameControl)new GameObject("GameControl").AddComponent(typeof(GameControl));
		var pm = (ProfileManager)new GameObject("ProfileManager").AddComponent(typeof(ProfileManager));

		pm.SubmitHighScore(500);
		Assert.True(gc.newBest);
		Assert.Equal(500, pm.GetHighScore());

		gc.newBest = false;
		pm.SubmitHighScore(300);
		Assert.False(gc.newBest);
		Assert.Equal(500, pm.GetHighScore());
	}
}
