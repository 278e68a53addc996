// The VIP badge: shown while the player has VIP (its DoubleCoins reward); pulses when doubled coins are awarded.
// Also on the play button ("_8_PlayButton", badge = its VIP sprite), which gets VIPCheck when VIP is bought.
using System.Collections;
using UnityEngine;

public class VIPBadge : MonoBehaviour {
	public Renderer badge;
	public float pulseScale = 1.3f;
	public float pulseTime = 0.25f;

	public void Init() {
		badge.enabled = ((PlayerManager)GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager))).HasItem(EItem.DoubleCoins);
	}

	public void VIPCheck() {
		Init();
	}

	public void ShowRewardAnimation() {
		StartCoroutine(Pulse());
	}

	IEnumerator Pulse() {
		Vector3 scale = transform.localScale;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scale * pulseScale, "time", pulseTime));
		yield return new WaitForSeconds(pulseTime);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scale, "time", pulseTime));
	}
}
