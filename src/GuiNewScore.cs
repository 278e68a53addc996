/*
 * Shows a combo score as up to five digit sprites from comboAtlas and animates it as a short pop.
 * DoScore or DoLeftAlignedScore picks which digit slots render, sets each one with the digit value
 * as its atlas index, and marks the display active. ItweenExpand then scales scaleHolder up and
 * moves the object up. When that finishes, iTween calls ItweenRetract by name, which waits
 * displayTime, shrinks and moves back down, then calls Finish to park the object at x = 60 and
 * clear isActive. Callers can poll IsActive to know when the display is free again.
 */
using UnityEngine;

[System.Serializable]
public class GuiNewScore : MonoBehaviour {

	public exAtlas comboAtlas;
	
	public exSprite Ones, Tens, Hundreds, Thousands,TenThousands;
	
	public Texture2D plusTexture;
	
	public bool doTest = false;
	
	/// <summary>
	/// time is the length of each tween, displayTime the pause before retracting, moveBy the
	/// vertical distance, and scaleTo the uniform scale reached on expand.
	/// </summary>
	public float 
		scaleTo = 1,
		time = 0.33f,
		displayTime = 1f,
		moveBy = 5;
	
	public iTween.EaseType easetype;

	public GameObject 
		scaleHolder;

	public bool isActive = false;
	

	
	/// <summary>
	/// Applied once per unused digit slot when alignLeft is set; with (-2,0,0), a two-digit score
	/// is shifted by (-6,0,0).
	/// </summary>
	public Vector3 posAdjust = new Vector3(-2,0,0);
	public bool alignLeft = true;
	public Vector3 basePosition;
	
	/// <summary>
	/// Stores the starting local position so DoScore's alignment offsets are always measured from
	/// it and never accumulate.
	/// </summary>
	public void Start(){
		basePosition = this.transform.localPosition;
	}
	
	/// <summary>
	/// Places the object at _pos with z forced to -3. The moves are relative (MoveBy), so the up
	/// and down moves cancel once both complete.
	/// </summary>
	public virtual	void ItweenExpand(Vector3 _pos){
		
		transform.position = _pos;
		Vector3 newPos = transform.position;
		newPos.z = -3f;
		transform.position = newPos;
		
		iTween.ScaleTo(scaleHolder,iTween.Hash("scale", new Vector3(scaleTo,scaleTo,scaleTo),
			"time", time,
			"easetype",easetype));
		
		// oncomplete names ItweenRetract, which iTween invokes on this object by name, so renaming
		// that method breaks the chain.
		iTween.MoveBy(gameObject,iTween.Hash("y",moveBy,
			"time", time,
			"easetype", easetype,
			"oncomplete","ItweenRetract"));
		
		
		
	}//ItweenExpand
	
	public virtual void ItweenRetract(){
		// Both tweens share the same delay and time, so shrinking and moving down finish together;
		// only the move calls Finish.
		iTween.ScaleTo(scaleHolder,iTween.Hash("scale", new Vector3(0,0,0), 
			"delay", displayTime,
			"time", time,
			"easetype",easetype));
		
		iTween.MoveBy(gameObject,iTween.Hash("y",-moveBy,
			"delay", displayTime,	
			"time", time,
			"easetype",easetype,
			"oncomplete","Finish"));		
	}//ItweenRetract
	
	/// <summary>
	/// Moves the object to x = 60 in world space and clears isActive, ending the pop.
	/// </summary>
	public virtual void Finish(){

		Vector3 newPos = transform.position;
		newPos.x = 60f;
		transform.position = newPos;
		isActive = false;
	}
	
	public virtual bool IsActive(){
		return isActive;
	}//IsActive
	
	/// <summary>
	/// Digit k is (score / 10^k) % 10, so 4071 shows Thousands 4, Hundreds 0, Tens 7 and Ones 1.
	/// Scores of 100000 or more show only their lowest five digits: 123456 appears as 23456.
	/// </summary>
	public virtual void DoScore(int _comboScore){
	
		isActive = true;
		
		// With alignLeft, the object shifts by posAdjust times the number of hidden slots, here
		// four.
		if(_comboScore < 10){
			if(alignLeft)transform.localPosition = basePosition + posAdjust*4;			
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = false;
			Hundreds.renderer.enabled = false;
			Thousands.renderer.enabled = false;
			TenThousands.renderer.enabled = false;
			Ones.SetSprite(comboAtlas, _comboScore,false);
		}else if(_comboScore >= 10 && _comboScore < 100){
			if(alignLeft)transform.localPosition = basePosition + posAdjust*3;
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = false;
			Thousands.renderer.enabled = false;
			TenThousands.renderer.enabled = false;
			Ones.SetSprite(comboAtlas, _comboScore%10,false);
			Tens.SetSprite(comboAtlas, (_comboScore/10)%10,false);
		}else if(_comboScore >= 100 && _comboScore < 1000){
			if(alignLeft)transform.localPosition = basePosition + posAdjust*2;
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = false;
			TenThousands.renderer.enabled = false;
			Ones.SetSprite(comboAtlas, _comboScore%10,false);
			Tens.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			Hundreds.SetSprite(comboAtlas, (_comboScore/100)%10,false);
		}else if(_comboScore >= 1000 && _comboScore < 10000){
			if(alignLeft)transform.localPosition = basePosition + posAdjust*1;
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = false;
			Ones.SetSprite(comboAtlas, _comboScore%10,false);
			Tens.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			Hundreds.SetSprite(comboAtlas, (_comboScore/100)%10,false);
			Thousands.SetSprite(comboAtlas, (_comboScore/1000)%10,false);
		
		}
		else if(_comboScore >= 10000 && _comboScore < 100000){
			if(alignLeft)transform.localPosition = basePosition;
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, _comboScore%10,false);
			Tens.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			Hundreds.SetSprite(comboAtlas, (_comboScore/100)%10,false);
			Thousands.SetSprite(comboAtlas, (_comboScore/1000)%10,false);
			TenThousands.SetSprite(comboAtlas, (_comboScore/10000)%10,false);
			
		}
		else{
			if(alignLeft)transform.localPosition = basePosition;
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, _comboScore%10,false);
			Tens.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			Hundreds.SetSprite(comboAtlas, (_comboScore/100)%10,false);
			Thousands.SetSprite(comboAtlas, (_comboScore/1000)%10,false);
			TenThousands.SetSprite(comboAtlas, (_comboScore/10000)%10,false);
		}			
	}//DoScore right alignment
	
	/// <summary>
	/// Fills slots from TenThousands downward without moving the object. For example, 42 shows 4 in
	/// TenThousands and 2 in Thousands, while Ones through Hundreds stay hidden. From five digits
	/// on, it matches DoScore.
	/// </summary>
	public virtual void DoLeftAlignedScore(int _comboScore){
	
		isActive = true;
		
		// A single digit goes to TenThousands and is used directly as the atlas index.
		if(_comboScore < 10){
			Ones.renderer.enabled = false;
			Tens.renderer.enabled = false;
			Hundreds.renderer.enabled = false;
			Thousands.renderer.enabled = false;
			TenThousands.renderer.enabled = true;
			TenThousands.SetSprite(comboAtlas, _comboScore,false);
		}else if(_comboScore >= 10 && _comboScore < 100){
			Ones.renderer.enabled = false;
			Tens.renderer.enabled = false;
			Hundreds.renderer.enabled = false;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = true;
			Thousands.SetSprite(comboAtlas, _comboScore%10,false);
			TenThousands.SetSprite(comboAtlas, (_comboScore/10)%10,false);
		}else if(_comboScore >= 100 && _comboScore < 1000){
			Ones.renderer.enabled = false;
			Tens.renderer.enabled = false;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = true;
			Hundreds.SetSprite(comboAtlas, _comboScore%10,false);
			Thousands.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			TenThousands.SetSprite(comboAtlas, (_comboScore/100)%10,false);
		}else if(_comboScore >= 1000 && _comboScore < 10000){
			Ones.renderer.enabled = false;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = true;
			Tens.SetSprite(comboAtlas, _comboScore%10,false);
			Hundreds.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			Thousands.SetSprite(comboAtlas, (_comboScore/100)%10,false);
			TenThousands.SetSprite(comboAtlas, (_comboScore/1000)%10,false);
		
		}
		else if(_comboScore >= 10000 && _comboScore < 100000){
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, _comboScore%10,false);
			Tens.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			Hundreds.SetSprite(comboAtlas, (_comboScore/100)%10,false);
			Thousands.SetSprite(comboAtlas, (_comboScore/1000)%10,false);
			TenThousands.SetSprite(comboAtlas, (_comboScore/10000)%10,false);
			
		}
		else{
			Ones.renderer.enabled = true;
			Tens.renderer.enabled = true;
			Hundreds.renderer.enabled = true;
			Thousands.renderer.enabled = true;
			TenThousands.renderer.enabled = true;
			Ones.SetSprite(comboAtlas, _comboScore%10,false);
			Tens.SetSprite(comboAtlas, (_comboScore/10)%10,false);
			Hundreds.SetSprite(comboAtlas, (_comboScore/100)%10,false);
			Thousands.SetSprite(comboAtlas, (_comboScore/1000)%10,false);
			TenThousands.SetSprite(comboAtlas, (_comboScore/10000)%10,false);
		}			
	}//DoScore left alignment
	
	
	public void Main () {}
	
}//class
