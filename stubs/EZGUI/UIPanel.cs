// Stand-in for EZGUI's UIPanelBase and UIPanel: a panel that keeps whether it was last brought in or dismissed;
// one set to deactivateAllOnDismiss is active, with its children, only while brought in.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public bool broughtIn;
	public bool deactivateAllOnDismiss;

	public virtual void BringIn()
	{
		broughtIn = true;
		if (deactivateAllOnDismiss)
			gameObject.SetActiveRecursively(true);
	}

	public virtual void Dismiss()
	{
		broughtIn = false;
		if (deactivateAllOnDismiss)
			gameObject.SetActiveRecursively(false);
	}
}

public class UIPanel : UIPanelBase
{
}
