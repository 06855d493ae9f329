/*
 * Drives a level-selection scroll list: it restores the saved item for the current scene, shows
 * each arrow only where a neighbour exists, and, whenever the list settles on a new item, replays
 * the selection animations and fills the name, description and cleared-status texts from that
 * item's fc_ui_stage_select. LateUpdate runs AnimationClear while the list scrolls and
 * AnimationRestart once it stops on an item that differs from the cached snappedListItem.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_scrolllist : MonoBehaviour
{

	public UIScrollList myList;

	private UIListButton snappedListItem;

	public SpriteText levelName;

	public GameObject textAllClearedGO;

	public GameObject textCountClearedGO;

	public SpriteText textCountClearedText;

	public GameObject textLockedClearedGO;

	public SpriteText descriptionText;

	public Animation descriptionAnim;

	public fc_ui_sprite_control descriptionSprite;

	public fc_ui_sprite_control glowSprite;

	public Animation triangleTopAnim;

	public Animation triangleTopNameAnim;

	public Animation triangleBottomAnim;

	private bool resetAnim;

	/// <summary>
	/// Set to true for 0.2 seconds by AnimationClear; LateUpdate will not start AnimationRestart
	/// while it is true.
	/// </summary>
	private bool delayer;

	public UIButton arrowLeft;

	public UIButton arrowRight;

	/// <summary>
	/// Index that the arrows and the saved preference refer to; 0 is the first item.
	/// </summary>
	private int activeScrollListItem;

	public virtual void Start ()
	{
		StartCoroutine_Auto (Intro ());
	}

	public virtual IEnumerator Intro ()
	{
		arrowLeft.gameObject.renderer.enabled = false;
		arrowRight.gameObject.renderer.enabled = false;
		// The key is the scene name, so each scene keeps its own position; an unsaved key reads as
		// 0, the first item.
		activeScrollListItem = PlayerPrefs.GetInt (Application.loadedLevelName);
		yield return new WaitForSeconds (0.1f);
		myList.ScrollToItem (activeScrollListItem, 1f);
		ArrowsShowHide ();
	}

	public virtual void SnapDone (object thisScrollScript)
	{
		Debug.Log ("I have snapped! " + name);
	}

	public virtual IEnumerator AnimationClear ()
	{
		triangleTopAnim ["ui_levelSelection_selected_triangle_top"].time = 0;
		triangleTopNameAnim ["ui_levelSelection_selected_name"].time = 0;
		triangleBottomAnim ["ui_levelSelection_selected_triangle_bottom"].time = 0;
		descriptionAnim ["ui_levelSelection_selected_desc"].time = 0;
		glowSprite.gameObject.renderer.enabled = false;
		glowSprite.StopSpriteAnimations ();
		delayer = true;
		yield return new WaitForSeconds (0.2f);
		delayer = false;
	}

	public virtual void ArrowsShowHide ()
	{
		if (activeScrollListItem == 0) {
			arrowLeft.gameObject.renderer.enabled = false;
		} else {
			arrowLeft.gameObject.renderer.enabled = true;
		}
		// With only one item, index 0 also equals Count - 1, so both arrows stay hidden.
		if (RuntimeServices.EqualityOperator (activeScrollListItem, myList.Count - 1)) {
			arrowRight.gameObject.renderer.enabled = false;
		} else {
			arrowRight.gameObject.renderer.enabled = true;
		}
	}

	/// <summary>
	/// Arrow visibility serves as the bounds check: a hidden right arrow means the last item is
	/// selected, so the index cannot pass Count - 1.
	/// </summary>
	public virtual void ArrowsScrollRight ()
	{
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
		descriptionSprite.KickoffSpriteAnimations ();
		glowSprite.KickoffSpriteAnimations ();
		glowSprite.gameObject.renderer.enabled = true;
		triangleTopAnim.Play ("ui_levelSelection_selected_triangle_top");
		triangleTopNameAnim.Play ("ui_levelSelection_selected_name");
		triangleBottomAnim.Play ("ui_levelSelection_selected_triangle_bottom");
		descriptionAnim.Play ("ui_levelSelection_selected_desc");
		// Yields once, so SnappedItem is read on a later frame than the arrow press or scroll stop
		// that started this coroutine.
		yield return typeof(WaitForEndOfFrame);
		snappedListItem = (UIListButton)myList.SnappedItem;
		if (snappedListItem) {
			activeScrollListItem = snappedListItem.Index;
			// Stores the index the list actually snapped to, so Intro restores it the next time
			// this scene loads.
			PlayerPrefs.SetInt (Application.loadedLevelName, snappedListItem.Index);
			ArrowsShowHide ();
			fc_ui_stage_select stageSelect = (fc_ui_stage_select)((IUIObject)myList.SnappedItem).gameObject.GetComponent ("fc_ui_stage_select");
			levelName.Text = stageSelect.stageName;
			descriptionText.Text = stageSelect.description;
			if (RuntimeServices.EqualityOperator (stageSelect.level, locationUnlockLevel.CLEARED)) {
				textAllClearedGO.active = true;
				textCountClearedGO.active = false;
				textLockedClearedGO.active = false;
			} else if (stageSelect.locked) {
				textAllClearedGO.active = false;
				textCountClearedGO.active = false;
				textLockedClearedGO.active = true;
			} else {
				if (RuntimeServices.EqualityOperator (stageSelect.level, locationUnlockLevel.CLEARED)) {
					textAllClearedGO.active = true;
					textCountClearedGO.active = false;
				} else {
					// The cleared count is progression minus one: progression 5 gives 4 and the
					// text "4/21 CLEARED"; a count of 22 or more shows the all-cleared text
					// instead.
					int stagesCleared = (int)stageSelect.progression - 1;
					if (stageSelect.trainingLevel) {
						textAllClearedGO.active = false;
						textCountClearedGO.active = false;
					} else if (stagesCleared > 21) {
						textAllClearedGO.active = true;
						textCountClearedGO.active = false;
					} else {
						textAllClearedGO.active = false;
						textCountClearedGO.active = true;
						textCountClearedText.Text = stagesCleared.ToString () + "/21 CLEARED";
					}
				}
				textLockedClearedGO.active = false;
			}
		}
	}

	public virtual void LateUpdate ()
	{
		// AnimationClear is started on every frame the list scrolls, rewinding the selection
		// animations and hiding the glow.
		if (myList.IsScrolling ()) {
			StartCoroutine_Auto (AnimationClear ());
		} else if (!RuntimeServices.EqualityOperator (myList.SnappedItem, snappedListItem) && !delayer) {
			StartCoroutine_Auto (AnimationRestart ());
		}
	}

}
