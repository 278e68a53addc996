using UnityEngine;
using System.Collections;

[System.Serializable]
public class ex2DLocalizer : MonoBehaviour {
	
	
	public exSprite mySprite; // can be assigned in the editor to handel either 2d objects or ezGUI spriteText renderers
	public exAtlas defaultAtlas;
	public int defaultIndex;
	public string altTextureName;
	public Texture2D altTexture;
	public exAtlas altAtlas;
	public int altLanguageIndex;
	public Renderer ezGUIRenderer;//used to disable the ezGUI sprites when switching to chinese and back
	private LanguageControl lc; // Language Control Script Reference
	

	
	public bool disableIfChinese;
		
	/// <summary>
	/// Caches the sprite's original atlas and index so ChangedLanguage can restore them when
	/// switching away from Chinese.
	/// </summary>
	public void Awake() {
		
		// Get a component referenece
		lc = GameObject.Find("LanguageControl").GetComponent(typeof(LanguageControl)) as LanguageControl;
		
		// Attach the exSprite reference
		mySprite = GetComponent(typeof(exSprite)) as exSprite;
		
		// cache the defaults
		defaultAtlas = mySprite.atlas;
		defaultIndex = mySprite.index;

	}
	
	// Use this for initialization
	public void Start () {
				
		
		
	
	}
	


	/// <summary>
	/// Chinese uses altAtlas and altLanguageIndex; every other language returns to the cached
	/// default sprite.
	/// </summary>
	public void ChangedLanguage(LanguageCode _code) {

		// SWITCH CUSTOM LIST OF TEXTURES (PROBABLY NEED A FLAG IN THE INSPECTOR TO SWITCH SIZE ETC)
		if (_code == LanguageCode.CN)
			mySprite.SetSprite(altAtlas, altLanguageIndex, false);
		else
			mySprite.SetSprite(defaultAtlas, defaultIndex, false);




		StartCoroutine(EZGUIFixer(_code));

	}
	
	
	/// <summary>
	/// Waits one frame after the sprite swap before changing the ezGUI renderer states.
	/// </summary>
	public IEnumerator EZGUIFixer(LanguageCode _code)
	
	{
		//Switching to Chinese prevents the EZGUI sprites from showing. We need to turn then back on otherwise Chinese breaks
		yield return null;

		// Nothing is changed when no ezGUI renderer is assigned.
		if (ezGUIRenderer != null) { // Used to disable all renderers
		
		// Always turn off the ezGUI sprites - then allow the coroutine to run and re-enable them, fixing the button clicks.
		ezGUIRenderer.enabled = false;


			// if chinese, just leave them disabled
			if (_code == LanguageCode.CN && disableIfChinese == true) {
				((UIButton)ezGUIRenderer.GetComponent(typeof(UIButton))).enabled = false; // turn off the button function
				// With disableIfChinese set, the button stays hidden and unclickable in Chinese.
				renderer.enabled= false; // turn off our ezGUI renderer


			}
			else { // if not chinese, turn the clickable ezGUI sprites on
				ezGUIRenderer.enabled = true;
				if (disableIfChinese) // the button function turned off in Chinese comes back
					((UIButton)ezGUIRenderer.GetComponent(typeof(UIButton))).enabled = true;
				renderer.enabled= true; // turn on our ezGUI renderer

			}




		}
		
		

	}
	
} // END CLASS
