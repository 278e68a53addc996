using UnityEngine;
using System.Collections;

// The survival lives HUD: one icon per life left, shown only while the display is on.
[System.Serializable]
public class LivesDisplay : MonoBehaviour {
	
	public Renderer[] lifeIcons;
	public int lives = 3;
	public bool shown;
	
	public void SetLives(int _lives){
		lives = _lives;
		Refresh();
	}
	
	public void Show(){
		shown = true;
		Refresh();
	}
	
	public void HideAll(){
		shown = false;
		Refresh();
	}
	
	public IEnumerator HideAll(float _delay){
		yield return new WaitForSeconds(_delay);
		HideAll();
	}
	
	void Refresh(){
		for(int i = 0; i < lifeIcons.Length; i++)
			lifeIcons[i].enabled = shown && i < lives;
	}
}
