/*
 * Keeps the object's iTween animations paused until it becomes visible, then runs them only while
 * a camera renders it.
 */
using UnityEngine;

[System.Serializable]
public class Finger : MonoBehaviour {
	
	public bool paused = false;
	public Vector3 startLocation;
	
	
	public virtual void Start(){
		iTween.Pause(this.gameObject);
		transform.position = startLocation;
	}
	
	public virtual void OnBecameInvisible(){
		iTween.Pause(this.gameObject);
	}
	
	public virtual void OnBecameVisible(){
		iTween.Resume(this.gameObject);
	}
}
