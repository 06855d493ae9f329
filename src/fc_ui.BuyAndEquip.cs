using UnityEngine;
using System.Collections;
using System;

public partial class fc_ui : MonoBehaviour
{
	/// <summary>
	/// The item must be below its max level and not store-locked. Otherwise the click does nothing,
	/// not even the not-enough-gold panel.
	/// </summary>
	public virtual void BuyCurrentItem()
	{
		// Is it Unlocked && Is it above level 0 && more then current item
		if(selectedStoreItem_source.maxLevel > @global.GetUnlockLevelSlot((int)selectedStoreItem_source.itemLevel) && 
			selectedStoreItem_source.itemLevel != unlocklevel.STORE_LOCKED)
		{
			int tmpCurrentGold = PlayerPrefs.GetInt("total_gold");
			// Gold is read from PlayerPrefs, not from the stat tracker, so it reflects earlier
			// store spending.
			if(tmpCurrentGold - selectedStoreItem_cost >= 0)
			{		// do we have enough gold
				mainloopScript.PlayUISound(uiSound.PURCHASE);		// Purchase sound
				if(selectedStoreItem_source.itemLevel == unlocklevel.STORE_UNLOCKED && selectedStoreItem_source.ammoMaxCount > 0)
					// Set the previous unused item ammo to half max
					@global.SetAllPrefs(selectedStoreItem + "_ammo", (Mathf.CeilToInt(selectedStoreItem_source.ammoMaxCount / 2)));

				// Level Up this item in the PlayerPrefs
				@global.SetAllPrefs(selectedStoreItem + "_level", (PlayerPrefs.GetInt(selectedStoreItem + "_level")) + 1);

				// Sotre an update to our total_gold value in the PlayerPrefs
				@global.SetAllPrefs("total_gold", (tmpCurrentGold - selectedStoreItem_cost));

				// Keep track of the total spent on Powerups or Weapons, for Fortress Guardian calcs
				if(selectedStoreItem_source.turnOffEquipButtons)  // This is the BOOL for pauseMenu, etc.
					@global.SetAllPrefs("totalSpent_powerups", (PlayerPrefs.GetInt("totalSpent_powerups")) + selectedStoreItem_cost); 
				else 
					@global.SetAllPrefs("totalSpent_weapons", (PlayerPrefs.GetInt("totalSpent_weapons")) + selectedStoreItem_cost);

				// UI updates
				BuildPanel_UpdateGold(tmpCurrentGold - selectedStoreItem_cost);				// Update currency GUI
				// The level is written first so the refresh shows the new level and price.
				selectedStoreItem_source.OnEnable();			// Call the OnEnable
				selectedStoreItem_source.OnClick();			// Call the OnClick, reselecting updates the GUI
				
				// If we've just unlocked and it is a weapon, equip it automatically
				if (selectedStoreItem_source.itemLevel == unlocklevel.OWNED_LEVEL_0)
					EquipWeaponMainButton();
				else
				{
					if (StoreItemNotEquipped())
						EquipWeaponMainButton();
				}

				// This logs the level after the purchase.
				FlurryLog_BuyItem(selectedStoreItem, selectedStoreItem_source.itemLevel.ToString(), 0);
			}
			else NotEnoughGold();
		}
	}
	
	public virtual void BuyCurrentItem_AmmoOne()
	{
		int tmpCurrentGold = PlayerPrefs.GetInt("total_gold");
		// When ammo is already full, nothing happens, even if there is enough gold.
		if(tmpCurrentGold - selectedStoreItem_ammoCost >= 0 && selectedStoreItem_currentAmmo < selectedStoreItem_maxAmmo)
		{		// do we have enough gold
			mainloopScript.PlayUISound(uiSound.PURCHASE);		// Purchase sound
			// Now we don't set AMMO from the store, we add ammo to it!
			selectedStoreItem_currentAmmo = selectedStoreItem_currentAmmo + selectedStoreItem_source.ammoOneAmount; // We're Adding instead of setting, so it caps at max below
			// Ammo is added and then capped, but the full price is still charged. For example, 8
			// of max 10 plus 5 becomes 10.
			if(selectedStoreItem_currentAmmo > selectedStoreItem_maxAmmo) selectedStoreItem_currentAmmo = selectedStoreItem_maxAmmo;
			@global.SetAllPrefs(selectedStoreItem + "_ammo", selectedStoreItem_currentAmmo);
			
			// Sotre an update to our total_gold value in the PlayerPrefs
			@global.SetAllPrefs("total_gold", (tmpCurrentGold - selectedStoreItem_ammoCost));
			
			// Keep track of the total spent on Ammo in global, for Fortress Guardian calcs
			@global.SetAllPrefs("totalSpent_ammo", (PlayerPrefs.GetInt("totalSpent_ammo")) + selectedStoreItem_ammoCost);

			// UI updates
			BuildPanel_UpdateGold(tmpCurrentGold - selectedStoreItem_ammoCost);	// Update currency GUI
			// character2Script must exist, because it is called for every ammo purchase.
			mainloopScript.character2Script.UpdateAmmoStatus();
			selectedStoreItem_source.OnEnable();	// Call the OnEnable
			selectedStoreItem_source.OnClick();	// Call the OnClick, reselecting updates the GUI
			
			FlurryLog_BuyItem(selectedStoreItem + "_ammo", selectedStoreItem_source.ammoOneAmount.ToString(), 1);
		}
		else if(tmpCurrentGold - selectedStoreItem_ammoCost < 0) NotEnoughGold();
	}
	
	public virtual void BuyCurrentItem_AmmoFull()
	{
		int tmpCurrentGold = PlayerPrefs.GetInt("total_gold");
		if(tmpCurrentGold - selectedStoreItem_ammoCostFull >= 0 && selectedStoreItem_currentAmmo < selectedStoreItem_maxAmmo)
		{		// do we have enough gold
			// This must be computed before the ammo is overwritten. For example, max 20 and
			// current 5 logs 15.
			int ammoDifferenceForFlurry = selectedStoreItem_maxAmmo - selectedStoreItem_currentAmmo;
			mainloopScript.PlayUISound(uiSound.PURCHASE);		// Purchase sound
			selectedStoreItem_currentAmmo = selectedStoreItem_maxAmmo;
			@global.SetAllPrefs(selectedStoreItem + "_ammo", selectedStoreItem_currentAmmo);
			
			// Sotre an update to our total_gold value in the PlayerPrefs
			@global.SetAllPrefs("total_gold", (tmpCurrentGold - selectedStoreItem_ammoCostFull));
			
			// Keep track of the total spent on Ammo in global, for Fortress Guardian calcs
			@global.SetAllPrefs("totalSpent_ammo", (PlayerPrefs.GetInt("totalSpent_ammo")) + selectedStoreItem_ammoCostFull);
			
			
			// UI updates
			BuildPanel_UpdateGold(tmpCurrentGold - selectedStoreItem_ammoCostFull);	// Update currency GUI
			mainloopScript.character2Script.UpdateAmmoStatus();
			selectedStoreItem_source.OnEnable();	// Call the OnEnable
			selectedStoreItem_source.OnClick();	// Call the OnClick, reselecting updates the GUI
			
			FlurryLog_BuyItem(selectedStoreItem + "_ammo", ammoDifferenceForFlurry.ToString(), 2);

		}
		else if(tmpCurrentGold - selectedStoreItem_ammoCostFull < 0) NotEnoughGold();
	}
	
	public virtual void NotEnoughGold()
	{
		StoreItemDescription_Off();
		StoreItemCharacterGO_Off();
		StoreItemAmmoGO_Off();
		StoreItemSuperGO_Off();
		StoreItemQuantityDescription_Off();
		
		// The item panels are replaced with the gold purchase panel.
		StoreGoldGO_On("Purchase Gold", greeCoin01, @global.coinValue_01,
				greeCoin02, @global.coinValue_02,
				greeCoin03, @global.coinValue_03,
				greeCoin04, @global.coinValue_04,
				greeCoin05, @global.coinValue_05,
				greeCoin06, @global.coinValue_06,
				"$");
	}
	
	public virtual void UpdateAmmoCountP2(int slot, int count)
	{
		if (slot == 0)
			inGameWeaponSlotP201Ammo.Text = count.ToString();
		else if (slot == 1)
			inGameWeaponSlotP202Ammo.Text = count.ToString();
	}
	
	public virtual void ClearWeaponsInSlotsCount()
	{
		Debug.Break();
		weaponDroppedInP101 = false;
		weaponDroppedInP102 = false;
		weaponDroppedInP201 = false;
		weaponDroppedInP202 = false;
	}
	
	/// <summary>
	/// Callers must pass playerNum 1 or 2 and weaponPosition 0 or 1. Otherwise nothing is created,
	/// and the training step below dereferences the missing icon.
	/// </summary>
	public virtual void SetWeaponInSlot(int playerNum, int weaponPosition, string mtxName, GameObject iconGO)
	{
		GameObject iconPrefabInGamePrefab = null;
		GameObject iconPrefabInStorePrefab = null;
		
		// Player 1
		if (playerNum == 1)
		{		

				
			// Slot 0
			if (weaponPosition == 0)
			{
				weaponDroppedInP101 = true;
				weaponDroppedInP101Mtx = mtxName;
				
				// Store Icon Prefab
				iconPrefabInStorePrefab = (GameObject)Instantiate(iconGO, weaponSelectInP101GO.gameObject.transform.position + (Vector3.forward * 1f), weaponSelectInP101GO.gameObject.transform.rotation);
				iconPrefabInStorePrefab.transform.parent = weaponSelectInP101GO.gameObject.transform;
				iconPrefabInStorePrefab.gameObject.active = false;
				
				// Show Equipped Prefab
				iconPrefabInGamePrefab = (GameObject)Instantiate(iconGO, weaponDroppedInP101GO.gameObject.transform.position + (Vector3.forward * 1f), weaponDroppedInP101GO.gameObject.transform.rotation);
				iconPrefabInGamePrefab.transform.parent = weaponDroppedInP101GO.gameObject.transform;
			}	
			
			// Slot 1
			else if (weaponPosition == 1)
			{
				weaponDroppedInP102 = true;
				weaponDroppedInP102Mtx = mtxName;
				
				// Store Icon Prefab
				iconPrefabInStorePrefab = (GameObject)Instantiate(iconGO, weaponSelectInP102GO.gameObject.transform.position + (Vector3.forward * 1f), weaponSelectInP102GO.gameObject.transform.rotation);
				iconPrefabInStorePrefab.transform.parent = weaponSelectInP102GO.gameObject.transform;
				iconPrefabInStorePrefab.gameObject.active = false;
				
				// Show Equipped Prefab
				iconPrefabInGamePrefab = (GameObject)Instantiate(iconGO, weaponDroppedInP102GO.gameObject.transform.position  + (Vector3.forward * 1f), weaponDroppedInP102GO.gameObject.transform.rotation);
				iconPrefabInGamePrefab.transform.parent = weaponDroppedInP102GO.gameObject.transform;
			}
				
		} // END P1
		
		// Player 2
		else if (playerNum == 2)
		{		

			// Slot 0
			if (weaponPosition == 0)
			{
				weaponDroppedInP201 = true;
				weaponDroppedInP201Mtx = mtxName;
				
				// Store Icon Prefab
				iconPrefabInStorePrefab = (GameObject)Instantiate(iconGO, weaponSelectInP201GO.gameObject.transform.position + (Vector3.forward * 1f), weaponSelectInP201GO.gameObject.transform.rotation);
				iconPrefabInStorePrefab.transform.parent = weaponSelectInP201GO.gameObject.transform;
				iconPrefabInStorePrefab.gameObject.active = false;
				
				// Show Equipped Prefab
				iconPrefabInGamePrefab = (GameObject)Instantiate(iconGO, weaponDroppedInP201GO.gameObject.transform.position + (Vector3.forward * 1f), weaponDroppedInP201GO.gameObject.transform.rotation);
				iconPrefabInGamePrefab.transform.parent = weaponDroppedInP201GO.gameObject.transform;
			}	
			
			// Slot 1
			else if (weaponPosition == 1)
			{
				weaponDroppedInP202 = true;
				weaponDroppedInP202Mtx = mtxName;
				
				// Store Icon Prefab
				iconPrefabInStorePrefab = (GameObject)Instantiate(iconGO, weaponSelectInP202GO.gameObject.transform.position + (Vector3.forward * 1f), weaponSelectInP202GO.gameObject.transform.rotation);
				iconPrefabInStorePrefab.transform.parent = weaponSelectInP202GO.gameObject.transform;
				iconPrefabInStorePrefab.gameObject.active = false;
				
				// Show Equipped Prefab
				iconPrefabInGamePrefab = (GameObject)Instantiate(iconGO, weaponDroppedInP202GO.gameObject.transform.position + (Vector3.forward * 1f), weaponDroppedInP202GO.gameObject.transform.rotation);
				iconPrefabInGamePrefab.transform.parent = weaponDroppedInP202GO.gameObject.transform;
			}
				
		} // END P2
		

		
		// In training the icon is only hidden, and the play button is left unchanged.
		if(mainloopScript.levelType == levelLoadType.TRAINING)
			iconPrefabInGamePrefab.active = false;  // hide the in game weapon, only give it once they've cancelled the training
		
		if (mainloopScript.levelType != levelLoadType.TRAINING)
			PlayButtonOn_On(false);
	}
	
	public virtual void ClearWeaponInSlot(int clearPlayerNum, int clearWeaponPosition) // this requires booleans wrapping around it, when? onquit, go to next mtx
	{
		fc_ui_drop_target dropScript = null;

		if (clearPlayerNum == 1)
		{
			// Slot 0
			if (clearWeaponPosition == 0)
			{
				weaponDroppedInP101 = false;
				weaponDroppedInP101Mtx = String.Empty;
				
				// Unity defers Destroy to the end of the frame, so destroying children while
				// enumerating them here is fine.
				foreach(Transform child in weaponDroppedInP101GO.transform)
				{		// clear all Icons from the in game Weapon Select Drop Target
					Destroy(child.gameObject);
				}

				foreach(Transform child in weaponSelectInP101GO.transform)
				{		// clear all Icons from the store Weapon Select Drop Target
					Destroy(child.gameObject);
				}
				
				// Clear Active in script also
				dropScript = weaponDroppedInP101GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
				
				// Both the icons and the character's weapon are cleared.
				mainloopScript.character1Script.ClearWeapon(0);
			}
			
			// Slot 1
			else if (clearWeaponPosition == 1)
			{
				weaponDroppedInP102 = false;
				weaponDroppedInP102Mtx = String.Empty;
				
				foreach(Transform child in weaponDroppedInP102GO.transform)
				{		// clear all Icons from the in game Weapon Select Drop Target
					Destroy(child.gameObject);
				}
				
				foreach(Transform child in weaponSelectInP102GO.transform)
				{		// clear all Icons from the store Weapon Select Drop Target
					Destroy(child.gameObject);
				}
				
				// Clear Active in script also
				dropScript = weaponDroppedInP102GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
				
				mainloopScript.character1Script.ClearWeapon(1);
			}
				
		}// END PLAYER 1 
		
		// Player 2
		else if (clearPlayerNum == 2)
		{
			// Slot 0
			if (clearWeaponPosition == 0)
			{
				weaponDroppedInP201 = false;
				weaponDroppedInP201Mtx = String.Empty;
				
				foreach(Transform child in weaponDroppedInP201GO.transform)
				{		// clear all Icons from the in game Weapon Select Drop Target
					Destroy(child.gameObject);
				}
				
				foreach(Transform child in weaponSelectInP201GO.transform)
				{		// clear all Icons from the store Weapon Select Drop Target
					Destroy(child.gameObject);
				}
				
				// Clear ammo count
				UpdateAmmoCountP2(0, 0);
				
				// Clear Active in script also
				dropScript = weaponDroppedInP201GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
				
				mainloopScript.character2Script.ClearWeapon(0);
			}
			
			// Slot 1
			else if (clearWeaponPosition == 1)
			{
				weaponDroppedInP202 = false;
				weaponDroppedInP202Mtx = String.Empty;
				
				foreach(Transform child in weaponDroppedInP202GO.transform)
				{		// clear all Icons from the in game Weapon Select Drop Target
					Destroy(child.gameObject);
				}
				
				foreach(Transform child in weaponSelectInP202GO.transform)
				{		// clear all Icons from the store Weapon Select Drop Target
					Destroy(child.gameObject);
				}
				
				UpdateAmmoCountP2(1, 0);
				
				// Clear Active in script also
				dropScript = weaponDroppedInP202GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
				
				mainloopScript.character2Script.ClearWeapon(1);
			}
				
		} // END PLAYER 2
		
		// Only the drop target of the slot just cleared is reset. Any other arguments leave every
		// slot untouched.
		if (dropScript != null)
			dropScript.uiListObject = null;
				
	} // END ClearWeaponInSlot()
	
	
	/////////////////////////
	// Weapon Oneshots
	/////////////////////////
	
	
	
	public virtual System.Collections.IEnumerator OneShotPanels_On()
	{		
		// SET CHEST ITEMS
		if (oneshotManager.guardianAvailible > 0)
		{
			// Each chest item shows only while its count is above zero. The third panel always
			// stays hidden.
			oneshotGuardian.SetActiveRecursively(true);
			oneshotGuardianQuantity.Text = oneshotManager.guardianAvailible.ToString();
		}
		else 
			oneshotGuardian.SetActiveRecursively(false);
		
		if (oneshotManager.defenseAvailible > 0)
		{
			oneshotDefense.SetActiveRecursively(true);
			oneshotDefenseQuantity.Text = oneshotManager.defenseAvailible.ToString();
		}
		else 
			oneshotDefense.SetActiveRecursively(false);
		
		oneshotExtra.SetActiveRecursively(false);
		
		// PLAY ANIMATION
		oneshotBaseGO.animation["ui_powerup_introAnimation"].speed = 1;
		oneshotBaseGO.animation.wrapMode = WrapMode.Once;
		oneshotBaseGO.animation.Play();
		// wait for the powerup POP on-screen animation to complete
		yield return StartCoroutine(WaitForAnimation(oneshotBaseGO, "ui_powerup_introAnimation"));
		
		// The panel stays on screen for five seconds after it pops in.
		yield return new WaitForSeconds(5);
		
		
		// The intro is played in reverse from its last frame to slide the panel away, and then
		// both items are hidden.
		oneshotBaseGO.animation["ui_powerup_introAnimation"].time = oneshotBaseGO.animation["ui_powerup_introAnimation"].length;
		oneshotBaseGO.animation["ui_powerup_introAnimation"].speed = -1;
		oneshotBaseGO.animation.wrapMode = WrapMode.Once;
		oneshotBaseGO.animation.Play();
		// wait for the powerup POP off-screen animation to complete
		yield return StartCoroutine(WaitForAnimation(oneshotBaseGO, "ui_powerup_introAnimation"));
		
		OneShotPanels_Off();
	}
	
	public virtual void OneShotPanels_Off()
	{
		// TURN OFF CHEST ITEMS
		oneshotGuardian.SetActiveRecursively(false);
		oneshotDefense.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator WaitForAnimation(GameObject animGO, string animName)
	{
		// One frame is skipped before polling, so a Play call in the same frame has registered.
		yield return null;
		while (animGO.animation.IsPlaying(animName)) 
		{
			yield return null;
		}
	}
	
	
	public virtual string GetCurrentLocationStage()
	{
		string tmpLocation = null;
		string tmpStage = null;
		
		// Outside a stage the level type stands in for the location, for example
		// "TRAINING_NO_STAGE".
		if (fc_mainloop.InstanceScript.currentStage == null)
		{
			tmpLocation = fc_mainloop.InstanceScript.levelType.ToString();
			tmpStage = "NO_STAGE";
		}
		else 
		{
			tmpLocation = fc_mainloop.InstanceScript.currentStageScript.locationType.ToString();
			tmpStage = fc_mainloop.InstanceScript.currentStageScript.myStage.ToString();
		}
		
		return (tmpLocation + "_" + tmpStage);
	}
	
	public virtual void PowerupButton01_Clicked()
	{
		// Powerups are ignored while a popup menu is open. The index passed to StartOneshot
		// selects the powerup.
		if (!mainloopScript.popupMenuOn)
		{
			oneshotManager.StartOneshot(1);
			oneshotGuardian.SetActiveRecursively(false);
			
			var properties = new System.Collections.Generic.Dictionary<string,string>();
			properties.Add("Guardian", GetCurrentLocationStage());
			FlurryAndroid.logEvent("OneShotGlobal", properties, false);
		}
	}
	
	public virtual void PowerupButton02_Clicked()
	{
		if (!mainloopScript.popupMenuOn)
		{
			oneshotManager.StartOneshot(0);
			oneshotDefense.SetActiveRecursively(false);
			
			var properties = new System.Collections.Generic.Dictionary<string,string>();
			properties.Add("ForwardDefense", GetCurrentLocationStage());
			FlurryAndroid.logEvent("OneShotGlobal", properties, false);
		}
	}
	
	public virtual void SuperFlurry()
	{
		var properties = new System.Collections.Generic.Dictionary<string,string>();
		properties.Add("Super", GetCurrentLocationStage());
		FlurryAndroid.logEvent("SuperGlobal", properties, false);
	}
	
	public virtual void PowerupButton03_Clicked()
	{

	}
	
	public virtual void FortGuardianUI_On()
	{
		fortGuardianGO.renderer.enabled = true;
	}
	
	public virtual void FortGuardianUI_Off()
	{
		fortGuardianGO.renderer.enabled = false;	
	}
	
	
	public virtual int GetActiveTab()
	{
		return activeTab;
	}
	
	public virtual void SetActiveTab(int tmpTab)
	{
		// The list view is rebuilt only when the tab actually changes.
		if (activeTab != tmpTab)
		{
			activeTab = tmpTab;
			StartCoroutine(UpdateListView());
		}
		
	}
	
	// the purpose of this is to change tabs and scroll to a specific item in any tab
	
	public virtual void SwitchToSelectedIcon(IUIListObject listObject, int tmpTab)
	{
		SetActiveTab(tmpTab);
		
		// Tabs 1 to 4 scroll and select the item. Any other tab only refreshes the icon.
		if (tmpTab == 1)			// Changing the selected item: scrollList01.SelectedItem
		{
			scrollList01.ScrollToItem(listObject, 1f);
			scrollList01.SelectedItem = listObject;
		}
		else if (tmpTab == 2)
		{
			scrollList02.ScrollToItem(listObject, 1f);
			scrollList02.SelectedItem = listObject;
		}
		else if (tmpTab == 3)
		{
			scrollList03.ScrollToItem(listObject, 1f);
			scrollList03.SelectedItem = listObject;
		}
		else if (tmpTab == 4)
		{
			scrollList04.ScrollToItem(listObject, 1f);
			scrollList04.SelectedItem = listObject;
		}
		
		// Updates the icon buttons information
		fc_ui_icon_prefab script = listObject.gameObject.GetComponent("fc_ui_icon_prefab") as fc_ui_icon_prefab;
		if (script != null)
			script.OnClick();
	}
	
	
	
	public virtual System.Collections.IEnumerator EquipPlayerWeapon(GameObject slotObj, fc_ui_icon_prefab storeWeaponScript, int weaponListSlot)
	{
		fc_ui_drop_target dropscript = slotObj.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
		// call the add weapon to the slot above
		yield return dropscript.StartCoroutine(dropscript.AddWeaponToSlot(storeWeaponScript, weaponListSlot));
	}
	
		
	public virtual System.Collections.IEnumerator EquipDefaultWeapons()
	{	
		// The saved slots are used once defaults have been applied. 7 marks an empty player 1
		// slot, and 6 an empty player 2 slot.
		if (PlayerPrefs.GetInt("weapons_equipped") != 0)
		{
			// Player1 
			int slot1Temp = PlayerPrefs.GetInt("p1_slot1");
			int slot2Temp = PlayerPrefs.GetInt("p1_slot2");
			
			// Check if the values are unset, -- 7 is no weapons,  6 is missing but bazooka is there
			if (slot1Temp != 7 || slot2Temp != 7)
			{
				// if there's no weapon in the right slot, make it in the left slot, if the left is empty make it in the right slot
				if (slot2Temp == 7 )
					yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP101GO, player1WeaponList[slot1Temp], slot1Temp));
				else if (slot1Temp == 7)
					yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP102GO, player1WeaponList[slot2Temp], slot2Temp));
				else
				{
					// The first slot is started without waiting, so both slots fill in parallel.
					// Only the second is awaited.
					StartCoroutine(EquipPlayerWeapon(weaponDroppedInP101GO, player1WeaponList[slot1Temp], slot1Temp));
					yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP102GO, player1WeaponList[slot2Temp], slot2Temp));
				}
			}
			
			slot1Temp = PlayerPrefs.GetInt("p2_slot1");
			slot2Temp = PlayerPrefs.GetInt("p2_slot2");
			// A frame passes between players so the player 1 slots settle before player 2 begins.
			yield return null;
			
			// Player2
			if (slot1Temp != 6 || slot2Temp != 6)
			{
				// if there's no weapon in the right slot, make it in the left slot, if the left is empty make it in the right slot
				if (slot2Temp == 6 )
					yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP201GO, player2WeaponList[slot1Temp], slot1Temp));
				else if (slot1Temp == 6)
					yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP202GO, player2WeaponList[slot2Temp], slot2Temp));
				else
				{
					StartCoroutine(EquipPlayerWeapon(weaponDroppedInP201GO, player2WeaponList[slot1Temp], slot1Temp));
					yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP202GO, player2WeaponList[slot2Temp], slot2Temp));
				}
			}
		}
		else // Equip the default slots for both players
		{	
			//Yield so the iconPrefab slots are in updated when store
			if (mainloopScript.character1.active)
			{
				StartCoroutine(EquipPlayerWeapon(weaponDroppedInP101GO, defautWeaponPlayer1, 0));
				yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP102GO, player1WeaponList[2], 2));
			}
			
			yield return null;
			
			if (mainloopScript.character2.active)
				yield return StartCoroutine(EquipPlayerWeapon(weaponDroppedInP201GO, defautWeaponPlayer2, 0));
			

			// These defaults are saved even when a character is inactive. p2_slot2 is written as
			// 6, so it loads as empty.
			PlayerPrefs.SetInt("p1_slot1", 0);	
			PlayerPrefs.SetInt("p1_slot2", 2);	
			PlayerPrefs.SetInt("p2_slot1", 0);	
			PlayerPrefs.SetInt("p2_slot2", 6);	
			
			// From now on the saved slots are used instead of the defaults.
			PlayerPrefs.SetInt("weapons_equipped", 1);	
		}
		
		// The in-game UI is unlocked only after every equip above has finished.
		mainloopScript.lockInGameUI = false;
	}
	
	
	public virtual bool SetWeaponSlotsToEquipMode()
	{
		fc_ui_drop_target Scriptweap1slot1 = null;
		fc_ui_drop_target Scriptweap1slot2 = null;
			
		// This local hides the field of the same name, and its value is recorded in debugTabStart.
		int activeTab = GetActiveTab();
		debugTabStart = activeTab;
		
		if (activeTab == 1)
		{
			Scriptweap1slot1 = weaponDroppedInP101GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
			Scriptweap1slot2 = weaponDroppedInP102GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
		}
		else if (activeTab == 2)
		{
			// For player 2 the pairing is swapped: the slot1 variable holds P202 and slot2 holds
			// P201.
			Scriptweap1slot2 = weaponDroppedInP201GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
			Scriptweap1slot1 = weaponDroppedInP202GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
		}
		
		if (activeTab == 1 || activeTab == 2)
		{
			// An empty slot is filled straight away without asking. True is returned only when
			// both slots are full and the player must pick one.
			if (Scriptweap1slot1.uiListObject == null)			// empty slot, equip this automatically
			{
				EquipWeaponLeft();
				return false;
			}
			else if (Scriptweap1slot2.uiListObject == null)
			{
				EquipWeaponRight();
				return false;
			}
			else
			{
				Scriptweap1slot1.equipMode = true;
				Scriptweap1slot2.equipMode = true;
				return true;
			}
		}
		
		@global.DebugLog("SetweaponSlot FAILED: wrong active tab found", (int)debugLog.HUD);
		return false;
	}
	
	public virtual void SetWeaponSlotsToSelectMode()
	{
		fc_ui_drop_target script = null;
		script = weaponDroppedInP101GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
		script.equipMode = false;
		script = weaponDroppedInP102GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
		script.equipMode = false;
		script = weaponDroppedInP201GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
		script.equipMode = false;
		script = weaponDroppedInP202GO.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
		script.equipMode = false;	
	}
	
	public virtual void EquipWeaponMainButton()  // PRESSED FROM MAIN BUTTON
	{
		// The item panels are hidden and the question shown only when the player must choose a
		// slot.
		if (SetWeaponSlotsToEquipMode())
		{
			EquipButtonsOff();
			
			StoreItemDescription_Off();
			StoreItemCharacterGO_Off();
			StoreItemAmmoGO_Off();
			StoreItemSuperGO_Off();
			StoreItemQuantityDescription_Off();
			
			if (activeTab == 1)
			characterDropP1QuestionGO.SetActiveRecursively(true);
			else if (activeTab == 2)
			characterDropP2QuestionGO.SetActiveRecursively(true);
		}
	}
	
	public virtual void CancelEquip()
	{
		SetWeaponSlotsToSelectMode();
		characterDropP1QuestionGO.SetActiveRecursively(false);
		characterDropP2QuestionGO.SetActiveRecursively(false);
	}
	
	public virtual void WeaponWasEquipped()
	{
		SetWeaponSlotsToSelectMode();
		if (activeTab == 1)
			characterDropP1QuestionGO.SetActiveRecursively(false);
		else if (activeTab == 2)
			characterDropP2QuestionGO.SetActiveRecursively(false);	
		
		// The selected icon is clicked again so its panel reflects the new equip state.
		GameObject selectedIcon = GetActiveStoreItemGO();  // if selected disable and update activeicon
		if (selectedIcon != null)
		{
				fc_ui_icon_prefab script = selectedIcon.GetComponent("fc_ui_icon_prefab") as fc_ui_icon_prefab;
				if (script != null)										// if selected VVV
					script.OnClick();		// enable disabled sdelected script 
		}
	}
	
	public virtual void EquipWeaponLeft()
	{	
		mainloopScript.PlayUISound(uiSound.EQUIP);
		// The value stays 1 when the tab is neither 1 nor 2. In that case only the sound plays.
		equipLeft = 1;
		
		if (GetActiveTab() == 1)
		{
			equipLeft = 2;
			activeStoreItemSlot = selectedStoreItem_source.guiSlot;
			PlayerPrefs.SetInt("p1_slot1",  activeStoreItemSlot);
			StartCoroutine(EquipPlayerWeapon(weaponDroppedInP101GO, selectedStoreItem_source, activeStoreItemSlot));
		}
		else if (GetActiveTab() == 2)
		{
			// For player 2 the left button fills P202 and saves "p2_slot2", matching the swapped
			// pairing in SetWeaponSlotsToEquipMode.
			equipLeft = 3;
			activeStoreItemSlot = selectedStoreItem_source.guiSlot;
			PlayerPrefs.SetInt("p2_slot2", selectedStoreItem_source.guiSlot);
			StartCoroutine(EquipPlayerWeapon(weaponDroppedInP202GO, selectedStoreItem_source, activeStoreItemSlot));
		}
	}
	
	public virtual void EquipWeaponRight()
	{
		mainloopScript.PlayUISound(uiSound.EQUIP);
		equipRight = 1;
		
		if (GetActiveTab() == 1)
		{
			equipRight = 2;
			activeStoreItemSlot = selectedStoreItem_source.guiSlot;
			PlayerPrefs.SetInt("p1_slot2", selectedStoreItem_source.guiSlot);
			StartCoroutine(EquipPlayerWeapon(weaponDroppedInP102GO, selectedStoreItem_source, activeStoreItemSlot));
		}
		else if (GetActiveTab() == 2)
		{
			// For player 2 the right button fills P201 and saves "p2_slot1".
			equipRight = 3;
			activeStoreItemSlot = selectedStoreItem_source.guiSlot;
			PlayerPrefs.SetInt("p2_slot1", selectedStoreItem_source.guiSlot);
			StartCoroutine(EquipPlayerWeapon(weaponDroppedInP201GO, selectedStoreItem_source, activeStoreItemSlot));
		}
	}
}
