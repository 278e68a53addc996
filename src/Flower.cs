/*
 * Controls a flower's child particle emitter and its award effect. Start turns emission off. The
 * Emit coroutine turns it on after emitterDelay seconds. ShowParticleEffect spawns the effect
 * prefab, stops emission and plays the award sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Flower : MonoBehaviour {
	
	
	public GameObject showFlowerEffectPrefab;
	public float emitterDelay = 1.0f;
	private AudioManager am;
	
	public virtual void Awake(){
		am = (AudioManager)GameObject.Find("__AudioManager").GetComponent(typeof(AudioManager));
	}
	
	public virtual void Start(){
		((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).emit = false;
	}
	
	public virtual void ShowParticleEffect(){
		Vector3 pos = transform.position;
		// The effect spawns a quarter unit further along z than the flower.
		pos.z = pos.z + 0.25f;
		Instantiate(showFlowerEffectPrefab, pos, Quaternion.identity);
		StopEmit();
		am.PlayFX(global::AudioFX.FlowerAwarded, 1.0f);
	}
	
	public virtual IEnumerator Emit(){
		if(DebugMode.DEBUG) Debug.Log("FLOWER: Emit:" + transform.position);
		yield return new WaitForSeconds(emitterDelay);
		((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).emit = true;
	}
	
	public virtual void StopEmit(){
		if(DebugMode.DEBUG) Debug.Log("FLOWER: StopEmit");
		((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).emit = false;	
	}
}
