/*
 * Forwards a click to the fc_oneshotmanager found on the MainLoop-tagged object, passing the
 * inspector-chosen oneshot enum as its integer value.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_oneshot_button : MonoBehaviour
{
	private GameObject mainloop;

	private fc_oneshotmanager oneshotManager;

	public oneshotType oneshot;

	public virtual void Awake ()
	{
		mainloop = GameObject.FindWithTag ("MainLoop");
		oneshotManager = (fc_oneshotmanager)mainloop.GetComponent ("fc_oneshotmanager");
	}

	public virtual void OnClick ()
	{
		oneshotManager.StartOneshot ((int)oneshot);
	}
}
