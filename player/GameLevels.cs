// The game scenes ga / lr / ml: the main loop with its managers, the UI and store, the two kids, the fort and the
// ground; and the prefabs the game loads by name (weapons, kid models, skins' materials, pickups).
using System;
using System.Collections.Generic;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		/// <summary>
		/// Used as the layer argument of Obj for kids, enemies, pickups and ground. Keep them in
		/// step with the layers the game's scripts test.
		/// </summary>
		public const int LayerEnemy = 8, LayerCharacter = 11, LayerPickup = 12, LayerGround = 14;
		/// <summary>Where the camera of the game scenes looks: the middle of the field, the fort at its near end.</summary>
		public static readonly Vector3 FieldCenter = new Vector3(0, 0, 150);
		/// <summary>
		/// The game's field runs along x, the enemies coming from -x towards the fort and the kids, as its code assumes
		/// (knockback and fear bounds, the splash fan, the robot's slams): the game levels are laid out along z and turned.
		/// </summary>
		public static readonly Quaternion Turn = Quaternion.Euler(0, -90, 0);

		/// <summary>Builds a level laid out along z, then turns its new objects (but cameras) onto the game's field.</summary>
		public static Action Turned(Action build) => () =>
		{
			// Taken before the build so that only objects the build creates are turned. Anything
			// already in the scene is left as it is.
			HashSet<Transform> before = new HashSet<Transform>(Engine.All<Transform>());
			build();
			// Only roots are turned, since children move with them. Cameras are skipped because
			// they are placed in final field coordinates.
			foreach (Transform t in Engine.All<Transform>())
				if (t.parent == null && !before.Contains(t) && !t.GetComponent(typeof(Camera)))
				{
					if (!t.GetComponent(typeof(fc_stage))) { TurnAround(t); continue; }
					// a stage stays square to the world: fc_stage faces its spawns by the angle to its own forward
					foreach (Transform child in t) TurnAround(child);
					// The stage's position is turned but its rotation is not.
					t.position = Turn * t.position;
				}
		};

		/// <summary>Turns an object about the origin onto the game's field.</summary>
		public static void TurnAround(Transform t)
		{
			t.position = Turn * t.position;
			t.rotation = Turn * t.rotation;
		}

		// The store's lists in the order of p1Weapons (kid 1, 7 = none) and p2Weapons (kid 2, 6 = none),
		// by the names Resources.Load knows them, with the weapon script each prefab carries.
		public static readonly (string id, Type script)[] Player1Weapons =
		{
			("weapon_toss", typeof(fc_weapon_defaulttoss)), ("weapon_supershot", typeof(fc_weapon_defaulttoss)),
			("weapon_splashgun", typeof(fc_weapon_splashgun)), ("weapon_cannon", typeof(fc_weapon_defaulttoss)),
			("weapon_lasergun", typeof(fc_weapon_lasergun)), ("weapon_freeze", typeof(fc_weapon_defaulttoss)),
			("weapon_rocket", typeof(fc_weapon_defaulttoss))
		};
		public static readonly (string id, Type script)[] Player2Weapons =
		{
			("utility_grenade", typeof(fc_weapon_defaultlob)), ("utility_instashield", typeof(fc_weapon_defaultlob)),
			("utility_fearbomb", typeof(fc_weapon_defaultlob)), ("utility_mine", typeof(fc_weapon_defaultlob)),
			("utility_turret", typeof(fc_weapon_defaultlob)), ("utility_googrenade", typeof(fc_weapon_defaultlob))
		};

		static partial void RegisterGame()
		{
			Engine.RegisterLevel("ga", Turned(() => GameScene("ga")));
			Engine.RegisterLevel("lr", Turned(() => GameScene("lr")));
			Engine.RegisterLevel("ml", Turned(() => GameScene("ml")));
			foreach (var w in Player1Weapons) RegisterWeapon(w.id, w.script, 1);
			foreach (var w in Player2Weapons) RegisterWeapon(w.id, w.script, 2);
			foreach (string model in new[] { "original_p1", "original_p2", "newmodel_girl_1", "newmodel_boy_3", "newmodel_mummyboy" })
				Engine.RegisterPrefab(model, () => { GameObject m = Obj(model); Add<SkinnedMeshRenderer>(Obj("mesh", m)).sharedMesh = new Mesh { name = model }; return m; });
			Engine.RegisterPrefab("pickup_coin", () => Pickup("pickup_coin", typeof(fc_pickup_coin), null));
			foreach (var (id, script) in new[] { ("powerup_coinboost", typeof(fc_powerup_coinboost)), ("powerup_bonuscoins", typeof(fc_powerup_bonuscoins)),
				("powerup_cooldown", typeof(fc_powerup_cooldownboost)), ("powerup_attack", typeof(fc_powerup_attackboost)) })
				Engine.RegisterPrefab(id, () => Pickup(id, script, id));
			foreach (string skin in new[] { "boys_pl_base skin", "boys_pl_base altskin", "boys_pl_base altskin2", "girl_pl_base skin",
				"girl_pl_base altskin", "boys_pl_big_base skin", "boys_pl_big_base altskin", "mummy skin" })
				Engine.RegisterPrefab(skin, () => new Material { name = skin });
		}

		/// <summary>
		/// Registered prefabs are the slot-0 weapon.
		/// </summary>
		static void RegisterWeapon(string id, Type script, int player) => Engine.RegisterPrefab(id, () => Weapon(id, script, player, 0));

		/// <summary>A weapon as its prefab holds it at an upgrade slot (the prefab itself: slot 0, carrying the upgrades).</summary>
		static GameObject Weapon(string id, Type script, int player, int slot)
		{
			GameObject go = Obj(id);
			Add<Animation>(go);
			fc_weapon w = (fc_weapon)go.AddComponent(script);
			w.weaponID = id;
			// Kid 1's weapons toss and kid 2's utilities lob, matching the two lists.
			w.weaponType = player == 1 ? weaponFireType.TOSS : weaponFireType.LOB;
			w.projectile = Projectile("projectile_" + id, go);
			w.projectileSpawnPositions = new[] { Obj("projectileSpawn", go, new Vector3(0, 5, 0)) };
			w.mySound = Sound(id + "_sound", go);
			WeaponSpecials(go, w, player);
			WeaponEffects(w);
			// For each upgrade slot i, this builds a whole weapon and keeps only its projectile.
			WeaponUpgrades(w, slot, i => ((fc_weapon)Weapon(id, script, player, i).GetComponent(typeof(fc_weapon))).projectile);
			Fill(w);
			return go;
		}

		/// <summary>A coin or powerup: tapped through its collider on the pickup layer.</summary>
		static GameObject Pickup(string name, Type script, string prefID)
		{
			GameObject go = Obj(name, null, default, "Pickup", LayerPickup);
			Add<SphereCollider>(go).radius = 10;
			Add<Rigidbody>(go);
			Add<Animation>(go);
			fc_pickup p = (fc_pickup)go.AddComponent(script);
			// Only powerups take the id. The coin passes null and never reads it.
			if (p is fc_pickup_powerup powerup) powerup.prefID = prefID;
			Fill(p);
			return go;
		}

		/// <summary>A projectile: a small trigger sphere with a body that flies.</summary>
		static GameObject Projectile(string name, GameObject owner)
		{
			GameObject p = Obj(name);
			p.tag = "Projectile";
			SphereCollider c = Add<SphereCollider>(p);
			c.isTrigger = true;
			c.radius = 4;
			Add<Rigidbody>(p);
			fc_projectile script = Add<fc_projectile>(p);
			script.mySound = Sound(name + "_sound", p);
			Fill(script);
			return p;
		}

		static void GameScene(string scene)
		{
			Add<fc_all>(Obj("fc_all"));
			Add<fc_storekit_quit>(Obj("storekit_quit"));
			// Not turned by Turned, so it is placed directly in field coordinates. It looks at
			// Turn * FieldCenter = (-150, 0, 0).
			Camera cam = Camera("Camera Main", new Vector3(221.4004f, 322.1556f, 49.34207f), Quaternion.identity, "MainCamera");
			cam.transform.LookAt(Turn * FieldCenter);
			Camera("Camera UI", new Vector3(0, 0, -1000), Quaternion.identity, null, true);

			GameObject loop = Obj("mainloop", null, default, "MainLoop");
			fc_mainloop main = Add<fc_mainloop>(loop);
			Add<fc_statTracker>(loop);
			fc_pickupManager pickups = Add<fc_pickupManager>(loop);
			fc_oneshotmanager oneshots = Add<fc_oneshotmanager>(loop);
			oneshots.guardianID = "oneshot_guardian";
			oneshots.defenseID = "oneshot_defense";
			main.gameCamera = cam;
			main.levelType = levelLoadType.GAME;

			GameObject music = Obj("music");
			Add<AudioSource>(music).clip = new AudioClip { name = "bgm_" + scene, length = 90 };
			Add<fc_audioMusic>(music);
			fc_audiomanager audio = Add<fc_audiomanager>(Obj("audiomanager"));
			audio.musicPlayer = music.audio;
			// Eight enemy sound slots, named enemy0..enemy7.
			audio.enemies = new SfxEnemy[8];
			for (int i = 0; i < audio.enemies.Length; i++) audio.enemies[i] = new SfxEnemy { enemyName = "enemy" + i };
			Fill(audio);
			main.audioManager = audio;
			fc_strings strings = Add<fc_strings>(Obj("strings"));
			strings.DefendYourFort = "Defend your fort!";
			strings.AnEnemyApproaches = "An enemy approaches!";
			main.strings = strings;

			GameObject uiGO = Obj("UIScriptManager", null, default, "UIScriptManager");
			fc_ui ui = Add<fc_ui>(uiGO);
			main.UIScriptManager = ui;
			oneshots.UIManagerScript = ui;
			Store(ui, main);

			// The kids stand at x = ±20 on z = 0, the near end behind the fort, before the turn.
			main.character1 = Kid("boy_1", 1, new Vector3(-20, 0, 0), cam);
			main.character2 = Kid("boy_2", 2, new Vector3(20, 0, 0), cam);

			Fort(main, scene);
			Ground();
			foreach (string marker in new[] { "targetUIHoldingGO", "er_01", "er_02", "er_grenade_01", "er_grenade_02", "er_grenade_no_02", "er_arrow_01", "er_arrow_02", "er_arrow_no_01" })
				Obj(marker);
			main.previewPositions = new[] { Obj("preview_01", null, new Vector3(-40, 0, 200)).transform, Obj("preview_02", null, new Vector3(0, 0, 200)).transform, Obj("preview_03", null, new Vector3(40, 0, 200)).transform };
			main.previewStageNum = Make<SpriteText>("previewStageNum", loop).gameObject;
			foreach (string text in new[] { "goldStringGameObject", "scoreStringGameObject", "waveStringGameObject" })
				Set(ui, text, Make<SpriteText>(text, uiGO).gameObject);
			pickups.pickup_coin = (GameObject)Resources.Load("pickup_coin");
			pickups.Powerups = new Powerups();
			pickups.Powerups.CoinBoost = new Powerup { powerup = (GameObject)Resources.Load("powerup_coinboost"), type = PowerupType.COINBOOST };
			pickups.Powerups.BonusCoins = new Powerup { powerup = (GameObject)Resources.Load("powerup_bonuscoins"), type = PowerupType.BONUSCOINS };
			pickups.Powerups.cooldownBoost = new Powerup { powerup = (GameObject)Resources.Load("powerup_cooldown"), type = PowerupType.COOLDOWNBOOST };
			pickups.Powerups.attackBoost = new Powerup { powerup = (GameObject)Resources.Load("powerup_attack"), type = PowerupType.ATTACKBOOST };
			main.stageDoctor = Obj("stageDoctor", null, new Vector3(0, 0, 320));
			Add<Animation>(main.stageDoctor);
			main.stageDocSound = Sound("stageDocSound", main.stageDoctor, DocClips);
			SpecialScene(main, ui, oneshots);
			StageScene(main, ui);
			Fill(main);
			Fill(pickups);
			Fill(oneshots);
			Fill(ui);
		}

		static GameObject Kid(string name, int number, Vector3 position, Camera cam)
		{
			GameObject kid = Obj(name, null, position, "Player", LayerCharacter);
			// Aimed before the turn at the unturned centre. Both are turned about the origin
			// together, so the kid still faces the field afterwards.
			kid.transform.LookAt(FieldCenter);
			CapsuleCollider body = Add<CapsuleCollider>(kid);
			body.radius = 8; body.height = 30; body.center = new Vector3(0, 15, 0);
			Animation anim = Add<Animation>(kid);
			anim.AddClip("intro1", 1.5f);
			fc_character c = Add<fc_character>(kid);
			c.characterNumber = number;
			c.characterID = "player" + number;
			c.gameCamera = cam;
			c.myMesh = Make<SkinnedMeshRenderer>("mesh", kid);
			// These names match the kid model prefabs registered in RegisterGame.
			c.myMesh.sharedMesh = new Mesh { name = number == 1 ? "original_p1" : "original_p2" };
			c.weaponAttachBone = Obj("weapon_bone", kid, new Vector3(0, 20, 0)).transform;
			Fill(c);
			return kid;
		}

		static void Fort(fc_mainloop main, string scene)
		{
			// Any scene other than ga or lr gets the monster fort.
			string id = scene == "ga" ? "fort_robot" : scene == "lr" ? "fort_jungle" : "fort_monster";
			main.fortpieces = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// Pieces are centred at x = -60, 0, 60 on z = 40. At 50 wide, a 10 gap is left
				// between neighbours.
				GameObject piece = Obj("fortpiece_0" + (i + 1), null, new Vector3(-60 + 60 * i, 0, 40));
				// the robot lab's middle piece is a forcefield
				fc_fortpiece f = scene == "ga" && i == 1 ? FortPiece<fc_fortpiece_forcefield>(piece, 50) : FortPiece<fc_fortpiece>(piece, 50);
				f.fortpieceID = id;
				// the health of each of its three damage stages, by upgrade slot (global.GetUnlockLevelSlot: 0..5)
				f.healthLevel1 = new float[] { 100, 120, 140, 160, 180, 200 };
				f.healthLevel2 = new float[] { 150, 180, 210, 240, 270, 300 };
				f.healthLevel3 = new float[] { 200, 240, 280, 320, 360, 400 };
				f.renderStages = new Renderer[] { Make<MeshRenderer>("stage0", piece), Make<MeshRenderer>("stage1", piece), Make<MeshRenderer>("stage2", piece) };
				foreach (Renderer stage in f.renderStages) stage.material.mainTexture = new Texture { name = stage.name };	// each damage stage's own art
				f.renderStages2 = new Renderer[0];
				Fill(f);
				main.fortpieces[i] = piece;
				// Each piece gets a game-over box 20 nearer the kids, as wide as the piece (50).
				GameObject behind = Obj("gameOverTrigger_0" + (i + 1), null, new Vector3(-60 + 60 * i, 0, 20));
				BoxCollider trigger = Add<BoxCollider>(behind);
				trigger.isTrigger = true;
				trigger.size = new Vector3(50, 30, 10);
				fc_gameOverTrigger g = Add<fc_gameOverTrigger>(behind);
				g.MainLoopGO = main.gameObject;
				g.myFortPiece = f;
			}
		}

		/// <summary>
		/// A fort piece (or a blocker, T): the trigger box the enemies walk into, its clips and its script. Its width runs
		/// along its own x, which the game scene's turn (or a turret's own turn) lays across the field; a shield lands
		/// unturned, so its width runs along z.
		/// </summary>
		static T FortPiece<T>(GameObject go, float width, bool unturned = false) where T : fc_fortpiece
		{
			BoxCollider box = Add<BoxCollider>(go);
			box.isTrigger = true;
			// An unturned shield swaps x and z so that its width still lies across the field.
			box.size = unturned ? new Vector3(10, 30, width) : new Vector3(width, 30, 10);
			// Centre at half the height, so the box runs from the ground at y = 0 up to y = 30.
			box.center = new Vector3(0, 15, 0);
			Add<Animation>(go);
			return Add<T>(go);
		}

		static void Ground()
		{
			// The top sits at y = 0 (centre -5, 10 thick), over x = -200..200 and z = 50..550.
			GameObject ground = Obj("GroundCollision", null, new Vector3(0, -5, 300), "Ground", LayerGround);
			Add<BoxCollider>(ground).size = new Vector3(400, 10, 500);
			Fill(Add<fc_ground>(ground));
			// The fort strip's top is at y = 1, 1 above the field ground, over z = 0..60 where the
			// fort stands.
			GameObject fort = Obj("GroundFortCollision", null, new Vector3(0, -4, 30), "GroundFort", LayerGround);
			Add<BoxCollider>(fort).size = new Vector3(400, 10, 60);
			Fill(Add<fc_ground_fort>(fort));
		}
	}
}
