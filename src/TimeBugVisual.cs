using UnityEngine;
using System.Collections;

// The time bug's face: a clock while it is good, a bomb while it is bad, swapped behind a burst of particles.
[System.Serializable]
public class TimeBugVisual : MonoBehaviour {
	
	public Renderer clock;
	public Renderer bomb;
	public ParticleEmitter transitionParticles;
	public float swapDelay = 0.1f;
	
	public IEnumerator ShowClock(){
		return Swap(clock, bomb);
	}
	
	public IEnumerator ShowBomb(){
		return Swap(bomb, clock);
	}
	
	IEnumerator Swap(Renderer _show, Renderer _hide){
		transitionParticles.emit = true;
		yield return new WaitForSeconds(swapDelay);
		_hide.enabled = false;
		_show.enabled = true;
		transitionParticles.emit = false;
	}
	
	public void ClearParticles(){
		transitionParticles.emit = false;
		transitionParticles.ClearParticles();
	}
}
