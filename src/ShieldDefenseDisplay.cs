/*
 * Plays a shield flash: ShowShield grows the sprite to scaleTo with iTween, ignoring time scale,
 * while FadeShield lowers its alpha each frame. When the tween completes, Finish calls HideShield,
 * which ends the fade by clearing doFade, restores full alpha and shrinks the scale to zero; in
 * testMode it then restarts the show.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ShieldDefenseDisplay : MonoBehaviour
{
	public exSprite mySprite;
	public Vector3 scaleTo;
	public float scaleTime;
	public iTween.EaseType easeType;
	public bool doFade;
	public float fadeSpeed = 1;
	public bool testMode;
	public void Awake ()
	{
		mySprite = GetComponent(typeof(exSprite)) as exSprite;
	}
	public void Start ()
	{
		HideShield();
		if (testMode)
			ShowShield();
	}
	public void HideShield ()
	{
		doFade = false;
		// Hide Shield display...
		Color tempC = mySprite.color;
		// Alpha goes back to 1 so the next show starts opaque.
		tempC.a = 1;
		mySprite.color = tempC;
		
		transform.localScale = Vector3.zero;
	}
	public void ShowShield ()
	{
		doFade = true;
		iTween.ScaleTo(gameObject, iTween.Hash("scale",scaleTo, "time",scaleTime,
            "easetype",easeType, "ignoretimescale", true, "oncomplete","Finish"));
		// A fade still running is stopped, so only one lowers the alpha.
		StopAllCoroutines();
		StartCoroutine(FadeShield());
	}
	public System.Collections.IEnumerator FadeShield ()
	{
		while (doFade)
		{
			float currentOpacity = mySprite.color.a - Time.deltaTime*fadeSpeed;
			
			Color myColor = mySprite.color;
			myColor.a = currentOpacity;
			
			mySprite.color = myColor;
			
			yield return null;
		}
	}
	public void Finish ()
	{
		HideShield();
		if (testMode)
			ShowShield();
	}
}
