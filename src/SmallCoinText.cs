// The small "+coins" text that rises from a collected coin pack (GameControl.CoinPackCollected) and goes away.
using UnityEngine;

public class SmallCoinText : MonoBehaviour {
	public float riseSpeed = 5f;
	public float lifeTime = 1f;

	public void DoInit(int _amount) {
		((exSpriteFont)GetComponent(typeof(exSpriteFont))).text = "+" + _amount;
		Destroy(gameObject, lifeTime);
	}

	public void Update() {
		transform.position += Vector3.up * riseSpeed * Time.deltaTime;
	}
}
