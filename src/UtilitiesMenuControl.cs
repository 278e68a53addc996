// The utilities shop menu ("_16_UtilitiesMenuBase"): lights the upgrade bars once the list is built and refreshes the coin status bar.
using UnityEngine;

public class UtilitiesMenuControl : MonoBehaviour {

	public void SetupUpgradeBars() {
		foreach (GameObject bar in GameObject.FindGameObjectsWithTag("UpgradeBar"))
			((UpgradeBar)bar.GetComponent(typeof(UpgradeBar))).UpdateSegments();
	}

	public void UpdateStatBar() {
		((GameControl)GameObject.Find("GameControl").GetComponent(typeof(GameControl))).us.UpdateMoney();
	}
}
