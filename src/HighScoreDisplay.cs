// The best score of the mode just played, shown on the game-over screen; a game that reaches it sets off the "new best" text.
using UnityEngine;

public class HighScoreDisplay : MonoBehaviour {

	public void UpdateHighScore() {
		StatsManager sm = (StatsManager)GameObject.Find("_StatsManager").GetComponent(typeof(StatsManager));
		int score = (int)sm.GetGameStat(EStat.Points);
		int best = (int)sm.GetBestGameStat(EStat.Points);
		((exSpriteFont)GetComponent(typeof(exSpriteFont))).text = string.Empty + best;
		// The best is raised during play, so a game that set it ends equal to it.
		if (score > 0 && score >= best)
			GameObject.Find("GameControl").SendMessage("SetNewHighScore");
	}
}
