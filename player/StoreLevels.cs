// The store of the game scenes (the build panel fc_ui drives): its four tabs of item lists with an icon for each item
// the code sells, the panels and buttons of the store, the kids' store drop targets and their in-game weapon slots.
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		/// <summary>An upgradable item: what it costs to buy (level 0) and each upgrade, and two stats per level.</summary>
		record Upgradable(string id, string title, string description, int[] cost, iconType stat1, float[] values1, iconType stat2 = iconType.ICON_NONE, float[] values2 = null)
		{
			public float[] Of(iconType stat) => stat1 == stat ? values1 : stat2 == stat ? values2 : null;
		}

		/// <summary>List 1, in the order of p1Weapons (the kid 1 weapons of fc_character.AddWeapon's Resources names).</summary>
		static readonly Upgradable[] storeWeapons =
		{
			new("weapon_toss", "Toss", "Throws a ball at the enemy you tap.", new[] { 0, 600, 1200, 2400 }, iconType.ICON_ATTACK, new[] { 2f, 3, 4, 5 }, iconType.ICON_RELOADSPEED, new[] { 1f, 1.2f, 1.5f, 2 }),
			new("weapon_supershot", "Super Shot", "A heavy shot that knocks enemies back.", new[] { 1000, 1500, 3000 }, iconType.ICON_ATTACK, new[] { 4f, 5, 6 }, iconType.ICON_KNOCKBACK, new[] { 1f, 2, 3 }),
			new("weapon_splashgun", "Splash Gun", "Sprays a fan of shots.", new[] { 1000, 1500, 3000, 5000 }, iconType.ICON_ATTACKMULTI, new[] { 3f, 4, 5, 6 }, iconType.ICON_ATTACK, new[] { 2f, 2, 3, 3 }),
			new("weapon_cannon", "Cannon", "Big balls that burst where they land.", new[] { 1500, 2000, 4000 }, iconType.ICON_ATTACK, new[] { 5f, 7, 9 }, iconType.ICON_AOE, new[] { 1f, 2, 3 }),
			new("weapon_lasergun", "Laser Gun", "A beam through a line of enemies.", new[] { 3000, 4000, 8000 }, iconType.ICON_ATTACK, new[] { 3f, 4, 6 }, iconType.ICON_ATTACKMULTI, new[] { 3f, 4, 5 }),
			new("weapon_freeze", "Freeze Ray", "Freezes enemies where they stand.", new[] { 2500, 3500, 7000 }, iconType.ICON_ATTACK, new[] { 1f, 2, 3 }, iconType.ICON_FREEZE, new[] { 1f, 2, 3 }),
			new("weapon_rocket", "Rockets", "Rockets that blast an area.", new[] { 4000, 5000, 10000 }, iconType.ICON_ATTACK, new[] { 6f, 8, 10 }, iconType.ICON_AOE, new[] { 2f, 3, 4 }),
		};

		/// <summary>List 2, in the order of p2Weapons (kid 2's lobbed utilities), each with its ammo: max, per purchase, cost.</summary>
		static readonly (Upgradable item, int max, int amount, int cost)[] storeUtilities =
		{
			(new("utility_grenade", "Grenade", "A lobbed bomb that blasts an area.", new[] { 0, 1000, 2000 }, iconType.ICON_ATTACK, new[] { 3f, 4, 5 }, iconType.ICON_AOE, new[] { 1f, 2, 3 }), 25, 5, 100),
			(new("utility_instashield", "Insta-Shield", "Drops a blocker in the enemies' path.", new[] { 1200, 1800, 3600 }, iconType.ICON_HEALTH, new[] { 3f, 5, 8 }), 10, 1, 150),
			(new("utility_fearbomb", "Fear Bomb", "Scares enemies back where they came from.", new[] { 1000, 1500, 3000 }, iconType.ICON_FEAR, new[] { 1f, 2, 3 }), 20, 5, 120),
			(new("utility_mine", "Mine", "Blows up when an enemy steps on it.", new[] { 1500, 2000, 4000 }, iconType.ICON_ATTACK, new[] { 4f, 6, 8 }, iconType.ICON_AOE, new[] { 1f, 2, 3 }), 15, 5, 150),
			(new("utility_turret", "Turret", "Fires at enemies by itself.", new[] { 2500, 3500, 7000 }, iconType.ICON_ATTACK, new[] { 2f, 3, 4 }, iconType.ICON_RELOADSPEED, new[] { 1f, 1.5f, 2 }), 10, 1, 200),
			(new("utility_googrenade", "Goo Grenade", "Slows enemies in its goo.", new[] { 2000, 3000, 6000 }, iconType.ICON_SLOW, new[] { 1f, 2, 3 }), 25, 5, 150),
		};

		/// <summary>List 3: super charges (first: BuildPanel_On selects item 0 when the kid is out of them), one-shots,
		/// powerups and the scene's fort. Counted items: max, one's cost, a package's cost.</summary>
		static readonly (string id, string title, string description, int max, int one, int package)[] storeQuantities =
		{
			("supercharges", "Super Charges", "Hold kid 1 to charge a super shot.", 10, 500, 1200),
			("oneshot_guardian", "Fort Guardian", "Rebuilds a fort piece the moment it breaks.", 5, 1000, 2500),
			("oneshot_defense", "Forward Defense", "A wall far out on the field for one stage.", 5, 800, 2000),
		};
		static readonly Upgradable[] storePowerups =
		{
			new("powerup_attack", "Attack Boost", "Drops a boost to the kids' attack.", new[] { 0, 800, 1600, 3200 }, iconType.ICON_ATTACK, new[] { 2f, 3, 4, 5 }),
			new("powerup_cooldown", "Cooldown Boost", "Drops a boost to reload speed.", new[] { 0, 800, 1600, 3200 }, iconType.ICON_RELOADSPEED, new[] { 2f, 3, 4, 5 }),
			new("powerup_coinboost", "Coin Boost", "Drops a boost to the coins enemies leave.", new[] { 0, 800, 1600, 3200 }, iconType.ICON_ATTACKMULTI, new[] { 2f, 3, 4, 5 }),
			new("powerup_bonuscoins", "Bonus Coins", "Drops a shower of coins.", new[] { 0, 800, 1600, 3200 }, iconType.ICON_ATTACKMULTI, new[] { 5f, 10, 15, 20 }),
		};

		/// <summary>List 4, the skins in skinType order, with what each costs.</summary>
		static readonly (string id, skinType skin, string title, int cost)[] storeSkins =
		{
			("skin_originalp1", skinType.ORIGINALP1, "Max", 0), ("skin_originalp2", skinType.ORIGINALP2, "Sam", 0),
			("skin_big_v1", skinType.BIG_V1, "Big Ben", 5000), ("skin_big_v2", skinType.BIG_V2, "Big Ben Camo", 6000),
			("skin_girl_v1", skinType.GIRL_V1, "Lily", 5000), ("skin_girl_v2", skinType.GIRL_V2, "Lily Ninja", 6000),
			("skin_robot", skinType.ROBOT, "Robo Kid", 8000), ("skin_mummy", skinType.MUMMY, "Mummy", 8000),
			("skin_originalp1_v2", skinType.ORIGINALP1_V2, "Max Camo", 2000), ("skin_originalp2_v2", skinType.ORIGINALP2_V2, "Sam Camo", 2000),
			("skin_originalp1_v3", skinType.ORIGINALP1_V3, "Max Space", 3000), ("skin_originalp2_v3", skinType.ORIGINALP2_V3, "Sam Space", 3000),
		};

		static void Store(fc_ui ui, fc_mainloop main)
		{
			GameObject root = ui.gameObject;
			ui.UIManagerGO = Obj("UIManager");
			Add<UIManager>(ui.UIManagerGO);
			GameObject store = ui.buildPanelManager = Obj("buildPanelManager", root);
			Add<UIPanelManager>(store);

			ui.storeBackgrond = Obj("storeBackgrond", store);
			ui.storeBackgrondExitButton = Make<UIButton>("storeBackgrondExitButton", ui.storeBackgrond).gameObject;
			ui.storeBackgrondPurchaseGold = Button("storeBackgrondPurchaseGold", ui.storeBackgrond, ui, "NotEnoughGold").gameObject;
			ui.storeBackgrondShowGold = Obj("storeBackgrondShowGold", ui.storeBackgrond);
			ui.totalGoldString = Make<SpriteText>("totalGoldString", ui.storeBackgrondShowGold);

			// The tabs and the list arrows.
			string[] tabs = { "WeaponList_On", "DefenseList_On", "PowerupList_On", "SkinList_On" };
			for (int i = 1; i <= 4; i++)
			{
				UIButton tab = Button("button0" + i + "GO", store, ui, tabs[i - 1]);
				Set(ui, "button0" + i + "GO", tab.gameObject);
				Set(ui, "button0" + i + "UIButtonScript", tab);
				Set(ui, "button0" + i + "SpriteTextScript", Make<SpriteText>("button0" + i + "Text", tab.gameObject));
			}
			ui.arrowLeftGO = Button("arrowLeftGO", ui.storeBackgrond, ui, "ArrowsScrollLeft").gameObject;
			ui.arrowRightGO = Button("arrowRightGO", ui.storeBackgrond, ui, "ArrowsScrollRight").gameObject;

			// The lists.
			ui.scrollList01 = Make<UIScrollList>("scrollList01", store);
			ui.player1WeaponList = new fc_ui_icon_prefab[storeWeapons.Length];
			for (int i = 0; i < storeWeapons.Length; i++)
				ui.player1WeaponList[i] = WeaponIcon(ui.scrollList01.gameObject, storeWeapons[i], i, weaponFireType.TOSS);
			ui.scrollList02 = Make<UIScrollList>("scrollList02", store);
			ui.player2WeaponList = new fc_ui_icon_prefab[storeUtilities.Length];
			for (int i = 0; i < storeUtilities.Length; i++)
			{
				var u = storeUtilities[i];
				fc_ui_icon_prefab icon = ui.player2WeaponList[i] = WeaponIcon(ui.scrollList02.gameObject, u.item, i, weaponFireType.LOB);
				icon.ammoAvailable = true;
				icon.ammoTitle = u.item.title + " Ammo";
				icon.ammoMaxCount = u.max;
				icon.ammoOneAmount = u.amount;
				icon.ammoOneCost = u.cost;
				icon.ammoOneDesc = "Buy " + u.amount;
				icon.ammoFullDesc = "Fill up";
			}
			ui.defautWeaponPlayer1 = ui.player1WeaponList[0];
			ui.defautWeaponPlayer2 = ui.player2WeaponList[0];
			ui.scrollList03 = Make<UIScrollList>("scrollList03", store);
			foreach (var q in storeQuantities)
			{
				fc_ui_icon_quantity_prefab icon = Icon<fc_ui_icon_quantity_prefab>(ui.scrollList03.gameObject, q.id, q.title, q.description);
				icon.itemLevel = unlocklevel.OWNED_LEVEL_0;
				icon.turnOffEquipButtons = true;
				icon.maxCount = q.max;
				icon.oneDesc = "Buy 1";
				icon.oneCost = q.one;
				icon.packageDesc = "Buy " + icon.packageQuantity;
				icon.packageCost = q.package;
				Fill(icon);
			}
			string fort = Application.loadedLevelName == "lr" ? "fort_jungle" : Application.loadedLevelName == "ml" ? "fort_monster" : "fort_robot";
			foreach (Upgradable p in storePowerups)
				WeaponIcon(ui.scrollList03.gameObject, p, 0, weaponFireType.NULL).turnOffEquipButtons = true;
			WeaponIcon(ui.scrollList03.gameObject, new Upgradable(fort, "Fort", "Stronger fort pieces.", new[] { 2000, 3000, 6000 },
				iconType.ICON_HEALTH, new[] { 100f, 150, 200 }), 0, weaponFireType.NULL).turnOffEquipButtons = true;
			ui.scrollList04 = Make<UIScrollList>("scrollList04", store);
			foreach (var s in storeSkins)
			{
				fc_ui_icon_skins_prefab icon = Icon<fc_ui_icon_skins_prefab>(ui.scrollList04.gameObject, s.id, s.title, "A new look for either kid.");
				icon.skin = s.skin;
				icon.itemLevel = unlocklevel.STORE_UNLOCKED;
				icon.oneCost = s.cost;
				icon.turnOffEquipButtons = true;
				Fill(icon);
			}

			// An item's details: buy / upgrade, the level pips, the equip buttons; its ammo; a counted item; a skin.
			ui.storeItemDescGO = Obj("storeItemDescGO", store);
			ui.storeItemDescButtonGO = Button("storeItemDescButtonGO", ui.storeItemDescGO, ui, "BuyCurrentItem").gameObject;
			ui.storeItemDescButtonUpgradeGO = Button("storeItemDescButtonUpgradeGO", ui.storeItemDescGO, ui, "BuyCurrentItem").gameObject;
			ui.storeItemDescVersionUIButton = new UIButton[6];
			for (int i = 0; i < 6; i++)
				ui.storeItemDescVersionUIButton[i] = Make<UIButton>("storeItemDescVersion0" + (i + 1), ui.storeItemDescGO);
			Button("equipButtonMainGO", ui.storeItemDescGO, ui, "EquipWeaponMainButton");
			ui.equipButtonLeftGO = Button("equipButtonLeftGO", ui.storeItemDescGO, ui, "EquipWeaponLeft").gameObject;
			ui.equipButtonRightGO = Button("equipButtonRightGO", ui.storeItemDescGO, ui, "EquipWeaponRight").gameObject;
			ui.storeItemAmmoGO = Obj("storeItemAmmoGO", store);
			ui.ammoBuyOneGO = Button("ammoBuyOneGO", ui.storeItemAmmoGO, ui, "BuyCurrentItem_AmmoOne").gameObject;
			ui.ammoBuyFullGO = Button("ammoBuyFullGO", ui.storeItemAmmoGO, ui, "BuyCurrentItem_AmmoFull").gameObject;
			ui.storeItemPowerupGO = Obj("storeItemPowerupGO", store);
			ui.powerupOneButton = Button("powerupOneButton", ui.storeItemPowerupGO, ui, "BuyQuantityItem_One").gameObject;
			ui.powerupThreeButton = Button("powerupThreeButton", ui.storeItemPowerupGO, ui, "BuyQuantityItem_PackageDeal").gameObject;
			ui.storeItemSuperGO = Obj("storeItemSuperGO", store);
			ui.characterItemDescGO = Obj("characterItemDescGO", store);
			ui.characterItemDescButton01GO = Button("characterItemDescButton01GO", ui.characterItemDescGO, ui, "StoreItemCharacterEquipP1").gameObject;
			ui.characterItemDescButton02GO = Button("characterItemDescButton02GO", ui.characterItemDescGO, ui, "StoreItemCharacterEquipP2").gameObject;
			// The turning kid that shows a skin.
			GameObject shown = ui.characterItemDescPlayerGO = Obj("characterItemDescPlayerGO", ui.characterItemDescGO);
			ui.characterItemDescPlayerAnim = Add<Animation>(shown);
			fc_character_ui shownKid = Add<fc_character_ui>(shown);
			shownKid.myMesh = Make<SkinnedMeshRenderer>("mesh", shown);
			shownKid.myMesh.sharedMesh = new Mesh { name = "original_p1" };
			Fill(shownKid);

			// The gold offers (real money) and the button that opens them.
			ui.storeGoldGO = Obj("storeGoldGO", store);
			for (int i = 1; i <= 6; i++)
				Button("buyGold0" + i, ui.storeGoldGO, ui, "BuyGold0" + i);
			Button("buyGoldCancel", ui.storeGoldGO, ui, "CancelBuyGold");

			// The kids' store slots (drop targets; tapped in equip mode), the question shown in equip mode, Play.
			ui.weaponDropP1GO = Obj("weaponDropP1GO", store);
			ui.weaponDropP2GO = Obj("weaponDropP2GO", store);
			ui.characterDropP1QuestionGO = Obj("characterDropP1QuestionGO", store);
			Button("cancelEquipP1", ui.characterDropP1QuestionGO, ui, "CancelEquip");
			ui.characterDropP2QuestionGO = Obj("characterDropP2QuestionGO", store);
			Button("cancelEquipP2", ui.characterDropP2QuestionGO, ui, "CancelEquip");
			ui.playGameGO = Button("playGameGO", store, ui, "Button_ContinueToStage").gameObject;
			// The "!" of the store's messages (network, purchase) is a button that takes the message's colour.
			ui.waveStringExclGameObject = Make<UIButton>("waveStringExclGameObject", root).gameObject;

			// The in-game weapon slots of each kid: the slot button (fc_ui_slotomatic) and, beside it, its highlight,
			// cooldown bar and darkening (the slot's own children are the weapon icons, cleared on each change).
			ui.inGameWeaponSlotsP1 = Obj("inGameWeaponSlotsP1", root);
			ui.inGameWeaponSlotsP2 = Obj("inGameWeaponSlotsP2", root);
			fc_ui_slotomatic[] slots = new fc_ui_slotomatic[4];
			fc_ui_drop_target[] drops = new fc_ui_drop_target[4];
			for (int i = 0; i < 4; i++)
			{
				string n = (i / 2 + 1) + "0" + (i % 2 + 1);
				GameObject holder = Obj("inGameWeaponSlotP" + n, i < 2 ? ui.inGameWeaponSlotsP1 : ui.inGameWeaponSlotsP2);
				Set(ui, "inGameWeaponSlotP" + n, holder);
				GameObject slot = Obj("weaponSelectInP" + n + "GO", holder);
				UIButton slotButton = Add<UIButton>(slot);
				slots[i] = Add<fc_ui_slotomatic>(slot);
				slotButton.scriptWithMethodToInvoke = slots[i];
				slotButton.methodToInvoke = "SwitchWeaponSlot";
				slots[i].characterNumber = i / 2 + 1;
				slots[i].slot = i % 2;
				slots[i].highlightGO = Obj("highlightP" + n, holder);
				slots[i].darkenGO = Obj("darkenP" + n, holder);
				slots[i].coolDownBarGO = Make<UIProgressBar>("coolDownBarP" + n, holder).gameObject;
				Set(ui, "weaponSelectInP" + n + "GO", slot);
				if (i >= 2) Set(ui, "inGameWeaponSlotP" + n + "Ammo", Make<SpriteText>("inGameWeaponSlotP" + n + "Ammo", holder));

				GameObject drop = Obj("weaponDroppedInP" + n + "GO", i < 2 ? ui.weaponDropP1GO : ui.weaponDropP2GO);
				UIButton dropButton = Add<UIButton>(drop);
				drops[i] = Add<fc_ui_drop_target>(drop);
				dropButton.scriptWithMethodToInvoke = drops[i];
				dropButton.methodToInvoke = "OnClick";
				drops[i].playerPosition = i / 2 + 1;
				drops[i].weaponSlotPosition = i % 2;
				drops[i].UIScriptManagerScript = ui;
				drops[i].hudGO = holder;
				Set(ui, "weaponDroppedInP" + n + "GO", drop);
			}
			for (int i = 0; i < 4; i++)
			{
				slots[i].otherSlotScript = slots[i ^ 1];
				drops[i].oppositeWeaponDrop = drops[i ^ 1];
				Fill(slots[i]);
				Fill(drops[i]);
			}
		}

		static void Set(fc_ui ui, string field, object value) => typeof(fc_ui).GetField(field).SetValue(ui, value);

		/// <summary>A list icon: a list item whose press calls the icon's OnClick.</summary>
		static T Icon<T>(GameObject list, string id, string title, string description) where T : fc_ui_icon_prefab
		{
			GameObject item = Obj(id + "_icon", list);
			UIListItem button = Add<UIListItem>(item);
			T icon = Add<T>(item);
			button.scriptWithMethodToInvoke = icon;
			button.methodToInvoke = "OnClick";
			icon.mtxName = id;
			icon.title = title;
			icon.description = description;
			return icon;
		}

		/// <summary>An upgradable item's icon; a kid's weapon (toss / lob) can also be dragged onto the kid's slots:
		/// a press spawns a copy of the icon (fc_ui_spawn_draggable) that is dragged and then goes (fc_ui_draggable).</summary>
		static fc_ui_icon_prefab WeaponIcon(GameObject list, Upgradable w, int slot, weaponFireType type)
		{
			fc_ui_icon_weapon_prefab icon = Icon<fc_ui_icon_weapon_prefab>(list, w.id, w.title, w.description);
			icon.guiSlot = slot;
			icon.weaponType = type;
			icon.weaponIconGO = Obj(w.id + "_slot_icon", icon.gameObject);
			icon.upgradeCost = w.cost;
			icon.upgradeDescIconType01 = w.stat1;
			icon.upgradeDescIconInfo01 = w.values1;
			icon.upgradeDescIconType02 = w.stat2;
			icon.upgradeDescIconInfo02 = w.values2 ?? new float[w.cost.Length];
			icon.upgradeDescIconInfo03 = new float[w.cost.Length];
			icon.upgradeDescIconInfo04 = new float[w.cost.Length];
			icon.upgradeDescription = new string[w.cost.Length];
			for (int i = 0; i < w.cost.Length; i++)
				icon.upgradeDescription[i] = "level " + (i + 1) + ": " + Stat(w.stat1, w.values1[i]) + (w.values2 == null ? "" : ", " + Stat(w.stat2, w.values2[i]));
			if (type != weaponFireType.NULL)
			{
				Add<fc_ui_spawn_draggable>(icon.gameObject).draggableGO = icon.gameObject;
				Add<fc_ui_draggable>(icon.gameObject);
			}
			Fill(icon);
			return icon;
		}

		/// <summary>
		/// A weapon's upgrades after its store item, as fc_weapon.Upgrade takes them by upgrade slot (the store's levels):
		/// at a slot its projectile's damage, and that of what the projectile leaves, grows with the slot's attack; the
		/// prefab (slot 0) carries each slot's seconds per shot (divided by its reload speed) and projectile.
		/// </summary>
		static void WeaponUpgrades(fc_weapon w, int slot, Func<int, GameObject> projectileAt)
		{
			Upgradable u = Array.Find(storeWeapons, s => s.id == w.weaponID) ?? Array.Find(storeUtilities, s => s.item.id == w.weaponID).item;
			float[] attack = u.Of(iconType.ICON_ATTACK), reload = u.Of(iconType.ICON_RELOADSPEED);
			if (reload != null)
			{
				// at the first level a shot each attack clip (the kids' clips have the default length); a toss's clip speeds up past it
				w.secondsPerShot = Animation.DefaultClipLength;
				if (w is fc_weapon_defaulttoss toss) toss.minSpeed = w.secondsPerShot;
			}
			if (attack != null && slot > 0)
			{
				float k = attack[slot] / attack[0];
				fc_projectile p = w.projectile.GetComponent(typeof(fc_projectile)) as fc_projectile;
				if (p) p.damageAmount *= k;
				if (w.projectile.GetComponent(typeof(fc_projectile_beam)) is fc_projectile_beam beam) beam.damageAmount = Mathf.RoundToInt(beam.damageAmount * k);
				if (p && p.spawnAtDeath && p.spawnAtDeath.GetComponent(typeof(fc_damage)) is fc_damage d) d.damageAmount *= k;
			}
			for (int i = 1; slot == 0 && i < u.cost.Length; i++)
			{
				if (reload != null) w.upgrade_secondsPerShot[i] = w.secondsPerShot / reload[i];
				if (attack != null) w.upgrade_projectile[i] = projectileAt(i);
			}
		}

		static string Stat(iconType stat, float value) => stat.ToString().Substring(5).ToLowerInvariant() + " " + value;
	}
}
