using UnityEngine;

// The frog ("FrogOne"): keeps the round's score, adds it to the Points stat and shows it.
[System.Serializable]
public class FrogControl : MonoBehaviour {
	
	public int pointsPerFly = 10;
	public GuiNewScore scoreDisplay;
	private int score;
	private TongueControl tongue;
	private StatsManager sm;
	
	void Awake(){
		tongue = (TongueControl)GameObject.Find("Tongue").GetComponent(typeof(TongueControl));
		sm = (StatsManager)GameObject.Find("_StatsManager").GetComponent(typeof(StatsManager));
	}
	
	public void startGame(){
		ResetScore();
	}
	
	public void IncrementScore(){
		int points = (int)(pointsPerFly * tongue.scoreMultiplier);
		score += points;
		sm.Add(EStat.Points, points);
		scoreDisplay.DoScore(score);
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
