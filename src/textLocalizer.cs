/*
 * Shows one localized string, looked up by languageKey and sheetKey, through either a TextMesh for
 * CN or an exSpriteFont for every other language, enabling only that renderer; ChangedLanguage
 * just forwards to SetupLanguage.
 */
using UnityEngine;

[System.Serializable]
public class textLocalizer : MonoBehaviour {
	
	
	public string languageKey;
	public string sheetKey;
	public TextMesh textMesh;
	public exSpriteFont exFont;

	public int charsPerLineChinese = 10;
	public int charsPerLineEnglish = 14;

	
	public void Awake() {
	}
	
	// Use this for initialization
	public void Start () {
			
	}
	
	public void SetupLanguage(LanguageCode _code) {
		
		// Both branches touch both renderers, so textMesh and exFont must each be assigned
		// whichever language is chosen.
		if (_code == LanguageCode.CN) {  // This needs to be anything but unsupported
			textMesh.text = Language.Get(languageKey, sheetKey);
			exFont.renderer.enabled = false;
			textMesh.renderer.enabled = true;

		} else { // Western fonts
			exFont.text = Language.Get(languageKey, sheetKey);
			exFont.renderer.enabled = true;
			textMesh.renderer.enabled = false;
		}
		
	}
	
	public void ChangedLanguage(LanguageCode _code) {
		if (DebugMode.DEBUG) Debug.Log(gameObject.name + " -> The language has changed to: " + _code);
		SetupLanguage(_code);
		
		
	}
	
} // END CLASS
