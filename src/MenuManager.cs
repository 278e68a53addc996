// Brings in or dismisses a main-menu panel by name; the panels are children of this object, named "_<n>_<Name>" (e.g. "_8_PlayButton").
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public void Show(string _name) {
		foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>())
			if (panel.name.EndsWith(_name))
				panel.BringIn();
	}

	public void Hide(string _name) {
		foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>())
			if (panel.name.EndsWith(_name))
				panel.Dismiss();
	}
}
