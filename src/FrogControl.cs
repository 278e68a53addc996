/*
 * Each caught fly goes through IncrementScore. It scales pointsPerFly by the tongue's current
 * multiplier, adds the result to both the round score and the Points stat, refreshes the display
 * and passes the new round total to every achievement as progress. Awake finds the tongue, stats
 * and achievement objects by name, so those scene objects must exist before any score call.
 */
using UnityEngine;

// The frog ("FrogOne"): keeps the round's score, adds it to the Points stat, shows it and raises the score achievements.
[System.Serializable]
public class FrogControl : MonoBehaviour {
	
	public int pointsPerFly = 10;
	public GuiNewScore scoreDisplay;
	private int score;
	private TongueControl tongue;
	private StatsManager sm;
	private AchievementManager am;
	
	void Awake(){
		tongue = (TongueControl)GameObject.Find("Tongue").GetComponent(typeof(TongueControl));
		sm = (StatsManager)GameObject.Find("_StatsManager").GetComponent(typeof(StatsManager));
		am = (AchievementManager)GameObject.Find("_AchievementManager").GetComponent(typeof(AchievementManager));
	}
	
	public void startGame(){
		ResetScore();
	}
	
	public void IncrementScore(){
		// The cast truncates, so 10 points at a 1.5 multiplier gives 15, but at 1.25 it gives 12
		// rather than 12.5.
		int points = (int)(pointsPerFly * tongue.scoreMultiplier);
		score += points;
		sm.Add(EStat.Points, points);
		scoreDisplay.DoScore(score);
		foreach(AchievementManager.Achievement a in am.Achievements)
			am.SetProgressToAchievement(a.Name, score);
	}
	
	public int GetScore(){
		return score;
	}
	
	public void ResetScore(){
		score = 0;
		scoreDisplay.DoScore(score);
	}
	
	public void ShowScore(){
		scoreDisplay.gameObject.SetActiveRecursively(true);
		scoreDisplay.DoScore(score);
	}
	
	public void HideScore(){
		scoreDisplay.gameObject.SetActiveRecursively(false);
	}
}
