using UnityEngine;

/// <summary>
/// A component with no behaviour; testString is only stored.
/// </summary>
[System.Serializable]
public class testcn : MonoBehaviour {

	public string testString;

	// Use this for initialization
	public void Start () {

	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
