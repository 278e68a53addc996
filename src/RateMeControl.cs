// Counts finished games and, when gamesBeforePrompt have been played, brings in the rate-the-game panel once.
using UnityEngine;

public class RateMeControl : MonoBehaviour {
	public UIPanel ratePanel;
	public int gamesBeforePrompt = 5;

	public void RateGameCheck() {
		int games = PlayerPrefs.GetInt("RateMe_GamesPlayed", 0) + 1;
		PlayerPrefs.SetInt("RateMe_GamesPlayed", games);
		if (games == gamesBeforePrompt)
			ratePanel.BringIn();
	}

	public void DebugRateGameCheck() {
		Debug.Log("RateMe: " + PlayerPrefs.GetInt("RateMe_GamesPlayed", 0) + " games played, prompt after " + gamesBeforePrompt);
	}
}
