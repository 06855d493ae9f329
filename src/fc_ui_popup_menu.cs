/*
 * Shows and hides itself and all child objects, keeping the main loop's popupMenuOn flag, UI sound
 * and pause state in step with that visibility.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_popup_menu : MonoBehaviour
{
	protected GameObject mainloop;

	protected fc_mainloop mainLoopScript;

	/// <summary>
	/// The lookup is done in Awake because the HideMenu call in Start already uses mainLoopScript.
	/// </summary>
	public virtual void Awake ()
	{
		mainloop = GameObject.FindWithTag ("MainLoop");
		mainLoopScript = (fc_mainloop)mainloop.GetComponent ("fc_mainloop");
	}

	public virtual void Start ()
	{
		// Calling HideMenu here also plays the select sound and unpauses the game when the scene
		// starts.
		HideMenu ();
	}

	public virtual void DisplayMenu ()
	{
		gameObject.SetActiveRecursively (true);
		mainLoopScript.PlayUISound (uiSound.MENU_POPUP);
		mainLoopScript.popupMenuOn = true;
		fc_mainloop.PauseGame ();
	}

	public virtual void HideMenu ()
	{
		gameObject.SetActiveRecursively (false);
		mainLoopScript.PlayUISound (uiSound.SELECT);
		mainLoopScript.popupMenuOn = false;
		fc_mainloop.UnPauseGame ();
	}
}
