/*
 * Controls one weapon-slot button for one of two characters: pressing it asks that character to
 * switch to this slot, highlights it and unhighlights the paired slot. StartCooldown shows a
 * progress bar and a darkening overlay, Update fills the bar over time, and CancelCooldown hides
 * both again. The showCoolDownBar flag links them: Update only works while it is true, and
 * OnEnable clears the visuals only while it is false.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_slotomatic : MonoBehaviour
{

	internal fc_character character;

	public int characterNumber;

	public int slot;

	/// <summary>
	/// SwitchWeaponSlot refuses to act while this is true; it is set and cleared around starting
	/// the character's slot coroutine.
	/// </summary>
	private bool activatingSlot;

	private UIButton uiButtonScript;

	public GameObject highlightGO;

	public GameObject coolDownBarGO;

	public GameObject darkenGO;

	private UIProgressBar coolDownBarScript;

	public fc_ui_slotomatic otherSlotScript;

	private float timeToCoolDown;

	private float timeToCoolDownStartTime;

	private float timeToCoolDownFinishTime;

	internal bool showCoolDownBar;

	protected GameObject mainloop;

	protected fc_mainloop mainloopScript;

	public virtual void Awake ()
	{
		mainloop = GameObject.FindWithTag ("MainLoop");
		mainloopScript = (fc_mainloop)mainloop.GetComponent ("fc_mainloop");
		uiButtonScript = GetComponent ("UIButton") as UIButton;
		// A characterNumber of 1 binds the boy_1 object; every other value binds boy_2.
		if (characterNumber == 1) {
			character = GameObject.Find ("boy_1").GetComponent ("fc_character") as fc_character;
		} else {
			character = GameObject.Find ("boy_2").GetComponent ("fc_character") as fc_character;
		}
	}

	public virtual void OnEnable ()
	{
		// Clears leftover cooldown visuals when re-enabled, but leaves a running cooldown alone.
		if (!showCoolDownBar) {
			StartCoroutine_Auto (CancelCooldown ());
		}
	}

	public virtual void Start ()
	{
		highlightGO.renderer.enabled = false;
		darkenGO.renderer.enabled = false;
		coolDownBarScript = coolDownBarGO.GetComponent ("UIProgressBar") as UIProgressBar;
		StartCoroutine_Auto (CancelCooldown ());
	}

	public virtual void Update ()
	{
		if (!showCoolDownBar) {
			return;
		}
		// The fill is computed from timestamps: a 4-second cooldown started at time 10 finishes at
		// 14, so at time 12 the value is 1 - 2/4 = 0.5; once it reaches 1, CancelCooldown starts.
		coolDownBarScript.Value = 1 - (timeToCoolDownFinishTime - Time.time) / timeToCoolDown;
		if (!(coolDownBarScript.Value < 1)) {
			StartCoroutine_Auto (CancelCooldown ());
		}
	}

	public virtual void SwitchWeaponSlot ()
	{
		if (!mainloopScript.lockInGameUI && !mainloopScript.popupMenuOn) {
			// Character 2 may always switch, while character 1 may switch only when superStatus is
			// PRECHARGE, READY or OFF; in both cases the in-game UI must be unlocked, the popup
			// menu closed and the character not already switching.
			if ((RuntimeServices.EqualityOperator (character.characterNumber, 2) || (RuntimeServices.EqualityOperator (character.characterNumber, 1) && (RuntimeServices.EqualityOperator (mainloopScript.superStatus, superState.PRECHARGE) || RuntimeServices.EqualityOperator (mainloopScript.superStatus, superState.READY) || RuntimeServices.EqualityOperator (mainloopScript.superStatus, superState.OFF)))) && (!activatingSlot && !character.IsSwitching ())) {
				activatingSlot = true;
				character.StartCoroutine_Auto (character.SetWeaponSlot (slot));
				activatingSlot = false;
				Highlight ();
			}
		}
	}

	public virtual void Highlight ()
	{
		highlightGO.renderer.enabled = true;
		otherSlotScript.UnHighlight ();
	}

	public virtual void UnHighlight ()
	{
		highlightGO.renderer.enabled = false;
	}

	public virtual void StartCooldown (float cooldownTime)
	{
		coolDownBarGO.renderer.enabled = true;
		// Enables the renderer of each direct child of the bar, not of deeper descendants.
		IEnumerator children = UnityRuntimeServices.GetEnumerator ((object)coolDownBarGO.transform);
		while (children.MoveNext ()) {
			object item = children.Current;
			Transform child = (Transform)((item is Transform) ? item : RuntimeServices.Coerce (item, typeof(Transform)));
			child.gameObject.renderer.enabled = true;
			UnityRuntimeServices.Update (children, child);
		}
		darkenGO.renderer.enabled = true;
		timeToCoolDown = cooldownTime;
		timeToCoolDownStartTime = Time.time;
		timeToCoolDownFinishTime = timeToCoolDownStartTime + timeToCoolDown;
		showCoolDownBar = true;
	}

	public virtual IEnumerator CancelCooldown ()
	{
		// The cooldown-over sound plays only for character 2 and only when a cooldown was showing,
		// so this check runs before showCoolDownBar is cleared.
		if (RuntimeServices.EqualityOperator (character.characterNumber, 2) && showCoolDownBar) {
			mainloopScript.PlayUISound (uiSound.COOLDOWN_OVER);
		}
		yield return new WaitForEndOfFrame ();
		showCoolDownBar = false;
		coolDownBarGO.renderer.enabled = false;
		darkenGO.renderer.enabled = false;
		IEnumerator children = UnityRuntimeServices.GetEnumerator ((object)coolDownBarGO.transform);
		while (children.MoveNext ()) {
			object item = children.Current;
			Transform child = (Transform)((item is Transform) ? item : RuntimeServices.Coerce (item, typeof(Transform)));
			child.gameObject.renderer.enabled = false;
			UnityRuntimeServices.Update (children, child);
		}
		timeToCoolDown = 0;
	}
}
