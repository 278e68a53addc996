/*
 * Slides a coin notice from startPos to displayPos, holds it for displayTime, then slides it on to
 * endPos. Each leg moves at moveSpeed in real time. Each leg's oncomplete names the next step, so
 * the chain runs Init, then DoDisplay, then DoDestroy. isActive stays true from Init until
 * DoDestroy; with test set, DoDestroy restarts the cycle instead, so it loops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ComboBlitz : MonoBehaviour {
	
	//Attributes
		public Vector3 startPos;
		public Vector3 displayPos;
		public float displayTime;
		public Vector3 endPos;
		public float moveSpeed;
		public iTween.EaseType easeType;
		public exSprite numCoinsFont;
		public exSprite coinSprite;
		public exSprite textSprite;
		public exAtlas blitzAtlas;
		public bool isActive;
		public bool test = false;
	
	
	public virtual void Start(){
		if(test)
			DoTestInit();
	}
	
	public virtual void DoTestInit(){
		// Random.Range with ints excludes 10, giving 0 to 9.
		Init(Random.Range(0,10));	
	}
	
	public virtual void Init(int _numCoins){
		isActive = true;
		// Only the last digit is drawn, so 23 coins shows index 3.
		numCoinsFont.SetSprite(blitzAtlas, _numCoins % 10, false);
		transform.position = startPos;
		
		iTween.MoveTo(this.gameObject, iTween.Hash("position", displayPos, "speed", moveSpeed, "easetype", easeType, "ignoretimescale", true, "oncomplete", "DoDisplay"));
	}
	
	public virtual IEnumerator DoDisplay(){
		// Waits in real time, as the moves do, so the notice leaves while the game is paused too.
		float endTime = Time.realtimeSinceStartup + displayTime;
		while(Time.realtimeSinceStartup < endTime)
			yield return null;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", endPos, "speed", moveSpeed, "easetype", easeType, "ignoretimescale", true, "oncomplete", "DoDestroy"));
	}
	
	public virtual void DoDestroy(){
		if(test)
			DoTestInit();
		else
			isActive = false;
	}
	
}
