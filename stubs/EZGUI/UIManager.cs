// Stand-in for EZGUI's UIManager: the scene's input dispatcher; while blockInput is set no control takes a tap.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager instance;

	public bool blockInput;

	void Awake()
	{
		instance = this;
	}
}
