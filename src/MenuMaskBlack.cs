// The black see-through mask laid behind dialogs and menus; shown at a given depth, hidden at once or after a delay.
using System.Collections;
using UnityEngine;

public class MenuMaskBlack : MonoBehaviour {
	public float defaultZ = -1f;

	public void ShowMask() {
		ShowMask(defaultZ);
	}

	public void ShowMask(float _z) {
		// A show cancels a delayed hide still waiting.
		StopAllCoroutines();
		Vector3 pos = transform.position;
		pos.z = _z;
		transform.position = pos;
		renderer.enabled = true;
	}

	public void HideMask() {
		StopAllCoroutines();
		renderer.enabled = false;
	}

	public void HideMask(float _delay) {
		StopAllCoroutines();
		StartCoroutine(HideAfter(_delay));
	}

	IEnumerator HideAfter(float _delay) {
		yield return new WaitForSeconds(_delay);
		renderer.enabled = false;
	}
}
