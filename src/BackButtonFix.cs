// On a back-button panel: once its BringIn/Dismiss has had time to finish, makes its buttons tappable only while it should be visible.
using System.Collections;
using UnityEngine;

public class BackButtonFix : MonoBehaviour {
	public bool shouldBeVisible;

	public IEnumerator SetShouldBeHidden(float _delay) {
		shouldBeVisible = false;
		yield return new WaitForSeconds(_delay);
		Apply();
	}

	public IEnumerator SetShouldBeVisible(float _delay) {
		shouldBeVisible = true;
		yield return new WaitForSeconds(_delay);
		Apply();
	}

	// The last request wins, so a hide and a show started close together end in the later state.
	void Apply() {
		foreach (UIButton button in GetComponentsInChildren<UIButton>())
			button.controlIsEnabled = shouldBeVisible;
	}
}
