// The app achievements (score milestones): progress by name, kept in PlayerPrefs, and whether the achievements list is shown.
using UnityEngine;

/// <summary>
/// Progress lives in memory. Start loads it from PlayerPrefs, and changes reach PlayerPrefs only
/// through SaveProgress.
/// </summary>
public class AchievementManager : MonoBehaviour {

	[System.Serializable]
	public class Achievement {
		public string Name;
		public float TargetProgress;
		public float currentProgress;
		public bool Earned;

		public Achievement(string _name, float _target) {
			Name = _name;
			TargetProgress = _target;
		}
	}

	public Achievement[] Achievements = {
		new Achievement("Score250", 250), new Achievement("Score500", 500), new Achievement("Score1000", 1000),
		new Achievement("Score2000", 2000), new Achievement("Score3000", 3000)
	};
	public bool showAchievements;

	public void Start() {
		LoadProgress();
	}

	/// <summary>
	/// The first entry with the given name is used. Progress is replaced, not added to, and once an
	/// entry is earned it is frozen. For example, Score500 set to 620 becomes earned, and a later
	/// call with 100 leaves it earned at 620.
	/// </summary>
	public void SetProgressToAchievement(string _name, float _progress) {
		foreach (Achievement a in Achievements) {
			if (a.Name != _name)
				continue;
			if (a.Earned)
				return;
			a.currentProgress = _progress;
			if (a.currentProgress >= a.TargetProgress) {
				a.Earned = true;
				if (DebugMode.DEBUG) Debug.Log("Achievement earned: " + a.Name);
			}
			return;
		}
		if (DebugMode.DEBUG) Debug.LogWarning("AchievementManager: no achievement called " + _name);
	}

	public void SaveProgress() {
		foreach (Achievement a in Achievements) {
			// Earned is stored as 1 or 0. LoadProgress reads missing keys as 0 progress and not
			// earned.
			PlayerPrefs.SetFloat("achievement_" + a.Name, a.currentProgress);
			PlayerPrefs.SetInt("achievement_Earned_" + a.Name, a.Earned ? 1 : 0);
		}
	}

	public void LoadProgress() {
		foreach (Achievement a in Achievements) {
			a.currentProgress = PlayerPrefs.GetFloat("achievement_" + a.Name, 0f);
			a.Earned = PlayerPrefs.GetInt("achievement_Earned_" + a.Name, 0) == 1;
		}
	}

	public void ShowAchievements() {
		showAchievements = true;
		foreach (Achievement a in Achievements)
			Debug.Log("Achievement " + a.Name + ": " + a.currentProgress + "/" + a.TargetProgress + (a.Earned ? " (earned)" : ""));
	}

	public void HideAchievements() {
		showAchievements = false;
	}
}
