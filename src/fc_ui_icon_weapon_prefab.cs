/*
 * Store icon for a weapon. On enable it reads the saved level and ammo count from PlayerPrefs,
 * using keys built from mtxName. After the frame ends it shows the locked or new badge. A click
 * opens the buy or upgrade description, with the level's slot indexing every per-level cost,
 * description and icon-info array. Weapons with ammo above level 1 also get the ammo panel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_ui_icon_weapon_prefab : fc_ui_icon_prefab
{
	public fc_ui_icon_weapon_prefab() {
	}
	public override void Awake() {
		base.Awake();
		// This is the last valid index into upgradeCost, and OnClick checks it to see whether a
		// next upgrade exists; for example, four costs give maxLevel 3.
		maxLevel = upgradeCost.Length - 1;
	}
	public override void OnEnable() {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a weapon that was never saved reads
		// as level value 0.
		itemLevel = (unlocklevel)PlayerPrefs.GetInt(mtxName + "_level");
		if(ammoAvailable)
			ammoCurrentCount = PlayerPrefs.GetInt(mtxName + "_ammo");
			
		StartCoroutine(CleanupUI());
	}
	public override IEnumerator CleanupUI() {
		// The badges are switched only after the current frame has finished rendering, not during
		// OnEnable itself.
		yield return new WaitForEndOfFrame();
		// The locked level shows only the lock badge and the unlocked level shows only the new
		// badge; any other level hides both and counts as purchased.
		if(itemLevel == unlocklevel.STORE_LOCKED) {
			lockedItemGO.active = true;
			newItemGO.active = false;
		} else if(itemLevel == unlocklevel.STORE_UNLOCKED) {
			lockedItemGO.active = false;
		    newItemGO.active = true;
		} else {
			lockedItemGO.active = false;
		    newItemGO.active = false;
			// this weapon is purchased
			weaponPurchased = true;
		}
	}
	public override void OnClick() {
		base.OnClick();
		// The slot returned here indexes every per-level array used below.
		int index = global.GetUnlockLevelSlot((int)itemLevel);
		// Levels 0 and 1 offer Buy at upgradeCost[index]; with four costs, slot 2 offers Upgrade
		// at upgradeCost[3] with both levels' info, while slot 3 has no next entry, so it shows
		// cost 0 and an empty next description.
		if((int)itemLevel <= 1)
			UIScriptManagerScript.StoreItemDescription_On(this, title, description, string.Empty, upgradeDescription[index], false, "Buy", upgradeCost[index], (int)itemLevel,
				upgradeDescIconType01, upgradeDescIconType02, upgradeDescIconType03, upgradeDescIconType04,
				upgradeDescIconInfo01[index], upgradeDescIconInfo02[index], upgradeDescIconInfo03[index], upgradeDescIconInfo04[index], -1f, -1f, -1f, -1f);
		else if(maxLevel > index)
			UIScriptManagerScript.StoreItemDescription_On(this, title, description, upgradeDescription[index], upgradeDescription[(index+1)], true, "Upgrade", upgradeCost[(index+1)], (int)itemLevel,
				upgradeDescIconType01, upgradeDescIconType02, upgradeDescIconType03, upgradeDescIconType04,
				upgradeDescIconInfo01[index], upgradeDescIconInfo02[index], upgradeDescIconInfo03[index], upgradeDescIconInfo04[index],
				upgradeDescIconInfo01[(index+1)], upgradeDescIconInfo02[(index+1)], upgradeDescIconInfo03[(index+1)], upgradeDescIconInfo04[(index+1)]
			);
		else
			UIScriptManagerScript.StoreItemDescription_On(this, title, description, upgradeDescription[index], string.Empty, true, "Upgrade", 0, (int)itemLevel,
				upgradeDescIconType01, upgradeDescIconType02, upgradeDescIconType03, upgradeDescIconType04,
				upgradeDescIconInfo01[index], upgradeDescIconInfo02[index], upgradeDescIconInfo03[index], upgradeDescIconInfo04[index], -1f, -1f, -1f, -1f);
		// In every other case the ammo panel is switched off.
		if(ammoAvailable && (int)itemLevel > 1)
			UIScriptManagerScript.StoreItemAmmoGO_On(ammoTitle, ammoCurrentCount, ammoMaxCount, ammoOneDesc, ammoOneCost, ammoFullDesc, ammoOneAmount);
		else
			UIScriptManagerScript.StoreItemAmmoGO_Off();
	}
}
