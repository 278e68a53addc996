// Stand-in for EZGUI's UIButton and UIListItem: a tapped button calls its input delegates with a TAP whose hit is the button, then the scene-bound method by name.
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public bool controlIsEnabled = true;

	private EZInputDelegate inputDelegate;

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	// Host-facing: a finger tap on this button.
	public void Tap()
	{
		if (!enabled || !controlIsEnabled || (UIManager.instance != null && UIManager.instance.blockInput))
		{
			return;
		}
		if (GetComponent<Collider>() == null)
		{
			gameObject.AddComponent<Collider>();
		}
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		ptr.hitInfo.collider = GetComponent<Collider>();
		if (inputDelegate != null)
		{
			inputDelegate(ref ptr);
		}
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			if (DebugMode.DEBUG) Debug.Log("Tap " + name + " -> " + methodToInvoke);
			scriptWithMethodToInvoke.GetType().GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null).Invoke(scriptWithMethodToInvoke, null);
		}
	}
}

public class UIListItem : UIButton, IUIListObject
{
}
