/*
 * Shows the exploder panel only while the state is PlayGame, Encore or Paused and the player holds
 * at least one of the item. Each press of the panel's button spends one item.
 */
using UnityEngine;

[System.Serializable]
public class ExplodeButton : MonoBehaviour {
	
	private GameControl gc;
	private PlayerManager playMan;
	
	public UIPanel panel;
	
	
	public EItem item;
	
	public bool isDisplayed;
	
	public NumItemsDisplay exploderDisplayCount;
	
	
	public virtual void Awake(){
		panel = GetComponent(typeof(UIPanel)) as UIPanel;
		gc = GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		playMan = GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager)) as PlayerManager;
	}
	
	public virtual void Start(){
		
	}
	
	public virtual void Update(){
		
		EGameState state = gc.getState();
		int numExploders = playMan.ItemCount(item);
		// During the tutorial nothing here runs, so the panel stays as it is.
		if(!gc.playTutorial){
			switch(state){
				case EGameState.PlayGame:
					break;
				case EGameState.Encore:
					break;
				case EGameState.Paused:
					break;
				// Any other state dismisses the panel and skips the count checks below.
				default:
					if(isDisplayed){
						panel.Dismiss();
						isDisplayed = false;
					}
					return;
			}
		
			// The count display is refreshed each time the panel comes in, so it matches the held
			// items.
			if(!isDisplayed && numExploders > 0){
						panel.BringIn();
						isDisplayed = true;
						
						exploderDisplayCount.RefreshDisplay();
					}
					
			if(isDisplayed && numExploders == 0){
				panel.Dismiss();
				isDisplayed = false;
			}
		}
	}
	
	/// <summary>
	/// The panel's button: spends one exploder; the battle list blows up the flies on screen in
	/// its next frame.
	/// </summary>
	public virtual void Explode(){
		// Presses are ignored while the panel is dismissed, which Update does whenever the count
		// reaches zero.
		if(!isDisplayed)
			return;
		playMan.DecreaseItem(item);
		gc.battleList.useExploder = true;
		exploderDisplayCount.RefreshDisplay();
	}
}
