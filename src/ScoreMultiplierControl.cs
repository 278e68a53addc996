/*
 * Moves and scales the score multiplier object with iTween, one animation at a time. isActive
 * works as a lock: most coroutines wait while it is true, set it, start a tween, wait about the
 * tween's length and clear it. ScrollUp only clears it. ScrollDownThenOut hands off to ScaleOut
 * when it finishes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScoreMultiplierControl : MonoBehaviour
{
	public bool isActive;
	public IEnumerator ScrollUp()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",20f,"time",0.5f));
		yield return new WaitForSeconds(0.5f);
		isActive = false;
	}
	public IEnumerator ScrollDownThenOut()
	{
		while (isActive == true)
			yield return null;
		
		isActive = true;
		iTween.MoveTo(gameObject, iTween.Hash("y", 15.88042f, "time", 0.5f));
		yield return new WaitForSeconds (0.52f);
		isActive = false;
		// The lock is released first, so the ScaleOut started here can take it at once instead of
		// waiting on itself.
		StartCoroutine(ScaleOut());
	}
	public IEnumerator ScaleOut()
	{
		while (isActive == true)
			yield return null;
		
		isActive = true;
		iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"time",0.5f));
		yield return new WaitForSeconds(0.5f);
		isActive = false;
	}
	public IEnumerator ScaleInThenUp()
	{
		while (isActive == true)
			yield return null;
		
		isActive = true;
		Vector3 tempPos = transform.position;
		tempPos.x = -20.03331f;
		transform.position = tempPos;
		tempPos = transform.position;
		tempPos.y = 15.88042f;
		transform.position = tempPos;
		Vector3 tempScale = transform.localScale;
		tempScale.x = 0;
		transform.localScale = tempScale;
		// isActive is not cleared in this coroutine; the tween's oncomplete names ScrollUp, the
		// method that sets it false.
		iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"time",0.5f,"oncomplete","ScrollUp"));
	}
	public IEnumerator ScaleIn()
	{
		while (isActive == true)
			yield return null;
		
		isActive = true;
		iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"time",0.5f, "delay", 0.5f));
		// The lock holds until the delayed tween ends, 0.5 s delay plus 0.5 s.
		yield return new WaitForSeconds(1.0f);
		isActive = false;
	}
	public IEnumerator ScaleXToZero()
	{
		while (isActive == true)
			yield return null;
		
		isActive = true;
		iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"time",0.5f));
		yield return new WaitForSeconds(0.5f);
		isActive = false;
	}
}
