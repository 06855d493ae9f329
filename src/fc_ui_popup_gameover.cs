/*
 * Starts hidden and, when DisplayGameOver is called, reactivates itself and every child object and
 * calls the static fc_mainloop.PauseGame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_popup_gameover : MonoBehaviour
{

	protected GameObject mainloop;

	protected fc_mainloop mainLoopScript;

	public virtual void Start ()
	{
		// Hiding runs before the MainLoop lookup, so it does not depend on that object being
		// found.
		HideGameOver ();
		mainloop = GameObject.FindWithTag ("MainLoop");
		mainLoopScript = (fc_mainloop)mainloop.GetComponent ("fc_mainloop");
	}

	public virtual void DisplayGameOver ()
	{
		gameObject.SetActiveRecursively (true);
		fc_mainloop.PauseGame ();
	}

	public virtual void HideGameOver ()
	{
		gameObject.SetActiveRecursively (false);
	}
}
