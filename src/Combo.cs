/*
 * Shows a number with up to four digit sprites from one atlas, in two modes chosen by isClock. As
 * a combo counter, DoCombo fills the digits and calls ItweenExpand. That tween's oncomplete calls
 * ItweenRetract, whose own oncomplete calls Finish, which clears isActive; callers poll IsActive
 * to learn the counter is free again. As a clock, Start hides the digits and the spacer, ShowClock
 * and HideClock toggle them, and UpdateTimer redraws minutes and seconds only while clockHidden is
 * false.
 */
using UnityEngine;

[System.Serializable]
public class Combo : MonoBehaviour {
	
	//Attributes
		public exAtlas comboAtlas; 
	    public exSprite Ones;
		public exSprite Tens; 
		public exSprite Hundreds;
		public exSprite Thousands;
		public Texture2D plusTexture;
		public bool doTest;
		public float scaleTo = 1.0f;
		public float time = 0.33f;
		public iTween.EaseType easetype;
		public float displayTime = 1.0f;
		public float moveBy = 5.0f;
		public GameObject scaleHolder;
		public bool isActive;
		public bool isClock;
		public exSprite spacer; //used for clock doublepoints
		public bool clockHidden = true;
	
	public virtual void Start(){
		
		// Combo mode starts collapsed at zero scale with digits at 0.75 alpha. scaleTo is forced
		// to 0.75 here, replacing any inspector value.
		if(!isClock){
			scaleHolder.transform.localScale = Vector3.zero;
			Ones.color = new Color(Ones.color.r, Ones.color.g, Ones.color.b, 0.75f);
			Tens.color = new Color(Tens.color.r, Tens.color.g, Tens.color.b, 0.75f);
			Hundreds.color = new Color(Hundreds.color.r, Hundreds.color.g, Hundreds.color.b, 0.75f);
			Thousands.color = new Color(Thousands.color.r, Thousands.color.g, Thousands.color.b, 0.75f);
			scaleTo = 0.75f;	
		}else{
			HideClock();	
		}
	}
	
	public virtual void ShowClock(){
		Ones.renderer.enabled = true;
		Tens.renderer.enabled = true;
		Hundreds.renderer.enabled = true;
		Thousands.renderer.enabled = true;	
		spacer.renderer.enabled = true;
		clockHidden = false;
	}
	
	public virtual void HideClock(){
		Ones.renderer.enabled = false;
		Tens.renderer.enabled = false;
		Hundreds.renderer.enabled = false;
		Thousands.renderer.enabled = false;	
		spacer.renderer.enabled = false;
		clockHidden = true;
	}
	
	public virtual void ItweenExpand(Vector3 _pos){
		transform.position = _pos;
		transform.position = new Vector3(transform.position.x, transform.position.y, -2.0f);
		
		// Both tweens share time and ease, so the growth and the upward move finish together; only
		// the move carries the callback.
		iTween.ScaleTo(scaleHolder, iTween.Hash("scale", new Vector3(scaleTo, scaleTo, scaleTo), "time", time, "easetype", easetype));
		iTween.MoveBy(this.gameObject, iTween.Hash("y", moveBy, "time", time, "easetype", easetype, "oncomplete", "ItweenRetract"));
	}
	
	public virtual void ItweenRetract(){
	
		// displayTime is the delay for both tweens, so the number stays expanded that long before
		// it shrinks to zero and moves back down by the same moveBy.
		iTween.ScaleTo(scaleHolder, iTween.Hash("scale", new Vector3(0,0,0), "delay", displayTime, "time", time, "easetype", easetype));
		iTween.MoveBy(this.gameObject, iTween.Hash("y", -moveBy, "delay", displayTime, "time", time, "easetype", easetype, "oncomplete", "Finish"));
	}
	
	public virtual void Finish(){
		// An x of 60 moves the finished counter aside, while y and z stay as the tweens left them.
		transform.position = new Vector3(60, transform.position.y, transform.position.z);
		isActive = false;
	}

	public virtual bool IsActive(){
		return isActive;	
	}
	
	public virtual void UpdateTimer(int _time){
		if(clockHidden)
			return;
		scaleHolder.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		Ones.color = new Color(Ones.color.r, Ones.color.g, Ones.color.b, 1f);
		Tens.color = new Color(Tens.color.r, Tens.color.g, Tens.color.b, 1f);
		Hundreds.color = new Color(Hundreds.color.r, Hundreds.color.g, Hundreds.color.b, 1f);
		Thousands.color = new Color(Thousands.color.r, Thousands.color.g, Thousands.color.b, 1f);
		
		// Under ten seconds only Ones and Tens are set, so 7 draws 0 and 7; Hundreds and Thousands
		// keep their renderer state.
		if(_time < 10){
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, _time, false);
			Tens.SetSprite(comboAtlas, 0, false);
		}else if(_time >= 10 && _time < 60){
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, _time % 10, false);
			Tens.SetSprite(comboAtlas, (_time / 10) % 10, false);
			Hundreds.SetSprite(comboAtlas, 0, false);
		}else{
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, _time % 10, false);
			Tens.SetSprite(comboAtlas, (_time / 10) % 6, false);
			Hundreds.SetSprite(comboAtlas, (_time / 60) % 10, false);
			Thousands.SetSprite(comboAtlas, (_time / 600) % 10, false);
		}
	}
	
	public virtual void DoCombo(int _comboScore, Vector3 _position){
		isActive = true;
		// Each digit uses atlas index digit plus one, unlike UpdateTimer, and index 0 fills the
		// slot left of the top digit. 37 gives Ones 8, Tens 4 and Hundreds 0, with Thousands
		// hidden.
		if(_comboScore < 10){
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = false;
			Thousands.renderer.enabled = false;
			Ones.SetSprite(comboAtlas, _comboScore + 1, false);
			Tens.SetSprite(comboAtlas, 0, false);
			
		}else if(_comboScore >= 10 && _comboScore < 100){
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = false;
			Ones.SetSprite(comboAtlas, (_comboScore % 10) + 1, false);
			Tens.SetSprite(comboAtlas, ((_comboScore / 10) % 10) + 1, false);
			Hundreds.SetSprite(comboAtlas, 0, false);			
		}else{
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, (_comboScore % 10) + 1, false);
			Tens.SetSprite(comboAtlas, ((_comboScore / 10) % 10) + 1, false);
			Hundreds.SetSprite(comboAtlas, ((_comboScore / 100) % 10) + 1, false);
			Thousands.SetSprite(comboAtlas, 0, false);
		}
		
		ItweenExpand(_position);
	}
	
}
