/*
 * Scrolls the credits upward at scrollSpeed units per second while basicScroll is on, and jumps
 * back to the local origin once y passes wrapPosition.
 */
using UnityEngine;

[System.Serializable]
public class CreditsScroller : MonoBehaviour {
	
	public bool basicScroll;
	public float scrollSpeed = 1.0f;
	public float wrapPosition = 360.0f;
	
	public virtual void Start(){
		// Starts at y 50, though each wrap restarts at 0.
		transform.localPosition = new Vector3(transform.localPosition.x, 50f, transform.localPosition.z);	
	}
	
	public virtual void ResetPosition(){
		// Zeroes x and z too, not just y.
		transform.localPosition = Vector3.zero;	
	}
	
	public virtual void Update(){
		if(basicScroll){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + scrollSpeed * Time.deltaTime, transform.localPosition.z);
			
			if(transform.localPosition.y > wrapPosition)
				ResetPosition();
		}
	}
	
	public virtual void BasicScroll(bool _scroll){
		basicScroll = _scroll;	
	}
}
