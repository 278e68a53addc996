using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FreeCoinsNotice : MonoBehaviour {
	
	public Vector3 visiblePos;
	public Vector3 hiddenPos;
	
	private exSprite mySprite;
	private bool cancelFadeIn;
	
	public virtual void Awake(){
		mySprite = (exSprite)GetComponent(typeof(exSprite));
	}
	
	public virtual void Start(){
		transform.localPosition = hiddenPos;
		renderer.enabled = false;
	}
	
	public virtual void Update(){
		// D and F show and hide the notice from the keyboard, in debug mode only.
		if(!DebugMode.DEBUG)
			return;
		if(Input.GetKeyDown(KeyCode.D))
			Show();
		
		if(Input.GetKeyDown(KeyCode.F))
			StartCoroutine(Hide());
	}
	
	public virtual void Show(){
		// Clears the flag a running Hide set, so a new fade-in can run and the fade-out stops.
		cancelFadeIn = false;
		transform.localPosition = visiblePos;
		renderer.enabled = true;
		mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 0);
		
		StartCoroutine(FadeIn());
	}
	
	private IEnumerator FadeIn(){
		while(mySprite.color.a < 1.0f && !cancelFadeIn){
			// Alpha rises by elapsed seconds, so a full fade takes about one second.
			mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, mySprite.color.a + Time.deltaTime);
			yield return null;
		}
	}
	
	public virtual IEnumerator Hide(){
		// Stops any fade-in, otherwise both coroutines would fight over alpha; a Show clears the
		// flag again, and that stops this fade-out, leaving the notice shown.
		cancelFadeIn = true;
		while(mySprite.color.a > 0 && cancelFadeIn){
			mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, mySprite.color.a - Time.deltaTime);
			yield return null;
		}
		if(!cancelFadeIn)
			yield break;
		// Clamps alpha to exactly zero, since the last step can go below it.
		mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 0);
		renderer.enabled = false;
		transform.localPosition = hiddenPos;
	}
}
