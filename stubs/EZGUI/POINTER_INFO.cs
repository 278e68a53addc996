// Stand-in for EZGUI's POINTER_INFO: what a control's input delegates receive about a pointer event (its kind and what was hit).
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		TAP
	}

	public INPUT_EVENT evt;
	public RaycastHit hitInfo;
}
