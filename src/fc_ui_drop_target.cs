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
	
	public int playerPosition;
	
	public int weaponSlotPosition;
	
	public fc_ui UIScriptManagerScript;
	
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
			fc_ui_icon_prefab a = (fc_ui_icon_prefab)((fc_ui_icon_prefab)parms.dragObj.transform.GetComponent("fc_ui_icon_prefab"));
			if ((a.weaponPurchased == false)) {
				return;
			}
			if ((((int)a.weaponType) != playerPosition)) {
				return;
			}
			ClearWeaponSlots(a);
			PlayerPrefs.SetInt(("p" + playerPosition + "_slot" + (weaponSlotPosition + 1)), a.guiSlot);
			GameObject b = null;
			if ((playerPosition == 1)) {
				b = UIScriptManagerScript.mainloopScript.character1;
			} else if ((playerPosition == 2)) {
				b = UIScriptManagerScript.mainloopScript.character2;
			}
			fc_character g = (fc_character)((fc_character)b.GetComponent("fc_character"));
			g.AddWeapon(a.mtxName, weaponSlotPosition);
			g.StartCoroutine_Auto(g.SetWeaponSlot(weaponSlotPosition));
			UIScriptManagerScript.SetWeaponInSlot(playerPosition, weaponSlotPosition, a.mtxName, a.weaponIconGO);
			uiListObject = (IUIListObject)((IUIListObject)parms.dragObj);
			tabNumber = UIScriptManagerScript.GetActiveTab();
		}
	}
	
	public virtual void OnClick() {
		if (equipMode) {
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
			GameObject a = null;
			if ((playerPosition == 1)) {
				a = UIScriptManagerScript.mainloopScript.character1;
			} else if ((playerPosition == 2)) {
				a = UIScriptManagerScript.mainloopScript.character2;
			}
			fc_character b = (fc_character)((fc_character)a.GetComponent("fc_character"));
			b.StartCoroutine_Auto(b.SetWeaponSlot(weaponSlotPosition));
		}
	}
	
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
	
	public virtual System.Collections.IEnumerator AddWeaponToSlot(fc_ui_icon_prefab weaponPrefab, int listSlot) {
		ClearWeaponSlots(weaponPrefab);
		fc_character tmpPlayerScript = null;
		if ((playerPosition == 1)) {
			tmpPlayerScript = UIScriptManagerScript.mainloopScript.character1Script;
			tabNumber = 1;
			UIScriptManagerScript.SetActiveTab(tabNumber);
			yield return null;
			uiListObject = UIScriptManagerScript.scrollList01.GetItem(listSlot);
		} else if ((playerPosition == 2)) {
			tmpPlayerScript = UIScriptManagerScript.mainloopScript.character2Script;
			tabNumber = 2;
			UIScriptManagerScript.SetActiveTab(tabNumber);
			yield return null;
			uiListObject = UIScriptManagerScript.scrollList02.GetItem(listSlot);
		}
		@global.DebugLog(RuntimeServices.op_Addition("list index : ", uiListObject.Index), 4);
		tmpPlayerScript.AddWeapon(weaponPrefab.mtxName, weaponSlotPosition);
		tmpPlayerScript.StartCoroutine_Auto(tmpPlayerScript.SetWeaponSlot(weaponSlotPosition));
		UIScriptManagerScript.SetWeaponInSlot(playerPosition, weaponSlotPosition, weaponPrefab.mtxName, weaponPrefab.weaponIconGO);
	}
	
	public virtual void Main() {
	}
}
