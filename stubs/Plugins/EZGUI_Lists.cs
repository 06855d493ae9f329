// Stand-in for EZ GUI's scrolling list (AnBSoft EZ GUI): UIScrollList and its items (IUIListObject,
// UIListButton, UIListItem, UIListItemContainer). The list really keeps its items in order: those a host
// adds (AddItem / InsertItem) or, when none were added, the list objects found under it in the hierarchy
// the first time it is asked. ScrollToItem makes its item the snapped one at once and scrolls to it over
// the time given (IsScrolling meanwhile).
using System;
using System.Collections.Generic;
using UnityEngine;

// An item of a UIScrollList: a control with its place in the list.
public interface IUIListObject : IUIObject
{
	int Index { get; set; }
}

// A button that is an item of a list.
[Serializable]
public class UIListButton : UIButton, IUIListObject
{
	protected int index;

	public virtual int Index
	{
		get { return index; }
		set { index = value; }
	}
}

// A list item (a button with its text) of a list.
[Serializable]
public class UIListItem : UIListButton
{
}

// An item made of several controls (its children) of a list.
[Serializable]
public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	protected int index;
	protected bool dropHandled;

	public virtual int Index
	{
		get { return index; }
		set { index = value; }
	}

	public virtual bool DropHandled
	{
		get { return dropHandled; }
		set { dropHandled = value; }
	}
}

// A list of items, one of them snapped (centred) at a time.
[Serializable]
public class UIScrollList : MonoBehaviour
{
	protected List<IUIListObject> items = new List<IUIListObject>();
	protected bool itemsGathered;
	protected IUIListObject snappedItem;
	protected IUIListObject selectedItem;
	protected IUIListObject scrollTarget;
	protected float scrollEndTime;

	public virtual int Count
	{
		get { Gather(); return items.Count; }
	}

	public virtual IUIListObject GetItem(int index)
	{
		Gather();
		if (index < 0 || index >= items.Count)
			return null;
		return items[index];
	}

	public virtual void AddItem(IUIListObject item)
	{
		InsertItem(item, Count);
	}

	public virtual void InsertItem(IUIListObject item, int position)
	{
		Gather();
		if (item == null || items.Contains(item))
			return;
		position = Mathf.Clamp(position, 0, items.Count);
		items.Insert(position, item);
		Renumber();
	}

	public virtual void RemoveItem(int index, bool destroy)
	{
		Gather();
		if (index < 0 || index >= items.Count)
			return;
		IUIListObject item = items[index];
		items.RemoveAt(index);
		Forget(item);
		Renumber();
		if (destroy && item.gameObject != null)
			UnityEngine.Object.Destroy(item.gameObject);
	}

	public virtual void ClearList(bool destroy)
	{
		Gather();
		while (items.Count > 0)
			RemoveItem(items.Count - 1, destroy);
	}

	// The item the list rests on (none until the list is scrolled).
	public virtual IUIListObject SnappedItem
	{
		get { Settle(); return snappedItem; }
	}

	public virtual IUIListObject SelectedItem
	{
		get { Gather(); return selectedItem; }
		set { Gather(); selectedItem = value; }
	}

	// Scrolls to the item at index (kept within the list) over scrollTime seconds.
	public virtual void ScrollToItem(int index, float scrollTime)
	{
		Gather();
		if (items.Count == 0)
			return;
		ScrollToItem(items[Mathf.Clamp(index, 0, items.Count - 1)], scrollTime);
	}

	public virtual void ScrollToItem(IUIListObject item, float scrollTime)
	{
		Gather();
		if (item == null || !items.Contains(item))
			return;
		snappedItem = scrollTarget = item;
		scrollEndTime = Time.realtimeSinceStartup + Mathf.Max(0f, scrollTime);
		Settle();
	}

	public virtual bool IsScrolling()
	{
		Settle();
		return scrollTarget != null;
	}

	// Ends a scroll whose time has run out.
	protected virtual void Settle()
	{
		Gather();
		if (scrollTarget != null && Time.realtimeSinceStartup >= scrollEndTime)
			scrollTarget = null;
	}

	protected virtual void Forget(IUIListObject item)
	{
		if (snappedItem == item)
			snappedItem = null;
		if (selectedItem == item)
			selectedItem = null;
		if (scrollTarget == item)
			scrollTarget = null;
	}

	protected virtual void Renumber()
	{
		for (int i = 0; i < items.Count; i++)
			items[i].Index = i;
	}

	// The first time: takes the list objects placed under the list (each the nearest to the list on its branch).
	protected virtual void Gather()
	{
		if (itemsGathered)
			return;
		itemsGathered = true;
		if (items.Count > 0)
			return;
		GatherUnder(transform);
		Renumber();
	}

	protected virtual void GatherUnder(Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			IUIListObject found = null;
			foreach (Component c in child.GetComponents(typeof(Component)))
			{
				found = c as IUIListObject;
				if (found != null)
					break;
			}
			if (found != null)
				items.Add(found);
			else
				GatherUnder(child);
		}
	}
}
