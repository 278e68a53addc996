/*
 * Shows one text message at a time: ShowMessage waits while isShowingMessage is set, then fades
 * the font's top and bottom colours in, holds for displayTime seconds and fades out. Each stage
 * starts the next, ending with the renderer hidden and the flag cleared. With fadeSpeed 1 and
 * displayTime 1 a message lasts about three seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShowTwitterMessage : MonoBehaviour
{
	public exSpriteFont myFont;
	public bool isShowingMessage;
	public float displayTime = 1;
	public float fadeSpeed = 1;
	public void Start ()
	{
		myFont = GetComponent("exSpriteFont") as exSpriteFont;
		renderer.enabled = false;
	}
	public IEnumerator ShowMessage (string _message)
	{
		if (isShowingMessage)
			while (isShowingMessage)
				yield return null;
		
		myFont.text = _message;
		isShowingMessage = true;
		Color tc1 = myFont.topColor;
		tc1.a = 0;
		myFont.topColor = tc1;
		
		Color tc2 = myFont.botColor;
		tc2.a = 0;
		myFont.botColor = tc2;
		renderer.enabled = true;
		StartCoroutine(FadeIn());
	}
	public IEnumerator FadeIn ()
	{
		// Only the top alpha is tested; both colours start at 0 and change by the same step.
		while (myFont.topColor.a < 1)
		{
			float topAlpha = myFont.topColor.a + fadeSpeed*Time.deltaTime;
			Color c1 = myFont.topColor;
			c1.a = topAlpha;
			myFont.topColor = c1;
			
			float botAlpha = myFont.botColor.a + fadeSpeed*Time.deltaTime;
			Color c2 = myFont.botColor;
			c2.a = botAlpha;
			myFont.botColor = c2;
			yield return null;
		}
		StartCoroutine(DisplayDelay());
	}
	public IEnumerator DisplayDelay ()
	{
		yield return new WaitForSeconds(displayTime);
		StartCoroutine(FadeOut());
	}
	public IEnumerator FadeOut ()
	{
		while (myFont.topColor.a > 0)
		{
			float topAlpha = myFont.topColor.a - fadeSpeed*Time.deltaTime;
			Color c1 = myFont.topColor;
			c1.a = topAlpha;
			myFont.topColor = c1;
			
			float botAlpha = myFont.botColor.a - fadeSpeed*Time.deltaTime;
			Color c2 = myFont.botColor;
			c2.a = botAlpha;
			myFont.botColor = c2;
			yield return null;
		}
		
		// The last step can leave alpha below 0, so both are set to exactly 0.
		Color fc1 = myFont.topColor;
		fc1.a = 0;
		myFont.topColor = fc1;
		
		Color fc2 = myFont.botColor;
		fc2.a = 0;
		myFont.botColor = fc2;
		renderer.enabled = false;
		isShowingMessage = false;
	}
}
