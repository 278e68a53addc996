// Stand-in for EZGUI's UIPanelBase and UIPanel: a panel that keeps whether it was last brought in or dismissed.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public bool broughtIn;

	public virtual void BringIn()
	{
		broughtIn = true;
	}

	public virtual void Dismiss()
	{
		broughtIn = false;
	}
}

public class UIPanel : UIPanelBase
{
}
