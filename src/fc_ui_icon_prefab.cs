/*
 * Base component for a store icon. On Awake it finds the scene object named UIScriptManager and
 * keeps its fc_ui component, which each click uses to play the select sound and make this icon the
 * active store item. The serialized fields hold the item's store data, such as prices, counts,
 * upgrade text and icon info, and ammo and skin settings, for other scripts to read. OnEnable and
 * CleanupUI do nothing here; subclasses override them to restore saved state and refresh the
 * overlays.
 */
#pragma warning disable 0168
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class fc_ui_icon_prefab : MonoBehaviour {
	
	protected GameObject UIScriptManagerGO;
	
	protected fc_ui UIScriptManagerScript;
	
	public string equipString = "Equip";
	
	public string buyString = "Buy";
	
	public string upgradeString = "Upgrade";
	
	public GameObject lockedItemGO;
	
	public GameObject newItemGO;
	
	public GameObject emptyItemGO;
	
	public GameObject weaponIconGO;
	
	public string mtxName;
	
	public string title;
	
	public string description;
	
	public unlocklevel itemLevel;
	
	public bool turnOffEquipButtons;
	
	internal int itemCurrentCount;
	
	public int maxCount = 0;
	
	public string oneDesc;
	
	public int oneCost = 0;
	
	public string packageDesc;
	
	public int packageCost = 0;
	
	public int packageQuantity = 3;
	
	public weaponFireType weaponType;
	
	public int guiSlot;
	
	public string[] upgradeDescription;
	
	public iconType upgradeDescIconType01;
	
	public float[] upgradeDescIconInfo01;
	
	public iconType upgradeDescIconType02;
	
	public float[] upgradeDescIconInfo02;
	
	public iconType upgradeDescIconType03;
	
	public float[] upgradeDescIconInfo03;
	
	public iconType upgradeDescIconType04;
	
	public float[] upgradeDescIconInfo04;
	
	public bool notUpgradable = false;
	
	public int[] upgradeCost;
	
	internal int maxLevel;
	
	/// <summary>
	/// fc_ui_drop_target rejects a drop while this is false, and it is false by default.
	/// </summary>
	internal bool weaponPurchased = false;
	
	public string superTitle = "Super Title";
	
	public string superDescription = "Description";
	
	public string[] superUpgradeDescription;
	
	public bool ammoAvailable = false;
	
	public string ammoTitle = string.Empty;
	
	protected int ammoCurrentCount;
	
	public int ammoMaxCount = 0;
	
	public string ammoOneDesc;
	
	public int ammoOneAmount = 0;
	
	public int ammoOneCost = 0;
	
	public string ammoFullDesc;
	
	public skinType skin = skinType.NULL;
	
	public virtual void Awake() {
		// Find returns null when no active object has this name, and the GetComponent call on the
		// next line then throws.
		UIScriptManagerGO = GameObject.Find("UIScriptManager");
		UIScriptManagerScript = (fc_ui)UIScriptManagerGO.GetComponent("fc_ui");
	}
	
	public virtual void OnEnable() {
	}
	
	public virtual System.Collections.IEnumerator CleanupUI() {
		// The base version has no steps, so starting it as a coroutine ends at once.
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual void OnClick() {
		UIScriptManagerScript.mainloopScript.PlayUISound(uiSound.SELECT);
		UIScriptManagerScript.SetActiveStoreItem(mtxName, this.gameObject);
	}
}
