/*
 * Deactivates its own object on enable once the launchedTraining preference is nonzero; a missing
 * key reads as zero.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_menu_main_store_disabled : MonoBehaviour
{

	public fc_ui_menu_main_store_disabled ()
	{
	}

	public virtual void OnEnable ()
	{
		if (PlayerPrefs.GetInt ("launchedTraining") != 0) {
			gameObject.active = false;
		}
	}
}
