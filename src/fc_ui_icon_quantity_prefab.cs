/*
 * Store icon for items bought by quantity. It saves the inspector level once, reloads level and
 * count from PlayerPrefs on each enable, and after the frame ends shows the locked overlay, the
 * empty overlay, or neither.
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
public partial class fc_ui_icon_quantity_prefab : fc_ui_icon_prefab {
	
	public fc_ui_icon_quantity_prefab() {
	}
	
	public override void Awake() {
		base.Awake();
		if ((PlayerPrefs.HasKey(mtxName + "_level") == false)) {
			PlayerPrefs.SetInt(mtxName + "_level", ((int)itemLevel));
		}
	}
	
	public override void OnEnable() {
		itemLevel = ((unlocklevel)PlayerPrefs.GetInt(mtxName + "_level"));
		// A missing _quantity key reads as 0, so an item never bought shows as empty.
		itemCurrentCount = PlayerPrefs.GetInt(mtxName + "_quantity");
		StartCoroutine_Auto(CleanupUI());
	}
	
	public override System.Collections.IEnumerator CleanupUI() {
		yield return new WaitForEndOfFrame();
		// Locked is checked first, so a locked item with a count of 0 shows only the locked
		// overlay.
		if ((itemLevel == unlocklevel.STORE_LOCKED)) {
			lockedItemGO.active = true;
			emptyItemGO.active = false;
		} else if ((itemCurrentCount == 0)) {
			lockedItemGO.active = false;
			emptyItemGO.active = true;
		} else {
			lockedItemGO.active = false;
			emptyItemGO.active = false;
		}
	}
	
	public override void OnClick() {
		base.OnClick();
		UIScriptManagerScript.StoreItemQuantityDescription_On(this);
		if ((mtxName == "supercharges")) {
			UIScriptManagerScript.SuperUI_On();
		}
	}
}
