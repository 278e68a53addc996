using UnityEngine;

// The round's timer: counts levelTimer down while running, shows it on the clock and ticks in the last seconds.
[System.Serializable]
public class GUITimeControl : MonoBehaviour {
	
	public float levelDuration = 60f;
	public float levelTimer = 60f;
	public int tickFrom = 5;
	public Combo clock;
	private bool running;
	private int shownSecond = -1;
	private AudioSource clockSound;
	private AudioManager am;
	
	void Awake(){
		am = (AudioManager)GameObject.Find("__AudioManager").GetComponent(typeof(AudioManager));
	}
	
	void Update(){
		if(running && levelTimer > 0){
			// Above normal speed the clock keeps real seconds, as the timer bugs do.
			levelTimer -= Time.timeScale > 1f ? Time.deltaTime / Time.timeScale : Time.deltaTime;
			if(levelTimer < 0)
				levelTimer = 0;
		}
		int second = (int)Mathf.Ceil(levelTimer);
		if(second != shownSecond){
			shownSecond = second;
			clock.UpdateTimer(second);
			if(running && second > 0 && second <= tickFrom)
				clockSound = am.PlayFX(AudioFX.ClockTick, 1f);
		}
	}
	
	public void setActive(bool _active){
		if(_active)
			clock.ShowClock();
		else
			clock.HideClock();
		shownSecond = -1;
	}
	
	public void setTime(float _seconds){
		levelTimer = _seconds;
	}
	
	public void StartTimer(){
		running = true;
	}
	
	public void StopTimer(){
		running = false;
	}
	
	public void ResetTimer(){
		levelTimer = levelDuration;
	}
	
	public bool isTimeUp(){
		return levelTimer <= 0;
	}
	
	public void AddTime(float _seconds){
		levelTimer += _seconds;
	}
	
	public void SubtractTime(float _seconds){
		levelTimer = System.Math.Max(levelTimer - _seconds, 0f);
	}
	
	public void DestroyClockSound(){
		if(clockSound != null)
			Destroy(clockSound.gameObject);
	}
}
