/*
 * Store icon for character skins that saves and reloads its level the way the quantity icon does.
 * After the frame ends it shows the locked overlay for STORE_LOCKED, the new overlay for
 * STORE_UNLOCKED, and neither for any other level.
 */
#pragma warning disable 0168
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public partial class fc_ui_icon_skins_prefab : fc_ui_icon_prefab {
	
	public fc_ui_icon_skins_prefab() {
	}
	
	public override void Awake() {
		base.Awake();
		// Because of the HasKey check, the inspector level is written only the first time; after
		// that the level comes from PlayerPrefs.
		if ((PlayerPrefs.HasKey(mtxName + "_level") == false)) {
			PlayerPrefs.SetInt(mtxName + "_level", ((int)itemLevel));
		}
	}
	
	public override void OnEnable() {
		itemLevel = ((unlocklevel)PlayerPrefs.GetInt(mtxName + "_level"));
		StartCoroutine_Auto(CleanupUI());
	}
	
	public override System.Collections.IEnumerator CleanupUI() {
		yield return new WaitForEndOfFrame();
		if ((itemLevel == unlocklevel.STORE_LOCKED)) {
			lockedItemGO.active = true;
			newItemGO.active = false;
		} else if ((itemLevel == unlocklevel.STORE_UNLOCKED)) {
			lockedItemGO.active = false;
			newItemGO.active = true;
		} else {
			lockedItemGO.active = false;
			newItemGO.active = false;
		}
	}
	
	public override void OnClick() {
		base.OnClick();
		UIScriptManagerScript.StoreItemCharacterGO_On(this);
	}
}
