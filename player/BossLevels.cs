// Each location's boss stage (ga_boss, lr_boss, ml_boss: a stage select's boss tile stores these names) and the
// prefabs they spawn: the ga robot with its pistons and eye stalk (fc_enemy_boss_ga, fc_enemy_boss_ga_part), its
// laser (fc_projectile_beam) and the doctor who watches it; the lr jungle boss (fc_enemy_boss); the ml doctor on his
// platform (fc_enemy_boss_ml) under the trapdoor (fc_trapdoor); and the special enemies the doctor launches at the
// player in his waves: fc_enemy_ghost, fc_enemy_hitreact and fc_enemy_skitter.
using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		/// <summary>
		/// The robot's parts are put on this layer (see RobotPart), apart from the enemy layer that
		/// the other bosses use.
		/// </summary>
		public const int LayerEnemyBlocker = 19;

		/// <summary>
		/// Stage builders fetch these prefabs through Resources.Load by the same strings, so a name
		/// changed here must also be changed where it is loaded.
		/// </summary>
		static void RegisterBosses()
		{
			Engine.RegisterPrefab("boss_healthbar", BossHealthBar);
			Engine.RegisterPrefab("boss_ga_laser", Laser);
			Engine.RegisterPrefab("boss_ga", RobotBoss);
			Engine.RegisterPrefab("doctor_ga", RobotDoctor);
			Engine.RegisterPrefab("boss_lr", JungleBoss);
			Engine.RegisterPrefab("boss_ml", DoctorBoss);
			Engine.RegisterPrefab("enemy_ml_ghost", Ghost);
			// Both hit-react prefabs come from one builder. Only the enraged flag differs, and it
			// ends up in triggeredTransition.
			Engine.RegisterPrefab("enemy_ml_hitreact", () => HitReact("enemy_ml_hitreact", false));
			Engine.RegisterPrefab("enemy_ml_hitreact_enraged", () => HitReact("enemy_ml_hitreact_enraged", true));
			Engine.RegisterPrefab("enemy_ml_skitter", Skitter);
			// Each boss stage is built along z and then turned onto the field by Turned, like the
			// game scenes.
			Engine.RegisterLevel(BossStage("ga"), Turned(RobotBossStage));
			Engine.RegisterLevel(BossStage("lr"), Turned(JungleBossStage));
			Engine.RegisterLevel(BossStage("ml"), Turned(DoctorBossStage));
		}

		static GameObject Prefab(string name) => (GameObject)Resources.Load(name);

		/// <summary>
		/// First throws if no stage location has this id, so an unknown id fails while the level is
		/// being built.
		/// </summary>
		static GameObject Mob(string id) => Prefab(stageLocations.First(l => l.id == id).mob);

		/// <summary>
		/// Min and max are both set to count, so a slot always spawns exactly count enemies.
		/// </summary>
		static WaveSlot Slot(GameObject enemy, int count, float delay = 1, params GameObject[] positions) =>
			new WaveSlot { Enemy = enemy, NumberAppearingMin = count, NumberAppearingMax = count, SpawnDelay = delay, PositionOverride = positions };

		/// <summary>The object tagged Stage with a boss stage script, its five spawn positions and the rotation target.</summary>
		static T BossStageRoot<T>(string name, location loc) where T : fc_stage
		{
			// Built at the origin and left unturned by Turned, which turns only the stage's
			// position and its children.
			GameObject root = Obj(name, null, default, "Stage");
			GameObject[] spawns = new GameObject[5];
			for (int i = 0; i < spawns.Length; i++)
			{
				// The five spawns sit at x = -80, -40, 0, 40, 80 on the far line z = 330, named
				// _01.._05. The single "0" pad holds only for up to nine spawns.
				spawns[i] = Obj("spawnposition_0" + (i + 1), root, new Vector3(-80 + 40 * i, 0, 330));
				Fill(Add<fc_spawnposition>(spawns[i]));
			}
			T s = Add<T>(root);
			s.locationType = loc;
			s.myStage = locationProgression.BOSS;
			s.nextStage = "";
			s.specialStageBonus = 500;
			s.AllSpawnPoints = spawns;
			// This target sits 5000 down -z, so the direction to it is almost the same from every
			// spawn.
			s.spawnRotationTarget = Obj("spawnRotationTarget", root, new Vector3(0, 0, -5000));
			return s;
		}

		/// <summary>The boss health bar on the UI camera: the bar with its background "HealthBarBG".</summary>
		static GameObject BossHealthBar()
		{
			GameObject go = Obj("boss_healthbar");
			Add<UIProgressBar>(go);
			Obj("HealthBarBG", go);
			return go;
		}

		// ---------------- ga: the robot ----------------

		static void RobotBossStage()
		{
			fc_stage_ga_boss s = BossStageRoot<fc_stage_ga_boss>("stage_ga_boss", location.ROBOT);
			s.bossClass = Prefab("boss_ga");
			s.docClass = Prefab("doctor_ga");
			// Field values are not transforms, so Turned never touches them; they are turned by
			// hand here.
			s.docPosition = Turn * new Vector3(-150, 0, 380);
			// Turn's y angle reads as 270, so this is 180 + 270 = 450, which faces the same way as
			// 90.
			s.docRotation = 180 + Turn.eulerAngles.y;
			GameObject mob = Mob("ga");
			s.Waves = new[]
			{
				new Wave { WaveMessage = "Vanquish the robot!", MessageTime = 3, MessageAlertColor = "red", TimeToDefeat = 6, WaveSlots = new[] { Slot(mob, 2, 1.5f, new GameObject[0]) } },
				new Wave { TimeToDefeat = 6, WaveSlots = new[] { Slot(mob, 3, 1.5f, new GameObject[0]) } },
			};
			Fill(s);
		}

		/// <summary>
		/// The robot: a body at the origin of the stage with two horizontal pistons and an upright one that slam the
		/// ground and let enemies out, and an eye stalk that comes down to look around or to fire its laser. Each part
		/// is hidden until the boss shows it; a hit on any shown part hurts the boss.
		/// </summary>
		static GameObject RobotBoss()
		{
			GameObject root = Obj("boss_ga");
			fc_enemy_boss_ga boss = Add<fc_enemy_boss_ga>(root);
			boss.health = 100;
			boss.eyeRetreatDamageIdle = 30;
			boss.eyeRetreatDamageLaser = 10;
			boss.laserDamage = 40;
			// The left and upright pistons share this one array and let out the location's mob.
			// The right piston and the eye let out nothing.
			gaboss_spawnInfo[] spawn = { new gaboss_spawnInfo { spawnClass = Mob("ga"), introAnim = "intro_piston" } };
			boss.pistonLeft = RobotPart("pistonLeft", root, boss, new Vector3(-150, 0, 250), spawn);
			boss.pistonRight = RobotPart("pistonRight", root, boss, new Vector3(150, 0, 250), new gaboss_spawnInfo[0]);
			boss.pistonUp = RobotPart("pistonUp", root, boss, new Vector3(0, 0, 200), spawn);
			boss.eyeStalk = RobotPart("eyeStalk", root, boss, new Vector3(0, 60, 300), new gaboss_spawnInfo[0]);
			// 30 ahead of the eye stalk on its own z, so the joint turns along with the stalk.
			boss.laserJoint = Obj("laserJoint", boss.eyeStalk, new Vector3(0, 0, 30)).transform;
			boss.laserProjectile = Prefab("boss_ga_laser");
			boss.spawnRotationTarget = Obj("spawnRotationTarget", root, new Vector3(0, 0, -5000));
			boss.healthBarGO = Prefab("boss_healthbar");
			boss.pistonHorizontalSound = Sound("pistonHorizontalSound", root, "piston_h_slam", "piston_h_open", "piston_h_close", "piston_h_destroyed");
			boss.pistonVerticalSound = Sound("pistonVerticalSound", root, "piston_v_slam", "piston_v_open", "piston_v_close", "piston_v_destroyed", "piston_v_goo", "piston_v_goo_free");
			boss.eyeSound = Sound("eyeSound", root, "eye_descend", "eye_ascend", "eye_look", "eye_charge", "eye_fire", "eye_pain",
				"eye_destroyed", "eye_look_l", "eye_look_r", "eye_look_c_from_l", "eye_look_c_from_r");
			boss.eyeSoundLooping = Sound("eyeSoundLooping", root, "eye_charging");
			// Set after Sound so that only the charging hum repeats.
			boss.eyeSoundLooping.loop = true;
			boss.bossSound = Sound("bossSound", root, "robot_hum");
			Fill(boss);
			// Only direct children are turned here. The joints below them follow their parents.
			foreach (Transform part in root.transform) TurnAround(part);	// the stage sets the robot down unturned
			return root;
		}

		/// <summary>
		/// Clip lengths are in seconds. Every part gets the full set, whichever clips its script
		/// plays.
		/// </summary>
		static readonly (string clip, float length)[] robotPartClips =
		{
			("descend", 1), ("ascend", 1), ("idle_c", 1.5f), ("idle_l", 1.5f), ("idle_r", 1.5f), ("look_l", 0.5f), ("look_r", 0.5f),
			("look_c_from_l", 0.5f), ("look_c_from_r", 0.5f), ("pain_c", 0.5f), ("pain_l", 0.5f), ("pain_r", 0.5f),
			("charge_st", 1), ("charge_id", 1), ("charge_en", 0.5f), ("charge_cancel", 0.5f),
			("floor_slam_st", 0.5f), ("floor_slam_id", 2), ("floor_slam_en", 0.5f), ("goo_id", 1), ("goo_en", 0.5f),
			("destroyed_fall", 1), ("destroyed_idle", 1), ("destroyed_fall_h_right", 1), ("destroyed_idle_h_right", 1),
		};

		/// <summary>A part of the robot: an enemy-tagged trigger box on the blocker layer, its clips, and its spawn joint.</summary>
		static GameObject RobotPart(string name, GameObject root, fc_enemy_boss_ga boss, Vector3 position, gaboss_spawnInfo[] spawn)
		{
			GameObject go = Obj(name, root, position, "Enemy", LayerEnemyBlocker);
			BoxCollider box = Add<BoxCollider>(go);
			box.isTrigger = true;
			// A 40 cube centred on the part, so a touch or shot anywhere in it counts as a hit on
			// the part.
			box.size = new Vector3(40, 40, 40);
			Animation anim = Add<Animation>(go);
			foreach (var c in robotPartClips) anim.AddClip(c.clip, c.length);
			fc_enemy_boss_ga_part part = Add<fc_enemy_boss_ga_part>(go);
			part.boss = boss;
			part.enemySoundCatagory = enemyCatagory.BOSS;
			part.spawnInfo = spawn;
			part.spawnJoint = Obj("spawnJoint", go, new Vector3(0, 0, -25)).transform;
			part.targettingOffset = 20;
			Fill(part);
			// Set after Fill, so it stays null whatever Fill leaves. The parts carry no health bar
			// of their own; the boss's healthBarGO is the one.
			part.healthBarGO = null;
			return go;
		}

		/// <summary>The robot's laser: a line drawn from the eye to the fort piece it burns.</summary>
		static GameObject Laser()
		{
			GameObject go = Obj("boss_ga_laser");
			Add<LineRenderer>(go);
			Fill(Add<fc_projectile_beam>(go));
			return go;
		}

		/// <summary>The doctor's voice, in the slots of soundSlots_doc.</summary>
		static readonly string[] DocClips = { "doc_laugh", "doc_launch_waves", "doc_slip", "doc_fall", "doc_giggle", "doc_angry", "doc_stage_intro1", "doc_stage_intro2", "doc_stage_intro3" };

		/// <summary>The doctor who watches the robot fight: his clips and his voice (soundSlots_doc).</summary>
		static GameObject RobotDoctor()
		{
			GameObject go = Obj("doctor_ga");
			Animation anim = Add<Animation>(go);
			anim.AddClip("watching_ga", 3);
			anim.AddClip("robot_death", 3);
			Sound("docSound", go, DocClips);
			return go;
		}

		// ---------------- lr: the jungle boss ----------------

		static void JungleBossStage()
		{
			fc_stage_lr_boss s = BossStageRoot<fc_stage_lr_boss>("stage_lr_boss", location.JUNGLE);
			// These are method names looked up by string, so they must match the stage script's
			// methods exactly.
			s.functionStageStart = "InitBoss";
			// The boss comes once, with no delay, from the middle spawn (x = 0).
			s.BossWaveSlot = Slot(Prefab("boss_lr"), 1, 0, s.AllSpawnPoints[2]);
			// Turned by hand because it is a field: (0, 0, 120) becomes (-120, 0, 0).
			s.bossDestination = Turn * new Vector3(0, 0, 120);
			GameObject mob = Mob("lr");
			s.Waves = new[]
			{
				new Wave { WaveMessage = "The jungle beast wakes!", MessageTime = 3, MessageAlertColor = "red", TimeToDefeat = 6, WaveSlots = new[] { Slot(mob, 2, 1, new GameObject[0]) } },
				new Wave { functionStartWave = "BossWalk", TimeToDefeat = 8, WaveSlots = new[] { Slot(mob, 2, 1, new GameObject[0]) } },
				new Wave { functionStartWave = "BossWalk", WaitForEnemyDeath = true, WaveSlots = new[] { Slot(mob, 2, 1, new GameObject[0]) } },
			};
			Fill(s);
		}

		/// <summary>The jungle boss: a big enemy that comes in, roars, and walks a step at a time at the fort.</summary>
		static GameObject JungleBoss()
		{
			GameObject go = Obj("boss_lr", null, default, "Enemy", LayerEnemy);
			CharacterController body = Add<CharacterController>(go);
			// Centre at half the height, so the capsule runs from the ground at y = 0 up to y =
			// 60.
			body.center = new Vector3(0, 30, 0);
			body.radius = 25;
			body.height = 60;
			Animation anim = Add<Animation>(go);
			foreach (var (clip, length) in new[] { ("intro", 1f), ("roar", 2.5f), ("idle", 1f), ("walk", 1f), ("attack", 1.5f), ("pain", 0.4f), ("death", 2f) })
				anim.AddClip(clip, length);
			fc_enemy_boss b = Add<fc_enemy_boss>(go);
			b.health = 120;
			b.enemySoundCatagory = enemyCatagory.BOSS;
			b.enemyPickupClass = pickupSourceType.HEAVY;
			b.dropChance = 0;
			b.XP = 100;
			b.targettingOffset = 40;
			b.uiHealthBarVerticalOffset = 70;
			b.anims_Intro = new[] { "intro" };
			b.anims_Roar = new[] { "roar" };
			b.anims_Idle = new[] { "idle" };
			b.anims_Walk = new[] { "walk" };
			b.anims_Attack = new[] { "attack" };
			b.anims_Pain = new[] { "pain" };
			b.anims_Death = new[] { "death" };
			b.painJoint = go.transform;
			b.docSounds = Sound("docSounds", go, "doc_laugh", "doc_launch_waves", "doc_slip", "doc_fall", "doc_giggle", "doc_angry");
			b.healthBarGO = Prefab("enemy_healthbar");
			Fill(b);
			return go;
		}

		// ---------------- ml: the doctor ----------------

		static void DoctorBossStage()
		{
			// A root object of the level, so Turned carries it onto the field with the stage.
			GameObject trapdoor = Obj("trapdoor", null, new Vector3(0, 0, 300));
			Animation anim = Add<Animation>(trapdoor);
			foreach (string clip in new[] { "open", "idle_open", "close", "idle_closed" }) anim.AddClip(clip, 1);
			Add<fc_trapdoor>(trapdoor);

			fc_stage_ml_boss s = BossStageRoot<fc_stage_ml_boss>("stage_ml_boss", location.MONSTER);
			s.boss = Prefab("boss_ml");
			s.launchTime = 2;
			s.angryTime = 2;
			GameObject mob = Mob("ml"), ghost = Prefab("enemy_ml_ghost"), skitter = Prefab("enemy_ml_skitter");
			GameObject hitreact = Prefab("enemy_ml_hitreact"), enraged = Prefab("enemy_ml_hitreact_enraged");
			// Indices 0..4 are the spawns at x = -80..80 from BossStageRoot.
			GameObject[] p = s.AllSpawnPoints;
			s.Waves = new[]
			{
				new Wave { WaveMessage = "The doctor is in!", MessageTime = 3, MessageAlertColor = "red", TimeToDefeat = 8,
					WaveSlots = new[] { Slot(skitter, 2, 1, p[1], p[3]), Slot(mob, 1, 1, p[2]) } },
				new Wave { TimeToDefeat = 10, WaveSlots = new[] { Slot(enraged, 2, 0.5f, p[0], p[1]), Slot(ghost, 1, 1, p[0]) } },
				new Wave { TimeToDefeat = 10, WaveSlots = new[] { Slot(hitreact, 2, 1, p[3], p[4]) } },
			};
			Fill(s);
		}

		/// <summary>
		/// The doctor at his console on a platform below the trapdoor: he rises, watches, launches his waves, gets angry,
		/// and sinks a level each time his health passes a damage stage; at the end he falls.
		/// </summary>
		static GameObject DoctorBoss()
		{
			// Set 100 below the floor. With the platform's centre at 50 and its height at 100, its
			// top starts at y = 0.
			GameObject go = Obj("boss_ml", null, Turn * new Vector3(0, -100, 300), "Enemy", LayerEnemy);	// set down where it stands, under the trapdoor
			// the platform with the doctor at his console on it: tall enough that, sunk by his damage stages, he stays above the floor
			CharacterController body = Add<CharacterController>(go);
			body.center = new Vector3(0, 50, 0);
			body.radius = 20;
			body.height = 100;
			Animation platform = Add<Animation>(go);
			foreach (var (clip, length) in new[] { ("plat_stop_up", 0.5f), ("plat_stop_down", 0.5f), ("pain", 0.4f), ("death", 1f) })
				platform.AddClip(clip, length);
			// The doctor is a child at 40 up the platform, so he rises and sinks with it.
			GameObject doctor = Obj("madDoctor", go, new Vector3(0, 40, 0));
			Animation anim = Add<Animation>(doctor);
			foreach (var (clip, length) in new[] { ("laugh", 2f), ("angry", 1.5f), ("launch_waves", 1.5f), ("damaged", 1f), ("watching", 2f), ("fall", 1.5f) })
				anim.AddClip(clip, length);
			fc_enemy_boss_ml b = Add<fc_enemy_boss_ml>(go);
			b.madDoctor = doctor;
			b.health = 60;
			b.damageLevels = 3;
			b.totalVerticalDistance = 100;
			b.totalDamageDistance = 60;
			b.moveSpeedUp = 2;
			b.moveSpeedDown = 1.5f;
			b.moveSpeedFall = 3;
			b.animLaugh = "laugh";
			b.animAngry = "angry";
			b.animLaunchWaves = "launch_waves";
			b.animDamaged = "damaged";
			b.animWatching = "watching";
			b.animFall = "fall";
			b.animPlatStopUp = "plat_stop_up";
			b.animPlatStopDown = "plat_stop_down";
			b.enemySoundCatagory = enemyCatagory.BOSS;
			b.dropChance = 0;
			b.XP = 100;
			b.targettingOffset = 75;
			b.uiHealthBarVerticalOffset = 80;
			b.anims_Pain = new[] { "pain" };
			b.anims_Death = new[] { "death" };
			b.painJoint = go.transform;
			b.docSound = Sound("docSound", go, "doc_laugh", "doc_launch_waves", "doc_slip", "doc_fall", "doc_giggle", "doc_angry");
			b.consoleSound = Sound("consoleSound", go, "console_bloops", "console_fall", "console_move_start", "console_move_loop", "console_move_stop", "console_slip");
			b.trapdoorSound = Sound("trapdoorSound", go, "trapdoor_open", "trapdoor_close");
			b.healthBarGO = Prefab("enemy_healthbar");
			Fill(b);
			return go;
		}

		// ---------------- the special enemies ----------------

		/// <summary>The ghost: walks a while, then looks for an enemy near it that can be enraged and casts at it.</summary>
		static GameObject Ghost()
		{
			fc_enemy_ghost g = EnemyBody<fc_enemy_ghost>("enemy_ml_ghost", 30, enemyCatagory.FLYING, 15, ("cast", 1.5f));
			g.animCast = "cast";
			g.castFXDelay = 0.5f;
			g.castOffset = new Vector3(0, 20, 0);
			g.timeToWalk = 2;
			g.walkSpeed = 15;
			Fill(g);
			return g.gameObject;
		}

		/// <summary>The hit-react monster: after a hit (or, enraged, when a ghost casts at it) it transforms and runs.</summary>
		static GameObject HitReact(string name, bool enraged)
		{
			fc_enemy_hitreact h = EnemyBody<fc_enemy_hitreact>(name, 40, enemyCatagory.TOUGH, 15, ("transform", 1f), ("walk_alt", 0.8f), ("attack_alt", 1f), ("pain_alt", 0.4f));
			// The only difference between the two hit-react prefabs.
			h.triggeredTransition = enraged;
			h.transitionDelay = 0.3f;
			h.anims_Transition = new[] { "transform" };
			h.anims_WalkAlt = new[] { "walk_alt" };
			h.anims_AttackAlt = new[] { "attack_alt" };
			h.anims_PainAlt = new[] { "pain_alt" };
			h.walkAltSpeed = 50;
			h.walkAltSync = 25;
			h.damageAmount = 2;
			Fill(h);
			return h.gameObject;
		}

		/// <summary>The skitter: scuttles towards one of its targets along the fort, stops, and picks another.</summary>
		static GameObject Skitter()
		{
			fc_enemy_skitter s = EnemyBody<fc_enemy_skitter>("enemy_ml_skitter", 20, enemyCatagory.FAST, 15);
			s.walkSpeed = 45;
			s.timeToWalk = 1.5f;
			s.timeToWalk_randomOffset = 0.5f;
			s.timeToIdle = 0.75f;
			// New root targets are made at every build: x = -120..120 in steps of 60 along z = 40,
			// the fort line. This covers the three piece centres and the gaps beside them.
			s.moveTargets = new[] { -120, -60, 0, 60, 120 }.Select(x => Obj("skitterTarget_" + x, null, new Vector3(x, 0, 40))).ToArray();
			Fill(s);
			return s.gameObject;
		}
	}
}
