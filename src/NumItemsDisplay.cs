// The count of an item the player holds, shown on an in-game power-up button.
using UnityEngine;

public class NumItemsDisplay : MonoBehaviour {
	public EItem item;

	public void RefreshDisplay() {
		PlayerManager playMan = (PlayerManager)GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager));
		((exSpriteFont)GetComponent(typeof(exSpriteFont))).text = string.Empty + playMan.ItemCount(item);
	}
}
