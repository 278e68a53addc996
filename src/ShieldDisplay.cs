/*
 * Shows shield icons in two parallel arrays, a top sprite in shields and one beneath it in blanks.
 * ShowStartingShields turns on the first n of each. DecrementShields lowers the count and shrinks
 * away the top sprite at the new count, leaving its blank visible. For example, with 3 shields the
 * count drops to 2 and shields[2] shrinks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShieldDisplay : MonoBehaviour
{
	public exSprite[] shields;	// Top Level Shields
	public exSprite[] blanks;	//Shields Below
	public int shieldsAmount;
	public float fadeSpeed = 2;
	public bool testMode;
	public void Start()
	{
		if (!testMode)
			HideAll();
	}

	public void ShowStartingShields(int _startShields)
	{
		shieldsAmount = _startShields;
		
		foreach(exSprite s in shields){
			s.gameObject.renderer.enabled = false;
		}
		foreach(exSprite b in blanks){
			b.gameObject.renderer.enabled = false;
		}
		
		// _startShields must not exceed either array's length, or these loops index past the end.
		for (int i =0;i<_startShields; i++)
		{
			shields[i].gameObject.renderer.enabled = true;
		}
		for (int i =0;i<_startShields; i++)
		{
			blanks[i].gameObject.renderer.enabled = true;
		}
		
	}
	public void DecrementShields()
	{
		// At zero nothing happens, which keeps the index passed on from going to -1.
		if (shieldsAmount == 0)
		{
			if (DebugMode.DEBUG)
				Debug.LogWarning("Already NO SHIELDS");
		}
		else{
		shieldsAmount -=1;	// Decrement the number of shields
		// Show shield fading animation...
		StartCoroutine(SetNumShields(shieldsAmount));
		}
	}
	public int GetNumShieldsRemaining()
	{
		return shieldsAmount;
	}
	
	public IEnumerator SetNumShields(int _shieldIndex)
	{
		// x and y both shrink by fadeSpeed per second until x reaches 0; the sprite is then hidden
		// and its scale set back to 1 so it can be shown again.
		while (shields[_shieldIndex].transform.localScale.x > 0)
		{
			Vector3 tempScale = shields[_shieldIndex].transform.localScale;
			tempScale.x -= Time.deltaTime*fadeSpeed;
			shields[_shieldIndex].transform.localScale = tempScale;
			tempScale = shields[_shieldIndex].transform.localScale;
			tempScale.y -= Time.deltaTime*fadeSpeed;
			shields[_shieldIndex].transform.localScale = tempScale;
			yield return null;
		}
		shields[_shieldIndex].renderer.enabled = false;
		Vector3 resetScale = shields[_shieldIndex].transform.localScale;
		resetScale.x = 1;
		shields[_shieldIndex].transform.localScale = resetScale;
		resetScale = shields[_shieldIndex].transform.localScale;
		resetScale.y = 1;
		shields[_shieldIndex].transform.localScale = resetScale;
	}
	//Just Hide All Of the Shields and Blanks
	public void HideAll(){
		foreach(exSprite s in shields){
			s.gameObject.renderer.enabled = false;
		}
		foreach(exSprite b in blanks){
			b.gameObject.renderer.enabled = false;
		}
	}
	
	public IEnumerator HideAll(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		foreach(exSprite s in shields){
			s.gameObject.renderer.enabled = false;
		}
		foreach(exSprite b in blanks){
			b.gameObject.renderer.enabled = false;
		}
	}
}
