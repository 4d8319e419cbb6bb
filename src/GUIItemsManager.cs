using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. Its ScreenManager sets _screenManager and meState and calls the
/// animation callbacks; a tap on one of its items reaches OnSelectedEvent only while it is ready.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public eGUI_ITEMS_MANAGER_STATE meState;
	public ScreenManager _screenManager;

	List<GUIItem> mItems = new List<GUIItem>();
	List<GUIItem> mTabButtons = new List<GUIItem>();

	/// <summary>
	/// Collects the screen's items: every descendant with a GUIItem, shown or hidden.
	/// </summary>
	public void Init()
	{
		mItems = new List<GUIItem>();
		mTabButtons = new List<GUIItem>();
		AddItems(transform);
	}

	void AddItems(Transform parent)
	{
		foreach(Transform child in parent)
		{
			GUIItem item = child.GetComponent<GUIItem>();
			if(item != null)
				mItems.Add(item);
			AddItems(child);
		}
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	/// <summary>
	/// Registers an item as a tab button; tab indices follow the order of registration.
	/// </summary>
	public void setAsTabButton(string name)
	{
		foreach(GUIItem item in mItems)
		{
			if(item.name == name)
			{
				mTabButtons.Add(item);
				return;
			}
		}
	}

	public void setTabButtonActive(int index, bool bActive)
	{
		mTabButtons[index].setActive(bActive);
	}

	public void setTabButtonVisible(int index, bool bVisible)
	{
		mTabButtons[index].gameObject.SetActive(bVisible);
	}

	// The ScreenManager calls these with the world point under the mouse while this screen is ready.
	public virtual void OnTouchDown(Vector3 point)
	{
	}

	/// <summary>
	/// A mouse release: the first shown, unlocked item whose collider holds the point is tapped.
	/// </summary>
	public virtual void OnTouchUp(Vector3 point)
	{
		foreach(GUIItem item in mItems)
		{
			if(item.gameObject.activeInHierarchy && !item._bActive && item.collider.bounds.Contains(point))
			{
				OnSelectedEvent(item);
				return;
			}
		}
	}
}
