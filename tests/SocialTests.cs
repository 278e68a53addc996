using System;
using System.IO;
using UnityEngine;
using Xunit;

// The social and banner plug-ins' stand-ins receive what the game sends them (the main menu shows a banner) and answer as an unreachable service:
// the like check on resume finds no like, the tweet fails with its message, and no coins are granted. The free-coins
// notice shown again while it fades out stays shown.
public class SocialTests
{
	[Fact]
	public void LikeCheckAndScorePostsGetUnreachableAnswersAndGrantNothing()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out, errors = Console.Error;
		Console.SetOut(log);
		Console.SetError(log);
		try
		{
			Play.Boot();
			Play.Tap("OpenFacebookPage");
			Play.Run(1);
			Engine.SendToAll("OnApplicationPause", true);
			Engine.SendToAll("OnApplicationPause", false);
			Play.Tap("PostScoreToFacebook");
			Play.Tap("ShowGreeLeaderboards");
			Play.Tap("PostScoreToTwitter");
		}
		finally
		{
			Console.SetOut(console);
			Console.SetError(errors);
		}
		Assert.DoesNotContain("has no receiver", log.ToString());
		Assert.Contains("liked : False", log.ToString());
		Assert.Equal(Language.Get("TweetScoreFailed", "Social"), Play.Get<exSpriteFont>("Message").text);
		Assert.Equal(0, Play.Get<PlayerManager>("_I_PlayerManager").GetNumCoins());
		Assert.Equal(0, PlayerPrefs.GetInt("DoesUserLikeFacebookPage", 0));
	}

	[Fact]
	public void FreeCoinsNoticeShownAgainWhileFadingOutStaysShown()
	{
		GameControl gc = Play.Boot();
		FreeCoinsNotice notice = gc.freeCoinsNotice;
		notice.Show();
		Play.Run(1.5f);
		notice.StartCoroutine(notice.Hide());
		Play.Run(0.3f);
		notice.Show();
		Play.Run(1.5f);
		Assert.True(notice.renderer.enabled);
		Assert.True(notice.GetComponent<exSprite>().color.a >= 1f);
		Assert.Equal(notice.visiblePos, notice.transform.localPosition);
	}
}
