/*
 * Flashes a sprite at a point and fades it out. Explode shows, places and rotates it, then
 * restarts the DoFlash coroutine. DoFlash lowers alpha each frame and, at the end, hides the
 * sprite and parks it at (-50, -50, 0) with its rotation cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DiamondFlash : MonoBehaviour {
	
	public bool doFlash;
	public float fadeDuration = 0.5f;
	public float fadeTimer;
	public float alphaStart = 1.0f;
	public float alphaEnd;
	public float ZOffset = -1.0f;
	public exSprite sprite;
	public bool debug;
	
	
	public virtual void Start(){
		sprite = (exSprite)GetComponent(typeof(exSprite));
		renderer.enabled = false;
	}
	
	public virtual IEnumerator DoFlash(){
		while(doFlash){
			
			fadeTimer += Time.deltaTime;
			// With the defaults, 0.25 s into a 0.5 s fade gives lerp 0.5 and alpha 0.5; Mathf.Lerp
			// clamps lerp values past 1.
			float lerp = fadeTimer / fadeDuration;
			float alpha = Mathf.Lerp(alphaStart, alphaEnd, lerp);
			
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
			
			if(lerp >= 1.0f){
				doFlash = false;
				transform.position = new Vector3(-50.0f, -50.0f, 0);
				transform.rotation = Quaternion.identity;
				renderer.enabled = false;
			}
			
		yield return null;
		}
	}
	
	public virtual void Explode(Vector3 _pos, float _rot){
		// Rotate adds to the current rotation, which DoFlash resets to identity only when a fade
		// finishes.
		transform.Rotate(new Vector3(0, 0, _rot));
		renderer.enabled = true;
		transform.position = _pos;
		// The default ZOffset of -1 places the flash one unit lower in z than the given point.
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + ZOffset);
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alphaStart);
		doFlash = true;
		// Resetting the timer lets a new explosion restart the fade; an earlier fade still
		// running is stopped, so only one ticks fadeTimer.
		fadeTimer = 0;
		StopAllCoroutines();
		StartCoroutine(DoFlash());
	}
}
