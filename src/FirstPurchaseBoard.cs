/*
 * Handles a click or tap on the first purchase prompt while the board sits at x 0, and blocks
 * other UI input meanwhile. A hit on the object named FirstPurchaseBoard asks GameControl to hide
 * the prompt. In test mode it also grants the first purchase reward once.
 */
using UnityEngine;

[System.Serializable]
public class FirstPurchaseBoard : MonoBehaviour {
	
	public bool processMouse = true;
	private GameControl gc;
	private UIManager uiMan;
	public bool test;
	
	public virtual void Awake(){
		
		// On iPhone and Android the mouse branch is off, which leaves taps to the touch branch.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			processMouse = false;
		
		
		gc = (GameControl)GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		uiMan = (UIManager)GameObject.Find("UIManager").GetComponent(typeof(UIManager)) as UIManager;
	}
	
	public virtual void Update(){
		bool pressed = true;
		// An x of 0 marks the board as shown; at any other x nothing happens, and blockInput is
		// not cleared here.
		if(transform.position.x == 0){
		
			if(uiMan.blockInput != true)
				uiMan.blockInput = true;
			
			
			if(processMouse && Input.GetMouseButtonDown(0) == pressed)
	        {
	            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				 if(DebugMode.DEBUG) Debug.Log("RAY: " + ray);
	            
				float z = -15.0f;
				// Only the mouse ray's origin is moved, to z -15, and its direction is kept; the
				// touch ray is used as is.
				ray.origin = new Vector3(ray.origin.x, ray.origin.y, z);
				RaycastHit hit = new RaycastHit();
				
				if(Physics.Raycast(ray, out hit)  == pressed){
					if(DebugMode.DEBUG) Debug.Log("HIT: " + hit.transform.name);
						if(hit.transform.name == "FirstPurchaseBoard"){
							gc.HideFirstPurchasePrompt();
							if(test){
								if(DebugMode.DEBUG) Debug.LogWarning("TEST MODE: Rewarding first purchase!!!!!!");
								IABManager iab = (IABManager)GameObject.Find("IABManager").GetComponent(typeof(IABManager));
								iab.DoFirstPurchaseReward();
								// Clearing test limits the test reward to a single grant.
								test = false;
							}
						}
	            }
	        } 
			
			
			if (Input.touchCount > 0) {
				Vector3 wp = Input.GetTouch(0).position;
				Ray ray = Camera.main.ScreenPointToRay(wp);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit)  == pressed){
					if(hit.transform.name == "FirstPurchaseBoard"){
						gc.HideFirstPurchasePrompt();
						if(test){
							if(DebugMode.DEBUG) Debug.LogWarning("TEST MODE: Rewarding first purchase!!!!!!");
							IABManager iab = (IABManager)GameObject.Find("IABManager").GetComponent(typeof(IABManager));
							iab.DoFirstPurchaseReward();
							test = false;
						}
					}
				}
			}	
		}
	}
}
