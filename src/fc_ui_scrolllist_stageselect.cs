/*
 * Drives a stage-select scroll list: it restores the saved index for the current scene, shows each
 * arrow only where a neighbour exists, and, when scrolling stops on an item other than the cached
 * one, caches that item, saves its index and refreshes the arrows.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_scrolllist_stageselect : MonoBehaviour
{

	public UIScrollList myList;

	private UIListItemContainer snappedListItem;

	public UIButton arrowLeft;

	public UIButton arrowRight;

	private int activeScrollListItem;

	public virtual void Start ()
	{
		StartCoroutine_Auto (Intro ());
	}

	public virtual IEnumerator Intro ()
	{
		arrowLeft.gameObject.renderer.enabled = false;
		arrowRight.gameObject.renderer.enabled = false;
		// Keyed by scene name; an unsaved key reads as 0.
		activeScrollListItem = PlayerPrefs.GetInt (Application.loadedLevelName);
		yield return new WaitForSeconds (0.1f);
		myList.ScrollToItem (activeScrollListItem, 1f);
		ArrowsShowHide ();
	}

	public virtual void SnapDone (object thisScrollScript)
	{
		Debug.Log ("I have snapped! " + name);
	}

	public virtual void AnimationClear ()
	{
	}

	public virtual void ArrowsShowHide ()
	{
		if (activeScrollListItem == 0) {
			arrowLeft.gameObject.renderer.enabled = false;
		} else {
			arrowLeft.gameObject.renderer.enabled = true;
		}
		if (RuntimeServices.EqualityOperator (activeScrollListItem, myList.Count - 1)) {
			arrowRight.gameObject.renderer.enabled = false;
		} else {
			arrowRight.gameObject.renderer.enabled = true;
		}
	}

	public virtual void ArrowsScrollRight ()
	{
		// Arrow visibility serves as the bounds check, so the index stays between 0 and Count - 1.
		if (arrowRight.gameObject.renderer.enabled) {
			activeScrollListItem++;
			myList.ScrollToItem (activeScrollListItem, 1f);
			StartCoroutine_Auto (AnimationRestart ());
		}
	}

	public virtual void ArrowsScrollLeft ()
	{
		if (arrowLeft.gameObject.renderer.enabled) {
			activeScrollListItem--;
			myList.ScrollToItem (activeScrollListItem, 1f);
			StartCoroutine_Auto (AnimationRestart ());
		}
	}

	public virtual IEnumerator AnimationRestart ()
	{
		// Yields once, so SnappedItem is read on a later frame than the request that started this
		// coroutine.
		yield return typeof(WaitForEndOfFrame);
		snappedListItem = (UIListItemContainer)myList.SnappedItem;
		if (snappedListItem) {
			activeScrollListItem = snappedListItem.Index;
			PlayerPrefs.SetInt (Application.loadedLevelName, snappedListItem.Index);
			ArrowsShowHide ();
		}
	}

	public virtual void LateUpdate ()
	{
		if (myList.IsScrolling ()) {
			AnimationClear ();
		} else if (!RuntimeServices.EqualityOperator (myList.SnappedItem, snappedListItem)) {
			StartCoroutine_Auto (AnimationRestart ());
		}
	}
}
