using UnityEngine;

// One pool of pooled catch-effect objects (an entry of GameControl.SFXArray).
[System.Serializable]
public class FXPool {
	public GameObject[] fxArray;
}
