// The training stage ga_s00 (fc_stage_tutorial), and what the game scenes hold for the super, the one-shots and the
// multi-kill bonus: the kid 1 weapons' super (fc_super_toss with its pumpkins) and every weapon's store icon prefab,
// the bonus enemy (fc_enemy_bonus) with its spawn points and the triggers it leaves through (fc_bonustrigger), the
// one-shot panels of the HUD, the guardian and the forward defense shields (fc_oneshotmanager), the HUD arrow's points.
using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		static void RegisterTraining()
		{
			// Built the same way as the normal stages, through Turned.
			Engine.RegisterLevel("ga_s00", Turned(Training));
			// Kid 1's weapons get toss icons, and kid 2's weapons get lob icons.
			foreach (var w in Player1Weapons) RegisterIcon(w.id, weaponFireType.TOSS);
			foreach (var w in Player2Weapons) RegisterIcon(w.id, weaponFireType.LOB);
			Engine.RegisterPrefab("super_pumpkin", () => { GameObject p = Obj("super_pumpkin"); Add<Animation>(p); return p; });
			Engine.RegisterPrefab("super_pumpkin_toss", SuperToss);
			Engine.RegisterPrefab("super_pumpkin_impact", SuperImpact);
			Engine.RegisterPrefab("enemy_bonus", BonusEnemy);
			// The training's robot: a stage mob that always drops its coin, for the coin lesson.
			Engine.RegisterPrefab("enemy_ga_robot_training", () =>
			{
				// Health is 10, half a stage mob's 20. Otherwise it uses the mob's values.
				GameObject go = Enemy("enemy_ga_robot_training", 10, pickupSourceType.MOB, enemyCatagory.BASIC, 10, 10, 5, false);
				((fc_enemy)go.GetComponent(typeof(fc_enemy))).dropChance = 1;
				return go;
			});
			Engine.RegisterPrefab("bonus_star", () => Make<UIButton>("bonus_star").gameObject);
			Engine.RegisterPrefab("oneshot_guardian", () => { GameObject g = Obj("oneshot_guardian"); Add<Animation>(g); Add<fc_particle_destroy>(g); return g; });
			Engine.RegisterPrefab("oneshot_defense_shield", DefenseShield);
		}

		// ---- the weapons (called from RegisterWeapon) ----

		/// <summary>A weapon's store icon; a kid 1 weapon's super, a pumpkin tossed up that falls on the field, with its sounds.</summary>
		static void WeaponSpecials(GameObject go, fc_weapon w, int player)
		{
			// Loads the icon prefab that RegisterIcon registers under "<weaponID>_icon".
			w.storePrefab = (fc_ui_icon_prefab)((GameObject)Resources.Load(w.weaponID + "_icon")).GetComponent(typeof(fc_ui_icon_prefab));
			// Only kid 1's weapons get a super.
			if (player != 1) return;
			w.characterAnim_charge = "super_charge";
			w.characterAnim_chargeIdle = "super_charge_idle";
			w.characterAnim_super = "super_throw";
			// Slot 0 is the weapon's own sound ("<weaponID>"), followed by its super toss, whistle
			// and drop, each 1 s long.
			w.mySound.clips = new[] { "", "_super_toss", "_super_whistle", "_super_drop" }
				.Select(s => new AudioClip { name = w.weaponID + s, length = 1 }).ToArray();
			fc_super_toss super = Make<fc_super_toss>("super_toss", go);
			super.superPumpkin = (GameObject)Resources.Load("super_pumpkin");
			super.projectilePumpkin = (GameObject)Resources.Load("super_pumpkin_toss");
			super.impactAOE = (GameObject)Resources.Load("super_pumpkin_impact");
			super.originPoint = Turn * FieldCenter;
			super.chargeFX = Obj("chargeFX", super.gameObject);
			Add<ParticleSystem>(super.chargeFX);
			// Fill comes after the pumpkins and effects are set, so those are kept.
			Fill(super);
			w.mySuper = super;
		}

		static void RegisterIcon(string id, weaponFireType type)
		{
			// The id is a parameter, so each registered lambda keeps its own value.
			Engine.RegisterPrefab(id + "_icon", () =>
			{
				GameObject go = Obj(id + "_icon");
				fc_ui_icon_weapon_prefab icon = Add<fc_ui_icon_weapon_prefab>(go);
				icon.mtxName = id;
				icon.title = id;
				icon.weaponType = type;
				icon.weaponIconGO = Obj(id + "_slot_icon", go);
				return Fill(icon).gameObject;
			});
		}

		static GameObject SuperToss()
		{
			GameObject p = Obj("super_pumpkin_toss", null, default, "Projectile");
			Add<Rigidbody>(p);
			Add<fc_particle_destroy>(p);
			return p;
		}

		/// <summary>The pumpkin's landing: damage in a sphere over the field.</summary>
		static GameObject SuperImpact()
		{
			GameObject p = Obj("super_pumpkin_impact");
			fc_fx_area_effect_damage d = Add<fc_fx_area_effect_damage>(p);
			d.damageType = damageClass.DAMAGE_SUPER_PUMPKIN;
			d.damageAmount = 100;
			d.radius = 250;
			return Fill(d).gameObject;
		}

		// ---- the game scene (called from GameScene) ----

		static void SpecialScene(fc_mainloop main, fc_ui ui, fc_oneshotmanager oneshots)
		{
			GameObject uiGO = ui.gameObject;
			// The kids' root bones: the HUD arrow over a kid stands as high as his bone's renderer.
			Obj("BOY1:Root_M", main.character1, new Vector3(0, 15, 0)).transform.localScale = new Vector3(10, 30, 10);
			Obj("BOY2:Root_M", main.character2, new Vector3(0, 15, 0)).transform.localScale = new Vector3(10, 30, 10);
			// 15 points from x -200 to 150 in steps of 25, at y -150.
			ui.arrowPointerHPGO = new GameObject[15];
			for (int i = 0; i < ui.arrowPointerHPGO.Length; i++)
				ui.arrowPointerHPGO[i] = Obj("arrowPointerHP_" + i.ToString("00"), uiGO, new Vector3(-200 + 25 * i, -150, 0));

			ui.oneshotBaseGO = Obj("oneshotBaseGO", uiGO);
			Add<Animation>(ui.oneshotBaseGO).AddClip("ui_powerup_introAnimation", 0.5f);
			// Each panel's button calls the named fc_ui handler. Its quantity text goes to the
			// matching fc_ui field.
			ui.oneshotGuardian = OneshotPanel("oneshotGuardian", ui, "PowerupButton01_Clicked", oneshotType.GUARDIAN, out ui.oneshotGuardianQuantity);
			ui.oneshotDefense = OneshotPanel("oneshotDefense", ui, "PowerupButton02_Clicked", oneshotType.DEFENSE, out ui.oneshotDefenseQuantity);
			ui.oneshotExtra = Obj("oneshotExtra", ui.oneshotBaseGO);
			oneshots.guardianPrefab = (GameObject)Resources.Load("oneshot_guardian");
			oneshots.defensePrefab = (GameObject)Resources.Load("oneshot_defense_shield");
			oneshots.defenseLocations = new GameObject[3];
			// Three shield spots at x -60, 0 and 60, z 90, which is 50 in front of the fort at z
			// 40.
			for (int i = 0; i < 3; i++)
				oneshots.defenseLocations[i] = Obj("defenseLocation_0" + (i + 1), null, new Vector3(-60 + 60 * i, 0, 90));

			// The results' continue button, unless the scene has one already: fc_ui_loadscene_button sends the player on.
			if (!ui.resultContinueButton)
			{
				fc_ui_loadscene_button next = Button<fc_ui_loadscene_button>("resultContinueButton", uiGO, "StageEnd_Play");
				next.UIScriptManager = ui;
				ui.resultContinueButton = next.gameObject;
			}

			// The bonus enemy comes in from the left of the field and leaves on the right, past a trigger on each side.
			main.bonusEnemy = (GameObject)Resources.Load("enemy_bonus");
			// The bonus enemy starts at x -150 and ends at x 150, both outside the triggers.
			main.bonusSpawnStart = new[] { Obj("bonusSpawnStart_01", null, new Vector3(-150, 0, 200)) };
			main.bonusSpawnEnd = new[] { Obj("bonusSpawnEnd_01", null, new Vector3(150, 0, 200)) };
			// Triggers sit at x ±130 and are 20 wide (x 120 to 140 on each side), so a walk from
			// -150 to 150 crosses both. Being 300 deep at z 200, they span z 50 to 350.
			foreach (float x in new[] { -130f, 130f })
			{
				GameObject t = Obj(x < 0 ? "bonusTrigger_01" : "bonusTrigger_02", null, new Vector3(x, 0, 200));
				BoxCollider box = Add<BoxCollider>(t);
				box.isTrigger = true;
				box.size = new Vector3(20, 40, 300);
				Add<fc_bonustrigger>(t);
			}
		}

		/// <summary>A one-shot's panel: its button (fc_ui's handler, and fc_ui_oneshot_button) and its quantity.</summary>
		static GameObject OneshotPanel(string name, fc_ui ui, string method, oneshotType type, out SpriteText quantity)
		{
			UIButton b = Button(name, ui.oneshotBaseGO, ui, method);
			Add<fc_ui_oneshot_button>(b.gameObject).oneshot = type;
			quantity = Make<SpriteText>(name + "Quantity", b.gameObject);
			// The panel starts hidden.
			b.gameObject.active = false;
			return b.gameObject;
		}

		/// <summary>A forward defense shield: a simple blocker fort piece the enemies stop at.</summary>
		static GameObject DefenseShield()
		{
			GameObject go = Obj("oneshot_defense_shield", null, default, "Defense Shield", LayerEnemyBlocker);
			fc_fortpiece f = FortPiece<fc_fortpiece>(go, 50, true);
			f.fortpieceID = "oneshot_defense";
			f.simpleBlocker = true;
			f.healthLevel1 = new float[] { 30, 30, 30 };
			// Its only render stage is the blank renderer that Obj put on it.
			f.renderStages = new Renderer[] { go.renderer };
			return Fill(f).gameObject;
		}

		/// <summary>The bonus critter: walks, idles (dropping gold), walks on; a stage enemy's body, its gold dropped when it dies.</summary>
		static GameObject BonusEnemy()
		{
			// Health 30 and 1 xp. Its pickup class is HEAVY.
			fc_enemy_bonus e = EnemyBody<fc_enemy_bonus>("enemy_bonus", 30, enemyCatagory.BASIC, 1, ("intro", 0.5f), ("outro", 1f));
			e.isBonus = true;
			e.enemyPickupClass = pickupSourceType.HEAVY;
			e.dropChance = 1;
			e.anims_Intro = new[] { "intro" };
			e.animOutro = "outro";
			e.StarUIGO = (GameObject)Resources.Load("bonus_star");
			return Fill(e).gameObject;
		}

		// ---- the training stage ----

		/// <summary>
		/// ga_s00: kid 1 alone throws at robots (arrow on the field), then collects their coins, then charges a super
		/// (arrow on kid 1's HUD); kid 2 alone lobs a grenade (arrow on his HUD); both kids, with new weapons, defend the fort.
		/// </summary>
		static void Training()
		{
			GameObject root = Obj("stage_training", null, default, "Stage");
			GameObject robot = (GameObject)Resources.Load("enemy_ga_robot_training");
			GameObject[] spawns = new GameObject[5];
			for (int i = 0; i < spawns.Length; i++)
			{
				spawns[i] = Obj("spawnposition_0" + (i + 1), root, new Vector3(-80 + 40 * i, 0, 330));
				Fill(Add<fc_spawnposition>(spawns[i]));
			}
			fc_stage_tutorial s = Add<fc_stage_tutorial>(root);
			s.locationType = location.ROBOT;
			// The training is not a numbered stage.
			s.myStage = locationProgression.NULL;
			s.functionStageStart = "Tutorial_Player1Only";
			s.AllSpawnPoints = spawns;
			s.spawnRotationTarget = Obj("spawnRotationTarget", root, new Vector3(0, 0, -5000));
			// Each lesson is one wave from a fixed spawn point: the middle one (x 0), or x -40 for
			// the coins. They send 2, 2, 3, 1 and 5 robots.
			s.Waves = new[]
			{
				Lesson("Tap a robot to throw at it!", null, "Tutorial_Player1OnlyArrow", "ArrowCleanup", robot, 2, spawns[2]),
				Lesson("Tap the coins they drop!", "Tutorial_Coins", null, "Tutorial_Cleanup", robot, 2, spawns[1]),
				Lesson("Hold the first kid to charge a super!", "Tutorial_AddSuper_Prep", "Tutorial_AddSuperArrow", "ArrowCleanup", robot, 3, spawns[2]),
				Lesson("Drag from the second kid to the ground to lob!", "Tutorial_Char2_GrenadesOnly", "Tutorial_Char2_GrenadesOnlyArrow", "ArrowCleanup", robot, 1, spawns[2]),
				Lesson("Both kids: defend your fort!", "Tutorial_Both_Enabled", "Tutorial_Both_EnabledArrow", "ArrowCleanup", robot, 5, spawns[2]),
			};
			// Only the coin lesson also waits for its pickups.
			s.Waves[1].WaitForPickups = true;
			Fill(s);
		}

		/// <summary>
		/// Min and max are equal, so each lesson sends exactly count robots. The wave waits for all
		/// of them to die.
		/// </summary>
		static Wave Lesson(string message, string init, string start, string end, GameObject enemy, int count, GameObject at) => new Wave
		{
			WaveMessage = message, MessageTime = 4, MessageAlertColor = "white", WaitForEnemyDeath = true, ClearPlayerTargets = true,
			functionInit = init, functionStartWave = start, functionEndWave = end,
			WaveSlots = new[] { new WaveSlot { Enemy = enemy, NumberAppearingMin = count, NumberAppearingMax = count, SpawnDelay = 0.5f, PositionOverride = new[] { at } } }
		};
	}
}
