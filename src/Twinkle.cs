using UnityEngine;

// A twinkle (objects tagged "Twinkle"): while active its sprite pulses in and out.
[System.Serializable]
public class Twinkle : MonoBehaviour {
	
	public float twinkleSpeed = 3f;
	public bool isActive;
	private float timer;
	private exSprite sprite;
	
	void Awake(){
		sprite = (exSprite)GetComponent(typeof(exSprite));
	}
	
	public void SetActive(bool _active){
		isActive = _active;
		renderer.enabled = _active;
	}
	
	void Update(){
		if(!isActive)
			return;
		timer += Time.deltaTime;
		Color col = sprite.color;
		col.a = (Mathf.Sin(timer * twinkleSpeed) + 1f) * 0.5f;
		sprite.color = col;
	}
}
