// The store of the game scenes (the build panel fc_ui drives): its item lists and the kids' weapon slots.
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		static void Store(fc_ui ui, fc_mainloop main)
		{
			ui.player1WeaponList = StoreList(ui, "scrollList01", Player1Weapons, 1, out ui.scrollList01);
			ui.player2WeaponList = StoreList(ui, "scrollList02", Player2Weapons, 2, out ui.scrollList02);
			ui.defautWeaponPlayer1 = ui.player1WeaponList[0];
			ui.defautWeaponPlayer2 = ui.player2WeaponList[0];
			string[] slots = { "weaponSelectInP101GO", "weaponSelectInP102GO", "weaponSelectInP201GO", "weaponSelectInP202GO" };
			fc_ui_slotomatic[] slotScripts = new fc_ui_slotomatic[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject slot = Obj(slots[i], ui.gameObject);
				Add<UIButton>(slot);
				slotScripts[i] = Add<fc_ui_slotomatic>(slot);
				slotScripts[i].characterNumber = i / 2 + 1;
				slotScripts[i].slot = i % 2;
				typeof(fc_ui).GetField(slots[i]).SetValue(ui, slot);
			}
			for (int i = 0; i < 4; i++)
			{
				slotScripts[i].otherSlotScript = slotScripts[i ^ 1];
				Fill(slotScripts[i]);
			}
			string[] drops = { "weaponDroppedInP101GO", "weaponDroppedInP102GO", "weaponDroppedInP201GO", "weaponDroppedInP202GO" };
			fc_ui_drop_target[] dropScripts = new fc_ui_drop_target[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject drop = Obj(drops[i], ui.gameObject);
				Add<UIButton>(drop);
				dropScripts[i] = Add<fc_ui_drop_target>(drop);
				dropScripts[i].playerPosition = i / 2 + 1;
				dropScripts[i].weaponSlotPosition = i % 2;
				dropScripts[i].UIScriptManagerScript = ui;
				typeof(fc_ui).GetField(drops[i]).SetValue(ui, drop);
			}
			for (int i = 0; i < 4; i++)
			{
				dropScripts[i].oppositeWeaponDrop = dropScripts[i ^ 1];
				Fill(dropScripts[i]);
			}
		}

		static fc_ui_icon_prefab[] StoreList(fc_ui ui, string listName, (string id, Type script)[] items, int player, out UIScrollList list)
		{
			list = Make<UIScrollList>(listName, ui.gameObject);
			fc_ui_icon_prefab[] icons = new fc_ui_icon_prefab[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				GameObject item = Obj(items[i].id + "_icon", list.gameObject);
				Add<UIListItem>(item);
				fc_ui_icon_weapon_prefab icon = Add<fc_ui_icon_weapon_prefab>(item);
				icon.mtxName = items[i].id;
				icon.title = items[i].id;
				icon.guiSlot = i;
				icon.weaponType = player == 1 ? weaponFireType.TOSS : weaponFireType.LOB;
				Fill(icon);
				icons[i] = icon;
			}
			return icons;
		}
	}
}
