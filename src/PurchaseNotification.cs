// The shop's purchase message: shown in the colour of the outcome for showTime seconds.
using System.Collections;
using UnityEngine;

public class PurchaseNotification : MonoBehaviour {
	public exSpriteFont messageText;
	public float showTime = 2.5f;

	public void ShowMessage(string _message, EMessageColour _colour) {
		Color colour = Color.white;
		// Any EMessageColour other than Bad or Good leaves the text white.
		if (_colour == EMessageColour.Bad)
			colour = new Color(1f, 0.25f, 0.25f, 1f);
		else if (_colour == EMessageColour.Good)
			colour = new Color(0.3f, 1f, 0.3f, 1f);
		messageText.text = _message;
		messageText.topColor = colour;
		messageText.botColor = colour;
		messageText.renderer.enabled = true;
		// Stopping the earlier hide timer gives each new message the full showTime. A second
		// message shown 2 s into the first stays up 2.5 s, not 0.5 s.
		StopAllCoroutines();
		StartCoroutine(HideAfter(showTime));
	}

	IEnumerator HideAfter(float _delay) {
		yield return new WaitForSeconds(_delay);
		messageText.renderer.enabled = false;
	}
}
