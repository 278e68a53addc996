// Switches the game's language and tells every localiser (ChangedLanguage) and the objectives board about it.
using System.Collections;
using UnityEngine;

public class LanguageControl : MonoBehaviour {

	public void Start() {
		// Sets every localised text up once in the language the package starts with.
		StartCoroutine(ApplyLanguage(Language.CurrentLanguage()));
	}

	public IEnumerator ApplyLanguage(LanguageCode _code) {
		Language.SwitchLanguage(_code);
		// One frame lets the switch settle before the receivers read the new sheets.
		yield return null;
		if (DebugMode.DEBUG) Debug.Log("LanguageControl: applying " + _code);
		GameObject.Find("_ObjectivesManager").SendMessage("UpdateObjectiveDisplay", UsingCharacterBasedLanguage());
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			go.SendMessage("ChangedLanguage", Language.CurrentLanguage(), SendMessageOptions.DontRequireReceiver);
	}

	public bool UsingCharacterBasedLanguage() {
		return Language.CurrentLanguage() == LanguageCode.CN;
	}
}
