/*
 * Sends one event name to two analytics bindings through a single static call.
 */
using UnityEngine;

[System.Serializable]
public class FlurryControl : MonoBehaviour {
	
	
	public virtual void Start(){
	
	}
	
	public static void LogEvent(string _name, bool _timed = false){
		
		
		if(DebugMode.DEBUG) Debug.Log("FLURRY Logging Event: " + _name);
		// Only this binding receives the timed flag.
		FlurryBinding.logEvent(_name, _timed);
		Apsalar.SendEvent(_name);
	}
}
