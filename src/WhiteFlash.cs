using UnityEngine;
using System.Collections;

// The white screen flash: shows the white sprite and fades it out over fadeDuration.
[System.Serializable]
public class WhiteFlash : MonoBehaviour {
	
	public float fadeDuration = 0.5f;
	private exSprite sprite;
	
	void Awake(){
		sprite = (exSprite)GetComponent(typeof(exSprite));
		renderer.enabled = false;
	}
	
	public void Flash(){
		StartCoroutine(DoFlash());
	}
	
	IEnumerator DoFlash(){
		renderer.enabled = true;
		for(float t = 0; t < fadeDuration; t += Time.deltaTime){
			sprite.color = new Color(1f, 1f, 1f, 1f - t / fadeDuration);
			yield return null;
		}
		renderer.enabled = false;
	}
}
