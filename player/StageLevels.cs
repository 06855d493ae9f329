// The stage levels loaded additively into a game scene (<loc>_s01 .. <loc>_s20 for ga / lr / ml), and the enemy
// prefabs their waves spawn. A stage holds the object tagged Stage with fc_stage, its Waves of WaveSlots, the spawn
// positions spawnposition_NN (fc_spawnposition) and the formations (fc_formation) its slots name.
// The field runs from the spawn line (z 330) to the fort of the game scene (z 40); enemies walk towards -z.
using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		/// <summary>The locations' ids with their location and the enemies of their stages: a mob, a tough one, a heavy one.</summary>
		static readonly (string id, location loc, string mob, string tough, string heavy)[] stageLocations =
		{
			("ga", location.ROBOT, "enemy_ga_robot", "enemy_ga_robot_tough", "enemy_ga_robot_heavy"),
			("lr", location.JUNGLE, "enemy_lr_monkey", "enemy_lr_monkey_tough", "enemy_lr_monkey_heavy"),
			("ml", location.MONSTER, "enemy_ml_monster", "enemy_ml_monster_tough", "enemy_ml_monster_heavy"),
		};

		/// <summary>The name of a location's boss stage, which follows its stage 20.</summary>
		public static string BossStage(string id) => id + "_boss";

		static void RegisterStages()
		{
			Engine.RegisterPrefab("enemy_healthbar", HealthBar);
			foreach (var l in stageLocations)
			{
				// Health, xp and damage rise from mob to heavy (20/40/60, 10/25/50, 10/25/100),
				// while the delay between hits falls (5, 3, 1.5 s). Only the mob has no intro.
				Engine.RegisterPrefab(l.mob, () => Enemy(l.mob, 20, pickupSourceType.MOB, enemyCatagory.BASIC, 10, 10, 5, false));
				Engine.RegisterPrefab(l.tough, () => Enemy(l.tough, 40, pickupSourceType.TOUGH, enemyCatagory.TOUGH, 25, 25, 3, true));
				Engine.RegisterPrefab(l.heavy, () => Enemy(l.heavy, 60, pickupSourceType.HEAVY, enemyCatagory.HEAVY, 50, 100, 1.5f, true));
				// Each preview is a blank object named after its enemy, for a stage's preview
				// list.
				foreach (string enemy in new[] { l.mob, l.tough, l.heavy }) Engine.RegisterPrefab("preview_" + enemy, () => Obj("preview_" + enemy));
				for (int n = 1; n <= 20; n++)
				{
					// A copy is made on each pass because the lambda below runs later. By then the
					// shared for variable n would be 21.
					int stage = n;
					// Stages chain in order: "ga_s05" leads to "ga_s06", and "ga_s20" leads to
					// "ga_boss".
					string next = n < 20 ? l.id + "_s" + (n + 1).ToString("00") : BossStage(l.id);
					// Stage 1 has no heavy enemy, so its formation and preview hold only the mob
					// and the tough one.
					Engine.RegisterLevel(l.id + "_s" + n.ToString("00"), Turned(() => Stage(l.loc, (locationProgression)stage, next, l.mob, l.tough, stage > 1 ? l.heavy : null)));
				}
			}
		}

		/// <summary>
		/// What the game scenes hold for playing a stage: the in-game menu button and the pause menu it opens, the game-over
		/// popup, the results' retry and exit buttons, the enemies' sounds, the powerups' durations and strengths, the stage's
		/// progress bar, and the field's edges (fc_deletecharacter behind the spawn line, fc_sidecollision at the sides).
		/// </summary>
		static void StageScene(fc_mainloop main, fc_ui ui)
		{
			GameObject popup = Obj("popupMenuGO", ui.gameObject);
			fc_ui_popup_menu menu = Add<fc_ui_popup_menu>(popup);
			// The menu button opens the popup, and its resume button hides it again.
			ui.menuButtonGO = Button("menuButtonGO", ui.gameObject, menu, "DisplayMenu").gameObject;
			Button("popupResumeButton", popup, menu, "HideMenu");
			LoadButton("popupExitButton", popup, ui, "GoBackToStageSelect");
			main.gameOverMenuGO = Obj("gameOverMenuGO", ui.gameObject);
			Add<fc_ui_popup_gameover>(main.gameOverMenuGO);
			// Result buttons the scene already has are kept.
			if (!ui.resultRetryButton) ui.resultRetryButton = LoadButton("resultRetryButton", ui.gameObject, ui, "StageEnd_Retry");
			if (!ui.resultExitButton) ui.resultExitButton = LoadButton("resultExitButton", ui.gameObject, ui, "GoBackToStageSelect");
			// Each empty fc_audioclip slot of an enemy gets a sound named "<enemyName>_<field>"
			// under the audio manager.
			foreach (SfxEnemy sounds in main.audioManager.enemies)
				foreach (System.Reflection.FieldInfo f in typeof(SfxEnemy).GetFields())
					if (f.FieldType == typeof(fc_audioclip) && f.GetValue(sounds) == null)
						f.SetValue(sounds, Sound(sounds.enemyName + "_" + f.Name, main.audioManager.gameObject));
			Powerups kinds = ((fc_pickupManager)main.GetComponent(typeof(fc_pickupManager))).Powerups;
			// For each kind: its duration in seconds and its base setting.
			foreach (var (kind, duration, setting) in new[] { (kinds.CoinBoost, 10f, 2f), (kinds.BonusCoins, 0f, 50f), (kinds.cooldownBoost, 0f, 5f), (kinds.attackBoost, 10f, 2f) })
			{
				fc_pickup_powerup powerup = (fc_pickup_powerup)kind.powerup.GetComponent(typeof(fc_pickup_powerup));
				powerup.powerupDuration = duration;
				// Each upgrade level adds a quarter of the base. With three levels, CoinBoost gets
				// 2, 2.5 and 3, and BonusCoins gets 50, 62.5 and 75.
				for (int i = 0; i < powerup.upgradeSettings.Length; i++) powerup.upgradeSettings[i] = setting * (1 + 0.25f * i);
			}
			// The progress bar script sits on the UIProgressBar's own object.
			ui.stageProgressBar = Fill(Add<fc_progressBar>(Make<UIProgressBar>("stageProgressBar", ui.gameObject).gameObject));
			// The far edge stands behind the spawn line at z 330. Being 20 deep, it spans z 410 to
			// 430, and being 600 wide, x -300 to 300.
			Add<fc_deletecharacter>(Edge("edge_far", new Vector3(0, 0, 420), new Vector3(600, 60, 20)));
			// The side edges at x ±220 are 20 wide, so their inner faces are at ±210, well outside
			// the spawn points (x -80 to 80). Being 500 deep around z 200, they span z -50 to 450.
			Add<fc_sidecollision>(Edge("edge_left", new Vector3(-220, 0, 200), new Vector3(20, 60, 500)));
			Add<fc_sidecollision>(Edge("edge_right", new Vector3(220, 0, 200), new Vector3(20, 60, 500)));
		}

		/// <summary>A button whose fc_ui_loadscene_button sends the player on (retry, back to the stage select).</summary>
		static GameObject LoadButton(string name, GameObject parent, fc_ui ui, string method)
		{
			fc_ui_loadscene_button load = Button<fc_ui_loadscene_button>(name, parent, method);
			load.UIScriptManager = ui;
			return Fill(load).gameObject;
		}

		static GameObject Edge(string name, Vector3 position, Vector3 size)
		{
			// The box is a trigger only. The object also keeps the blank renderer from Obj.
			GameObject go = Obj(name, null, position);
			BoxCollider box = Add<BoxCollider>(go);
			box.isTrigger = true;
			box.size = size;
			return go;
		}

		/// <summary>
		/// A normal stage: wave 1 sends two mobs with a message a tap can skip, and gives 6 s before wave 2, "An enemy
		/// approaches!", sends a formation of a mob and a tough one (from stage 2 on, a heavy one too); the last wave waits
		/// for every enemy's death and the pickups. Its preview shows a model of each of its enemies.
		/// </summary>
		static void Stage(location loc, locationProgression number, string next, string mob, string tough, string heavy)
		{
			GameObject root = Obj("stage_" + (int)number, null, default, "Stage");
			// Loaded by the names RegisterStages registers these prefabs under.
			GameObject mobPrefab = (GameObject)Resources.Load(mob), toughPrefab = (GameObject)Resources.Load(tough);
			GameObject heavyPrefab = heavy != null ? (GameObject)Resources.Load(heavy) : null;
			GameObject[] spawns = new GameObject[5];
			for (int i = 0; i < spawns.Length; i++)
			{
				// Five points across the spawn line at x -80, -40, 0, 40 and 80, z 330, named
				// spawnposition_01 to _05. The "0" prefix only works up to nine points.
				spawns[i] = Obj("spawnposition_0" + (i + 1), root, new Vector3(-80 + 40 * i, 0, 330));
				Fill(Add<fc_spawnposition>(spawns[i]));
			}
			fc_formation pair = Make<fc_formation>("formation_pair", root);
			pair.defaultEnemy = mobPrefab;
			pair.SpawnPattern = new[]
			{
				new FormationPosition { spawnDelay = 0, spawnPosition = 0 },
				new FormationPosition { spawnDelay = 0.5f, spawnPosition = 2, lockEnemy = true, enemy = toughPrefab },
			};
			// The pattern array is rebuilt with a third entry, the heavy enemy, one second after
			// the first.
			if (heavyPrefab) pair.SpawnPattern = new[] { pair.SpawnPattern[0], pair.SpawnPattern[1], new FormationPosition { spawnDelay = 1, spawnPosition = 1, lockEnemy = true, enemy = heavyPrefab } };
			// Filled once the pattern is set, so the array is kept.
			Fill(pair);

			fc_stage s = Add<fc_stage>(root);
			s.locationType = loc;
			s.myStage = number;
			s.nextStage = next;
			s.AllSpawnPoints = spawns;
			// A point far down -z, the direction enemies walk. From the outer spawn point (x 80, z
			// 330), it lies only about 0.9° off the z axis.
			s.spawnRotationTarget = Obj("spawnRotationTarget", root, new Vector3(0, 0, -5000));
			// Null entries (no heavy on stage 1) are skipped, so stage 1 previews two models and
			// later stages three.
			s.stagePreview = new[] { mob, tough, heavy }.Where(e => e != null).Select(e => Prefab("preview_" + e)).ToArray();
			s.Waves = new[]
			{
				new Wave
				{
					WaveMessage = "Here they come!", MessageTime = 3, MessageAlertColor = "", TimeToDefeat = 6,
					WaveSlots = new[] { new WaveSlot { Enemy = mobPrefab, NumberAppearingMin = 2, NumberAppearingMax = 2, SpawnDelay = 1, PositionOverride = new GameObject[0] } }
				},
				new Wave
				{
					WaveMessage = "", MessageAlertColor = "", AnEnemyApproaches = true, WaitForEnemyDeath = true, WaitForPickups = true, ClearPlayerTargets = true,
					WaveSlots = new[] { new WaveSlot { Formation = pair, FormationPosition = new[] { 2 }, PositionOverride = new GameObject[0] } }
				},
			};
			// Fill comes last, so only what is still empty gets placeholders.
			Fill(s);
		}

		/// <summary>
		/// An enemy: a CharacterController on the enemy layer that walks forward, the clips its code plays, and its
		/// health bar; each drops a pickup when it dies. The tough and heavy ones come in through an intro clip.
		/// </summary>
		static GameObject Enemy(string name, float health, pickupSourceType kind, enemyCatagory sounds, int xp, float damage, float hitDelay, bool intro)
		{
			// The knockback, walking death and intro clips go on every enemy. An enemy without an
			// intro just gets an empty intro list.
			fc_enemy e = EnemyBody<fc_enemy>(name, health, sounds, xp, ("knockback", 0.5f), ("death_walking", 1f), ("intro", 1.2f));
			e.enemyPickupClass = kind;
			e.damageAmount = damage;
			e.delayBetweenHitsSec = hitDelay;
			e.dropChance = 1;
			e.anims_Knockback = new[] { "knockback" };
			e.anims_DeathWalking = new[] { "death_walking" };
			e.anims_Intro = intro ? new[] { "intro" } : new string[0];
			Fill(e);
			return e.gameObject;
		}

		/// <summary>An enemy's body with its script T: the walk, idle, attack, pain and death clips and these, its health bar.</summary>
		static T EnemyBody<T>(string name, float health, enemyCatagory sounds, int xp, params (string clip, float length)[] clips) where T : fc_enemy
		{
			GameObject go = Obj(name, null, default, "Enemy", LayerEnemy);
			CharacterController body = Add<CharacterController>(go);
			// A center at y 15 and a height of 30 put the capsule on the ground (y 0 to 30). The
			// targeting offset of 15 aims at its middle, and the health bar at 35 sits 5 above its
			// top.
			body.center = new Vector3(0, 15, 0);
			body.radius = 10;
			body.height = 30;
			Animation anim = Add<Animation>(go);
			// The five shared clips come first, then the enemy's own clips in the order given.
			foreach (var (clip, length) in new[] { ("walk", 1f), ("idle", 1f), ("attack", 1f), ("pain", 0.4f), ("death", 1f) }.Concat(clips))
				anim.AddClip(clip, length);
			T e = Add<T>(go);
			e.health = health;
			e.enemySoundCatagory = sounds;
			e.XP = xp;
			e.targettingOffset = 15;
			e.uiHealthBarVerticalOffset = 35;
			e.anims_Walk = new[] { "walk" };
			e.anims_Idle = new[] { "idle" };
			e.anims_Attack = new[] { "attack" };
			e.anims_Pain = new[] { "pain" };
			e.anims_Death = new[] { "death" };
			e.painJoint = go.transform;
			// The prefab that RegisterStages registers as enemy_healthbar.
			e.healthBarGO = (GameObject)Resources.Load("enemy_healthbar");
			return e;
		}

		/// <summary>The health bar an enemy puts on the UI camera: the bar, the damage number and the multi-kill slices.</summary>
		static GameObject HealthBar()
		{
			GameObject go = Obj("enemy_healthbar");
			fc_healthbar h = Add<fc_healthbar>(go);
			h.healthBarProgressBar = Make<UIProgressBar>("healthBar", go);
			h.healthBarBGTransformPointer = Obj("healthBarBG", go).transform;
			h.healthBarHealthFeedbackSpriteText = Make<SpriteText>("healthFeedback", go);
			h.healthBarHealthFeedbackTransformPointer = h.healthBarHealthFeedbackSpriteText.transform;
			Add<Animation>(h.healthBarHealthFeedbackSpriteText.gameObject).AddClip("HealthBar_damage_anim", 0.5f);
			h.healthBarBonusFeedbackSpriteText = Make<SpriteText>("bonusFeedback", go);
			h.healthBarBonusFeedbackTransformPointer = h.healthBarBonusFeedbackSpriteText.transform;
			h.healthBarBonusFeedbackBGSprite = Make<UIButton>("bonusFeedbackBG", go);
			h.healthBarBonusFeedbackBGTransformPointer = h.healthBarBonusFeedbackBGSprite.transform;
			Add<Animation>(h.healthBarBonusFeedbackBGSprite.gameObject).AddClip("HealthBar_bonus_anim", 0.75f);
			for (int i = 1; i <= 5; i++)
			{
				UIButton slice = Make<UIButton>("bonusSlice0" + i, go);
				// The slice fields are found by name. Each one must exist, or GetField returns
				// null and SetValue throws.
				typeof(fc_healthbar).GetField("healthBarBonusFeedbackSlice0" + i + "Sprite").SetValue(h, slice);
				typeof(fc_healthbar).GetField("healthBarBonusFeedbackSlice0" + i + "TransformPointer").SetValue(h, slice.transform);
			}
			return go;
		}

		/// <summary>
		/// What sets each weapon apart (called by the weapon prefabs of the game scenes): the kid's clips for it; kid 1's
		/// tosses fly straight at the enemy and hit it (the splash gun fans three, the freeze gun freezes and leaves
		/// crystals, the cannon knocks back, the laser gun fires a beam through the line); kid 2's lobs need ammo, fall on
		/// the ground and leave an area of damage (fear for the fear bomb), a mine or goo (fc_trigger_sphere), a blocker or
		/// a turret (fc_fortpiece_turret).
		/// </summary>
		static void WeaponEffects(fc_weapon w)
		{
			// The weapon's projectile must carry an fc_projectile.
			fc_projectile p = (fc_projectile)w.projectile.GetComponent(typeof(fc_projectile));
			// Any fire type other than TOSS is treated as a lob.
			string kind = w.weaponType == weaponFireType.TOSS ? "toss" : "lob";
			w.characterAnim_attack = kind + "_attack";
			w.characterAnim_idle = kind + "_idle";
			w.characterAnim_select = kind + "_select";
			w.characterAnim_deselect = kind + "_deselect";
			if (w.weaponType == weaponFireType.TOSS)
			{
				w.projectileSpeed = 12000;
				// Tosses fly straight, so the projectile needs a rigidbody, and that rigidbody
				// ignores gravity.
				w.projectile.rigidbody.useGravity = false;
			}
			else
			{
				w.maxAmmo = 50;
				p.spawnOnGround = true;
				// Every lob leaves a ground area of 10 damage. The cases below may replace or
				// change it.
				p.spawnAtDeath = Area("fx_" + w.weaponID, 10, damageClass.DAMAGE_AOE_GROUND);
			}
			// The cases run after the common settings and override them.
			switch (w.weaponID)
			{
				case "weapon_supershot": p.damageAmount = 20; p.damageType = damageClass.DAMAGE_SUPERSHOT; break;
				case "weapon_splashgun": p.damageType = damageClass.DAMAGE_SPREAD; break;
				case "weapon_cannon": p.knockbackTime = 0.5f; p.knockbackDistance = 60; break;
				// The rocket swaps the ground area for an impact area.
				case "weapon_rocket": p.damageType = damageClass.DAMAGE_ROCKET; p.spawnAtDeath = Area("fx_rocket", 10, damageClass.DAMAGE_AOE_IMPACT); break;
				case "weapon_freeze":
					p.freezeTime = 2; p.damageType = damageClass.DAMAGE_FREEZE;
					p.effectDeath = Obj("freeze_crystals");
					Add<fc_weapon_crystals>(p.effectDeath);
					break;
				case "weapon_lasergun":
					w.projectile = Obj("projectile_weapon_lasergun_beam", null, default, "Projectile");
					Add<LineRenderer>(w.projectile);
					Fill(Add<fc_projectile_beam>(w.projectile));
					break;
				// Reads the area made by the lob branch above, so this weapon must be a lob.
				case "utility_fearbomb": ((fc_damage)p.spawnAtDeath.GetComponent(typeof(fc_damage))).fearChance = 1; break;
				// The mine hits for 30 with no slow. The goo hits for 2 and slows by 0.5 (see
				// Trap).
				case "utility_mine": p.spawnAtDeath = Trap("utility_mine_trap", 30, 0); break;
				case "utility_googrenade": p.spawnAtDeath = Trap("utility_goo_trap", 2, 0.5f); p.smashable = true; break;
				case "utility_instashield": p.spawnAtDeath = Blocker("utility_instashield_blocker", false); break;
				case "utility_turret": p.spawnAtDeath = Blocker("utility_turret_blocker", true); break;
			}
		}

		/// <summary>Damage in a sphere where a projectile lands (fc_fx_area_effect_damage).</summary>
		static GameObject Area(string name, float damage, damageClass type)
		{
			GameObject go = Obj(name);
			fc_fx_area_effect_damage a = Add<fc_fx_area_effect_damage>(go);
			a.damageAmount = damage;
			a.damageType = type;
			return go;
		}

		/// <summary>A mine or a pool of goo on the ground, come in through its intro clip: an enemy that walks in takes damage (and is slowed).</summary>
		static GameObject Trap(string name, float damage, float slow)
		{
			GameObject go = Obj(name);
			SphereCollider c = Add<SphereCollider>(go);
			c.isTrigger = true;
			// An enemy entering a sphere of radius 20 sets it off.
			c.radius = 20;
			fc_trigger_sphere t = Add<fc_trigger_sphere>(go);
			t.myCollider = c;
			t.damageIntruder = Add<fc_damage>(go);
			t.damageIntruder.damageAmount = damage;
			// With a slow (goo): slowTime 3, stays alive, deactivateTime 8, lifeTime 0. Without
			// one (mine): no slow, lifeTime 10.
			t.damageIntruder.slowTime = slow > 0 ? 3 : 0;
			t.damageIntruder.slowPercent = slow;
			t.stayAlive = slow > 0;
			t.deactivateTime = slow > 0 ? 8 : 0;
			t.lifeTime = slow > 0 ? 0 : 10;
			t.animIntro = name + "_intro";
			Add<Animation>(go).AddClip(t.animIntro, 0.5f);
			Fill(t);
			return go;
		}

		/// <summary>A blocker the enemies stop at and hit until it breaks; a turret also fires at them.</summary>
		static GameObject Blocker(string name, bool turret)
		{
			GameObject go = Obj(name);
			fc_fortpiece f = turret ? FortPiece<fc_fortpiece_turret>(go, 40) : FortPiece<fc_fortpiece>(go, 40, true);
			f.simpleBlocker = true;
			f.isTurret = turret;
			// Three health levels of 30 each.
			f.healthLevel1 = new float[] { 30, 30, 30 };
			f.renderStages = new Renderer[] { Make<MeshRenderer>("stage0", go) };
			f.renderStages2 = new Renderer[0];
			if (f is fc_fortpiece_turret t)
			{
				// The turret's shot is a gravity-free trigger sphere of radius 4, fired from 15 up
				// at the toss speed of 12000.
				t.spawnedObject = Obj(name + "_shot", null, default, "Projectile");
				SphereCollider c = Add<SphereCollider>(t.spawnedObject);
				c.isTrigger = true;
				c.radius = 4;
				Add<Rigidbody>(t.spawnedObject).useGravity = false;
				Fill(Add<fc_projectile>(t.spawnedObject)).damageType = damageClass.DAMAGE_TURRET;
				t.spawnOffset = new Vector3(0, 15, 0);
				t.shootSpeed = 12000;
			}
			Fill(f);
			// Set after Fill, so Fill cannot give this field a placeholder.
			if (turret) ((fc_fortpiece_turret)f).inverseTarget = null;	// left empty in the prefab: the turret turns from the stage's spawnRotationTarget
			return go;
		}
	}
}
