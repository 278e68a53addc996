/*
 * Shows a speed level as a row of lamps. Update moves currentSpeed toward targetSpeed by one level
 * per stepTime seconds, and ShowLevels lights one lamp per level.
 */
using UnityEngine;

// The speed HUD: one lamp per speed level, stepping one level at a time toward targetSpeed.
[System.Serializable]
public class SpeedClock : MonoBehaviour {
	
	public float targetSpeed;
	public float currentSpeed;
	public float stepTime = 0.25f;
	public Renderer[] levels;
	private float stepTimer;
	
	public void InitLevels(){
		currentSpeed = 0;
		ShowLevels();
	}
	
	public void Reset(){
		targetSpeed = 0;
		InitLevels();
	}
	
	public void SetTargetSpeed(float _speed){
		targetSpeed = _speed;
	}
	
	void Update(){
		// The steps are clamped to targetSpeed, so the two values end up exactly equal and the
		// stepping stops.
		if(currentSpeed == targetSpeed)
			return;
		stepTimer += Time.deltaTime;
		if(stepTimer < stepTime)
			return;
		stepTimer = 0;
		if(currentSpeed < targetSpeed)
			currentSpeed = System.Math.Min(currentSpeed + 1f, targetSpeed);
		else
			currentSpeed = System.Math.Max(currentSpeed - 1f, targetSpeed);
		ShowLevels();
	}
	
	void ShowLevels(){
		// Lamp i is lit while i < currentSpeed. Speed 2 lights lamps 0 and 1, and 2.5 would also
		// light lamp 2.
		for(int i = 0; i < levels.Length; i++)
			levels[i].enabled = i < currentSpeed;
	}
}
