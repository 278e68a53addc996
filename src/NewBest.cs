// The "new best" text: slides onto the game-over screen and stays active for showTime seconds (GameControl moves it back off to x = 60).
using System.Collections;
using UnityEngine;

public class NewBest : MonoBehaviour {
	public float showX = 0f;
	public float moveTime = 0.5f;
	public float showTime = 2f;
	bool active;

	public void DoNewBest() {
		StartCoroutine(Show());
	}

	IEnumerator Show() {
		active = true;
		iTween.MoveTo(gameObject, iTween.Hash("x", showX, "time", moveTime, "easetype", iTween.EaseType.easeOutSine));
		yield return new WaitForSeconds(showTime);
		active = false;
	}

	public bool IsActive() {
		return active;
	}
}
