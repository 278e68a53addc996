// The status bar's coin count: the active player's coins, refreshed every frame and on UpdateMoney.
using UnityEngine;

public class UtilitiesStatus : MonoBehaviour {
	public exSpriteFont coinsText;
	PlayerManager playMan;

	public void Update() {
		UpdateMoney();
	}

	public void UpdateMoney() {
		if (playMan == null)
			playMan = (PlayerManager)GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager));
		coinsText.text = string.Empty + playMan.GetNumCoins();
	}
}
