// Stand-in for EZGUI's UIScrollList: a list that holds its items (parented under it), a selected item and a scroll position (0 = top, 1 = end).
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public float scrollPosition;

	private List<IUIListObject> items = new List<IUIListObject>();

	public IUIListObject SelectedItem { get; set; }

	public void AddItem(IUIListObject item)
	{
		((Component)item).transform.parent = transform;
		items.Add(item);
	}

	public IUIListObject GetItem(int index)
	{
		return items[index];
	}

	public void RemoveItem(int index, bool destroy)
	{
		IUIListObject item = items[index];
		items.RemoveAt(index);
		if (destroy)
		{
			Destroy(((Component)item).gameObject);
		}
	}

	public void ScrollListTo(float pos)
	{
		scrollPosition = Mathf.Clamp01(pos);
	}
}
