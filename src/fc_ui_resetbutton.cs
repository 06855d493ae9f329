/*
 * On click, erases every saved preference and then reseeds them through
 * @global.SetInitialPlayerPrefs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_resetbutton : MonoBehaviour
{

	public virtual void OnClick ()
	{
		PlayerPrefs.DeleteAll ();
		@global.SetInitialPlayerPrefs ();
	}
}
