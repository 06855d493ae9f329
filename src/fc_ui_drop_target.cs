/*
 * Lets a HUD weapon slot take dropped weapon icons, assign the weapon to one of two player
 * characters, and save the choice in PlayerPrefs. A drop, or the AddWeaponToSlot coroutine, first
 * runs ClearWeaponSlots to empty the player's other slot when it holds the same weapon name. It
 * then equips the character and updates the fc_ui slot display. Both paths store the list object
 * and tab so a later click can reselect that icon, unless equipMode sends the click to the fc_ui
 * equip flow instead.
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
public partial class fc_ui_drop_target : MonoBehaviour {
	
	public GameObject hudGO;
	
	/// <summary>
	/// Only 1 or 2 are mapped to a character; this value also forms the p1 or p2 prefix of the
	/// PlayerPrefs keys.
	/// </summary>
	public int playerPosition;
	
	/// <summary>
	/// Zero-based slot index that the PlayerPrefs key shows one-based: slot 0 of player 1 is saved
	/// as p1_slot1.
	/// </summary>
	public int weaponSlotPosition;
	
	public fc_ui UIScriptManagerScript;
	
	/// <summary>
	/// Stays null until a drop or AddWeaponToSlot sets it, so until then OnClick does nothing
	/// outside equip mode.
	/// </summary>
	internal IUIListObject uiListObject;
	
	protected int tabNumber;
	
	public fc_ui_drop_target oppositeWeaponDrop;
	
	internal bool equipMode;
	
	public fc_ui_drop_target() {
		tabNumber = 0;
	}
	
	public virtual void OnEZDragDrop(EZDragDropParams parms) {
		if ((parms.evt == EZDragDropEvent.Dropped)) {
			((IEZDragDrop)parms.dragObj).DropHandled = false;
			fc_ui_icon_prefab droppedIcon = (fc_ui_icon_prefab)parms.dragObj.transform.GetComponent("fc_ui_icon_prefab");
			// The drop is ignored if the weapon is unpurchased or if the enum's integer value is
			// not this slot's player number.
			if (droppedIcon.weaponPurchased == false) {
				return;
			}
			if ((int)droppedIcon.weaponType != playerPosition) {
				return;
			}
			// The other slot is emptied before this slot is filled, so one weapon name is never
			// shown in both slots.
			ClearWeaponSlots(droppedIcon);
			// For example, player 2 at weaponSlotPosition 1 with guiSlot 4 writes key p2_slot2 =
			// 4.
			PlayerPrefs.SetInt(("p" + playerPosition + "_slot" + (weaponSlotPosition + 1)), droppedIcon.guiSlot);
			GameObject characterGO = null;
			if ((playerPosition == 1)) {
				characterGO = UIScriptManagerScript.mainloopScript.character1;
			} else if ((playerPosition == 2)) {
				characterGO = UIScriptManagerScript.mainloopScript.character2;
			}
			fc_character character = (fc_character)characterGO.GetComponent("fc_character");
			character.AddWeapon(droppedIcon.mtxName, weaponSlotPosition);
			character.StartCoroutine_Auto(character.SetWeaponSlot(weaponSlotPosition));
			UIScriptManagerScript.SetWeaponInSlot(playerPosition, weaponSlotPosition, droppedIcon.mtxName, droppedIcon.weaponIconGO);
			// The icon and the active tab are kept so that OnClick can reselect this icon later.
			uiListObject = (IUIListObject)parms.dragObj;
			tabNumber = UIScriptManagerScript.GetActiveTab();
		}
	}
	
	public virtual void OnClick() {
		if (equipMode) {
			// Player 1 slot 0 and player 2 slot 1 use EquipWeaponLeft; every other pair uses
			// EquipWeaponRight.
			if ((((playerPosition == 1) 
						&& (weaponSlotPosition == 0)) 
						|| ((playerPosition == 2) 
						&& (weaponSlotPosition == 1)))) {
				UIScriptManagerScript.EquipWeaponLeft();
			} else {
				UIScriptManagerScript.EquipWeaponRight();
			}
			UIScriptManagerScript.WeaponWasEquipped();
		} else if ((!RuntimeServices.EqualityOperator(uiListObject, null))) {
			UIScriptManagerScript.SwitchToSelectedIcon(uiListObject, tabNumber);
			GameObject characterGO = null;
			if ((playerPosition == 1)) {
				characterGO = UIScriptManagerScript.mainloopScript.character1;
			} else if ((playerPosition == 2)) {
				characterGO = UIScriptManagerScript.mainloopScript.character2;
			}
			fc_character character = (fc_character)characterGO.GetComponent("fc_character");
			character.StartCoroutine_Auto(character.SetWeaponSlot(weaponSlotPosition));
		}
	}
	
	/// <summary>
	/// Checks only the same player's other slot: if its stored name matches the incoming weapon,
	/// that slot is cleared and its key is set to a fixed value (7 for player 1, 6 for player 2).
	/// This slot is cleared at the end whatever the checks found.
	/// </summary>
	public virtual void ClearWeaponSlots(fc_ui_icon_prefab weaponPrefab) {
		if ((playerPosition == 1)) {
			if ((weaponSlotPosition == 0)) {
				if ((weaponPrefab.mtxName == UIScriptManagerScript.weaponDroppedInP102Mtx)) {
					UIScriptManagerScript.ClearWeaponInSlot(1, 1);
					PlayerPrefs.SetInt("p1_slot2", 7);
				}
			} else if ((weaponSlotPosition == 1)) {
				if ((weaponPrefab.mtxName == UIScriptManagerScript.weaponDroppedInP101Mtx)) {
					UIScriptManagerScript.ClearWeaponInSlot(1, 0);
					PlayerPrefs.SetInt("p1_slot1", 7);
				}
			}
		} else if ((playerPosition == 2)) {
			if ((weaponSlotPosition == 0)) {
				if ((weaponPrefab.mtxName == UIScriptManagerScript.weaponDroppedInP202Mtx)) {
					UIScriptManagerScript.ClearWeaponInSlot(2, 1);
					PlayerPrefs.SetInt("p2_slot2", 6);
				}
			} else if ((weaponSlotPosition == 1)) {
				if ((weaponPrefab.mtxName == UIScriptManagerScript.weaponDroppedInP201Mtx)) {
					UIScriptManagerScript.ClearWeaponInSlot(2, 0);
					PlayerPrefs.SetInt("p2_slot1", 6);
				}
			}
		}
		UIScriptManagerScript.ClearWeaponInSlot(playerPosition, weaponSlotPosition);
	}
	
	/// <summary>
	/// Assigns a weapon without a drag by switching to the player's tab (1 or 2) and fetching the
	/// item at listSlot from that tab's scroll list; it writes no slot key of its own beyond what
	/// ClearWeaponSlots does.
	/// </summary>
	public virtual System.Collections.IEnumerator AddWeaponToSlot(fc_ui_icon_prefab weaponPrefab, int listSlot) {
		ClearWeaponSlots(weaponPrefab);
		fc_character characterScript = null;
		if ((playerPosition == 1)) {
			characterScript = UIScriptManagerScript.mainloopScript.character1Script;
			tabNumber = 1;
			UIScriptManagerScript.SetActiveTab(tabNumber);
			// The item is fetched on the next frame, after SetActiveTab has run.
			yield return null;
			uiListObject = UIScriptManagerScript.scrollList01.GetItem(listSlot);
		} else if ((playerPosition == 2)) {
			characterScript = UIScriptManagerScript.mainloopScript.character2Script;
			tabNumber = 2;
			UIScriptManagerScript.SetActiveTab(tabNumber);
			yield return null;
			uiListObject = UIScriptManagerScript.scrollList02.GetItem(listSlot);
		}
		@global.DebugLog(RuntimeServices.op_Addition("list index : ", uiListObject.Index), (int)debugLog.HUD);
		characterScript.AddWeapon(weaponPrefab.mtxName, weaponSlotPosition);
		characterScript.StartCoroutine_Auto(characterScript.SetWeaponSlot(weaponSlotPosition));
		UIScriptManagerScript.SetWeaponInSlot(playerPosition, weaponSlotPosition, weaponPrefab.mtxName, weaponPrefab.weaponIconGO);
	}
}
