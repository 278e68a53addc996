using UnityEngine;
using System.Collections;

// The frog's animations ("FROG_animation"), played on its Animation and timed on the engine's clock.
// A round starts once the hat tip started by Welcome has played (TipHatFinished).
[System.Serializable]
public class FrogAnimation : MonoBehaviour {
	
	public float tipHatLength = 1.5f;
	public EAnimType animType = EAnimType.Normal;
	public string currentAnim;
	private bool tipHatFinished = true;
	private int tipHatCount;
	private Animation anim;
	
	void Awake(){
		anim = (Animation)GetComponent(typeof(Animation));
	}
	
	public IEnumerator Welcome(float _delay){
		tipHatFinished = false;
		return TipHat(++tipHatCount, _delay);
	}
	
	public IEnumerator PlayWelcome(){
		return Welcome(0);
	}
	
	// Only the latest hat tip marks the end, so an older one finishing early cannot start the round.
	IEnumerator TipHat(int _id, float _delay){
		yield return new WaitForSeconds(_delay);
		if(_id != tipHatCount)
			yield break;
		Play("welcome");
		yield return new WaitForSeconds(tipHatLength);
		if(_id == tipHatCount){
			tipHatFinished = true;
			Play("idle");
		}
	}
	
	public bool TipHatFinished(){
		return tipHatFinished;
	}
	
	public void Ready(){
		Play("ready");
	}
	
	public void Up(){
		Play("up");
	}
	
	public void Back(){
		Play("back");
	}
	
	public void SetAnimType(EAnimType _type){
		animType = _type;
	}
	
	public void StopAllAnimations(){
		Play("idle");
	}
	
	// A clip already playing is not restarted (Up is called every frame of a drag).
	void Play(string _name){
		string clip = animType == EAnimType.Special ? _name + "_special" : _name;
		if(clip == currentAnim)
			return;
		currentAnim = clip;
		anim.Play(clip);
	}
}
