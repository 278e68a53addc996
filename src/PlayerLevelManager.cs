// The player's rank: stars earned from completed objectives (RewardStarsToPlayer), a new rank every starsPerRank stars, kept in PlayerPrefs.
using UnityEngine;

public class PlayerLevelManager : MonoBehaviour {
	public int starsPerRank = 5;
	public int stars;

	public void Start() {
		stars = PlayerPrefs.GetInt("player_stars", 0);
	}

	int GetRank() {
		return stars / starsPerRank;
	}

	public void RewardStarsToPlayer(int _stars) {
		int oldRank = GetRank();
		stars += _stars;
		PlayerPrefs.SetInt("player_stars", stars);
		if (DebugMode.DEBUG) Debug.Log("Stars: " + stars + " rank: " + GetRank());
		if (GetRank() > oldRank)
			((AudioManager)GameObject.Find("__AudioManager").GetComponent(typeof(AudioManager))).PlayFX(AudioFX.RankUp, 1.0f);
	}
}
