/*
 * Plays stages through as a saved player: Play seeds prefs, starts the location scene named by the
 * stage's first two letters, presses Play at its store and waits for the first wave message, after
 * which each test taps, lobs or presses buttons and checks the printed log, enemy states, score
 * and prefs. Run's "wait" commands step by seconds, while the WaitFor and WaitUntil helpers step
 * one frame at a time up to a limit and then assert, so an event that never comes fails the test
 * instead of hanging it. Some tests change the live stage's waves or a loaded prefab after Play,
 * so only later spawns see the change. Alive is rebuilt on each read and leaves out dying enemies.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Playing a stage (jobs G2-G10, G14, G15, G19): a saved player at the store of a game scene presses Play.</summary>
	public class PlayTests : GameTest
	{
		void Play(string stage, bool hard = false, params (string key, int value)[] saved)
		{
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetInt("launchedTraining", 1);
			PlayerPrefs.SetInt("hardmode", hard ? 1 : 0);
			PlayerPrefs.SetString("stageToLoad", stage);
			PlayerPrefs.SetString("lastPlayedStage", stage);
			// Both the started scene and sceneToLoad are the stage's first two letters, e.g.
			// "ga_s01" gives "ga"; the stage itself comes from stageToLoad.
			PlayerPrefs.SetString("sceneToLoad", stage.Substring(0, 2));
			// Extra values are written after the seeding so they replace seeded ones.
			foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
			Start(stage.Substring(0, 2));
			// The first wave's message waits for a tap, so Play returns with no enemy on the field
			// yet; tests send a tap at 400 470 to start it.
			Run("wait 4", "press playGameGO Button_ContinueToStage");
			WaitFor("[text] waveStringGameObject: Here they come!");
			Run("wait 1.2");
		}

		/// <summary>Frames go by until what the player watches for happens.</summary>
		static void WaitUntil(System.Func<bool> seen, float seconds)
		{
			// The frame limit is seconds over the frame time; at 0.02 seconds a frame, 3 seconds
			// allow 150 frames. The assert after the loop turns a timeout into a failure.
			for (int i = 0; i < seconds / Engine.FrameTime && !seen(); i++) Host.Frames(1);
			Assert.True(seen());
		}

		/// <summary>Frames go by until the text is printed (after the given point of the output), as a player waits for what the screen shows.</summary>
		void WaitFor(string text, float seconds = 10, int from = 0)
		{
			// Searching from the given offset ignores earlier copies of the text, so an older line
			// cannot end the wait.
			for (int i = 0; i < seconds / Engine.FrameTime && Output.IndexOf(text, from) < 0; i++) Host.Frames(1);
			Assert.Contains(text, Output.Substring(from));
		}

		static fc_enemy[] Alive => Engine.All<fc_enemy>().Where(e => e.GetState() != (int)enemyState.DYING).ToArray();

		static void TapOn(Component c) => Host.Tap(Camera.main.WorldToScreenPoint(c.transform.position));

		/// <summary>Kid 2's lob: hold on the kid, drag to just below the enemy (the lob goes a tenth of the screen above the finger), let go.</summary>
		static void Lob(Component at) => Lob(at.transform.position);
		static void Lob(Vector3 at)
		{
			// ScreenOf returns a nullable point; .Value throws if boy_2 gives none.
			Host.Hold(Host.ScreenOf("boy_2").Value);
			Host.Move((Vector2)Camera.main.WorldToScreenPoint(at) - new Vector2(0, Screen.height * 0.1f));
			Host.Release();
		}

		/// <summary>Taps, as a player does, a pickup or else an enemy on the field, every half second, for a while.</summary>
		void TapEnemiesUntilCleared(float seconds, bool pickups = false)
		{
			for (float t = 0; t < seconds; t += 0.5f)
			{
				Component target = pickups ? Engine.All<fc_pickup>().FirstOrDefault(p => !p.bPickedUp) : null;
				// Enemies still in their intro or at x of -300 or less are skipped: one at x =
				// -320 is passed over, one at -290 is tapped.
				if (!target) target = Alive.FirstOrDefault(e => e.GetState() != (int)enemyState.INTRO && e.transform.position.x > -300);
				// A destroyed Unity object tests false, so a target gone since it was chosen is
				// not tapped.
				if (target) TapOn(target);
				Run("wait 0.5");
			}
		}

		static int Score => ((fc_statTracker)fc_mainloop.Instance.GetComponent(typeof(fc_statTracker))).GetCurrentScore();

		[Fact]
		public void WavesComeWithTheirMessageEnemiesAndFormationAndATapSkipsTheWait()
		{
			Play("ga_s01");
			Assert.Empty(Alive);
			int before = Output.Length;
			// The tap hides the wave message at once instead of waiting it out.
			Run("tap 400 470", "frames 2");
			Assert.Contains("[hidden] waveStringRootGameObject", Output.Substring(before));
			Run("wait 1.5");
			Assert.Equal(2, Alive.Length);
			// Both first-wave enemies appear between 270 and 346 to the left of the origin.
			Assert.All(Alive, e => Assert.InRange(-e.transform.position.x, 270, 346));
			Run("wait 8");
			Assert.Contains("[text] waveStringGameObject: An enemy approaches!", Output);
			Assert.Contains("[sound] stage_defend", Output);
			Assert.Equal(2, Alive.Length);
			// The second wave adds two more, one of them the tough robot, which spawns with z
			// between 25 and 55.
			Run("tap 400 470", "wait 1");
			fc_enemy tough = Alive.Single(e => e.name == "enemy_ga_robot_tough(Clone)");
			Assert.InRange(tough.transform.position.z, 25f, 55f);
			Assert.Equal(4, Alive.Length);
			// a progress bar set to start visible wakes up shown, under the UI camera
			fc_progressBar bar = Find<fc_ui>("UIScriptManager").stageProgressBar;
			bar.startVisible = true;
			fc_progressBar shown = (fc_progressBar)Object.Instantiate(bar);
			Assert.DoesNotContain("Exception", Output);
			// A copy made with startVisible set must wake without logging an exception and be
			// placed under the UI camera.
			Assert.Equal("Camera UI", shown.transform.parent.name);
		}

		[Fact]
		public void ARepeatedWaveSpawnsItsSlotsRepeatsEachTime()
		{
			Play("ga_s01");
			Wave first = Engine.All<fc_stage>().Single().Waves[0];
			first.Repeat = 1;
			first.WaveSlots[0].RepeatWave = 1;
			Run("tap 400 470", "wait 8.5", "tap 400 470");
			WaitFor("[text] waveStringGameObject: An enemy approaches!", 12);
			// Unchanged, the first wave gives 2 enemies and the second raises it to 4; with both
			// repeat counts at 1 the test expects 8 by the second message.
			Assert.Equal(8, Alive.Length);
		}

		[Fact]
		public void AWaveWaitingForDeathsWaitsForItsLastSpawnAndAnEmptyOneRunsThrough()
		{
			Play("ga_s01");
			fc_stage stage = Engine.All<fc_stage>().Single();
			Wave first = stage.Waves[0];
			first.WaitForEnemyDeath = true;
			first.TimeToDefeat = 0;
			first.WaveSlots[0].SpawnDelay = 8;
			first.WaveSlots[0].PostWaveDelay = 5;
			// An empty wave waiting for deaths is put between the first and second waves; it must
			// be passed through without an exception.
			stage.Waves = new[] { first, new Wave { WaitForEnemyDeath = true, WaveSlots = new WaveSlot[0] }, stage.Waves[1] };
			Run("tap 400 470", "wait 1");
			// Everything alive is killed within 6.5 seconds, before the slot's 8 second spawn
			// delay, and the next wave must still not start.
			TapEnemiesUntilCleared(6.5f);
			Assert.DoesNotContain("An enemy approaches!", Output);
			// Up to 40 half-second rounds of tapping, about 20 seconds, cover the delayed spawn,
			// its kill and the post-wave delay.
			for (int i = 0; i < 40 && !Output.Contains("An enemy approaches!"); i++) TapEnemiesUntilCleared(0.5f);
			Assert.Contains("An enemy approaches!", Output);
			Assert.DoesNotContain("Exception", Output);
		}

		[Fact]
		public void ATapOnAnEnemyThrowsHitsKillsScoresAndDrops()
		{
			Play("ga_s01");
			Run("tap 400 470", "wait 1.5");
			// A tap on that spot while a wave is running throws nothing.
			Run("tap 400 470", "frames 3");
			Assert.DoesNotContain(Engine.All<fc_projectile>(), p => p.rigidbody.velocity.sqrMagnitude > 0);
			// Ordering by negative x picks the enemy with the largest x.
			fc_enemy first = Alive.OrderBy(e => -e.transform.position.x).First();
			TapOn(first);
			Run("frames 12");
			// Twelve frames after one tap, three projectiles are in flight.
			Assert.Equal(3, Engine.All<fc_projectile>().Count(p => p.rigidbody.velocity.sqrMagnitude > 0));
			WaitUntil(() => first.GetState() == (int)enemyState.DYING, 4);
			Assert.Contains("[text] healthFeedback: -10", Output);
			Assert.Contains("[text] scoreStringGameObject: 10", Output);
			Run("wait 0.3");
			Assert.NotEmpty(Engine.All<fc_pickup>());
			Run("wait 1.2");
			// A destroyed Unity object compares false, so the dead enemy has been removed by now.
			Assert.False(first);
			fc_enemy second = Alive.Single();
			for (int i = 0; i < 16 && second.GetState() != (int)enemyState.DYING; i++) { TapOn(second); Run("wait 0.5"); }
			WaitUntil(() => !second, 2);
			// Here the test expects 20 for two kills, while the next test, tapping every half
			// second, expects 30.
			Assert.Equal(20, Score);
			Assert.Contains("[sound] enemy0_death", Output);
		}

		[Fact]
		public void AnEnemyWithoutAHealthBarIsHitAndKilledAsAnyOther()
		{
			Play("ga_s01");
			((fc_enemy)((GameObject)Resources.Load("enemy_ga_robot")).GetComponent(typeof(fc_enemy))).healthBarGO = null;	// a level's robot that shows no bar
			Run("tap 400 470", "wait 1.5");
			TapEnemiesUntilCleared(8);
			Assert.Equal(10 + 2 * 10, Score);	// the second kill in a row counts twice
			Assert.DoesNotContain("Exception", Output);
		}

		[Fact]
		public void AnEnemyHeldForAScriptedIntroComesInOnlyWhenLetGoAndAKnockbackDoesNotCutItsIntro()
		{
			// The prefab is changed after Play; the tough robot only spawns in the second wave, so
			// its copy takes the change.
			Play("ga_s01");
			fc_enemy prefab = (fc_enemy)((GameObject)Resources.Load("enemy_ga_robot_tough")).GetComponent(typeof(fc_enemy));
			prefab.overrideIntroAnim = true;	// a level's tough robot that waits at its spawn in its idle for the stage's script
			prefab.animOverride = "idle";
			Run("tap 400 470");
			WaitFor("[text] waveStringGameObject: An enemy approaches!", 12);
			Run("wait 1", "tap 400 470", "wait 1");
			fc_enemy tough = Alive.Single(e => e.name == "enemy_ga_robot_tough(Clone)");
			Assert.Equal((int)enemyState.INTRO, tough.GetState());
			Assert.True(tough.animation.IsPlaying("idle"));
			Assert.Null(GameObject.Find("overrideIntroEffect(Clone)"));
			tough.SpawnLocationIntro("intro");	// the script lets it go
			Run("frames 3");
			Assert.NotNull(GameObject.Find("overrideIntroEffect(Clone)"));
			Assert.True(tough.animation.IsPlaying("intro"));
			// Knockback during the intro must not stop the robot reaching WALK with its collider
			// back on.
			tough.Knockback(0.5f, 60);	// a cannon ball's knockback (no shot reaches it: its collider is off while it comes in)
			WaitUntil(() => tough.GetState() == (int)enemyState.WALK, 3);
			Assert.True(tough.collider.enabled);
		}

		[Fact]
		public void Kid2LobsOntoTheGroundSpendsAmmoAndHoldsFireWithNone()
		{
			Play("ga_s01", false, ("utility_grenade_ammo", 2));
			Run("tap 400 470", "wait 2");
			fc_enemy target = Alive.OrderBy(e => -e.transform.position.x).First();
			Lob(target);
			Run("wait 2");
			Assert.Contains("[text] inGameWeaponSlotP201Ammo: 1", Output);
			// One grenade leaves the robot at 10 health; the second kills it.
			Assert.Equal(10, target.health);
			Lob(target);
			// The spot is kept before the robot dies so the third lob has a place to aim.
			Vector3 spot = target.transform.position;
			Run("wait 2");
			Assert.Contains("[text] inGameWeaponSlotP201Ammo: 0", Output);
			Assert.Equal((int)enemyState.DYING, target.GetState());
			Lob(spot);
			Run("wait 2");
			// With no ammo left the third lob throws nothing: two grenade sounds for three lobs.
			Assert.Equal(2, Count("[sound] utility_grenade_sound"));
		}

		[Fact]
		public void ALobShortOfItsRangeDropsAtTheKidAndAMineArmsWithItsIntro()
		{
			Play("ga_s01", false, ("weapons_equipped", 1), ("p1_slot1", 0), ("p1_slot2", 7), ("p2_slot1", 3), ("p2_slot2", 6));
			Run("tap 400 470", "wait 1");
			Lob(GameObject.Find("boy_2").transform.position + new Vector3(-70, 0, 20)); // the field's near edge, nearer than the lob's offset
			Run("wait 0.5");
			// A lob aimed nearer than its offset must not put any projectile at a NaN height.
			Assert.All(Engine.All<fc_projectile>(), p => Assert.False(float.IsNaN(p.transform.position.y)));
			Run("wait 2");
			Lob(Alive.First().transform.position + new Vector3(120, 0, 0));
			WaitUntil(() => GameObject.Find("utility_mine_trap(Clone)"), 3);
			Assert.True(Find<Animation>("utility_mine_trap(Clone)").IsPlaying("utility_mine_trap_intro"));
		}

		[Fact]
		public void WeaponsHaveTheirEffectsLaserFreezeAndFear()
		{
			Play("ga_s01", false, ("weapons_equipped", 1), ("p1_slot1", 4), ("p1_slot2", 5), ("p2_slot1", 2), ("p2_slot2", 6));
			Run("tap 400 470", "wait 2");
			fc_enemy[] two = Alive.OrderBy(e => -e.transform.position.x).ToArray();
			TapOn(two[0]);
			WaitUntil(() => two[0].GetState() == (int)enemyState.FREEZE, 2);
			Assert.NotNull(GameObject.Find("freeze_crystals(Clone)"));
			Run("press weaponSelectInP101GO SwitchWeaponSlot", "wait 2.5");
			TapOn(two[1]);
			Run("frames 6");
			Vector3[] beam = Find<LineRenderer>("projectile_weapon_lasergun_beam(Clone)").positions;
			// The beam runs 1200 units, within one either way.
			Assert.InRange(Vector3.Distance(beam[0], beam[1]), 1199f, 1201f);
			Run("frames 9");
			Assert.Contains("[text] healthFeedback: -2", Output);
			Lob(two[1]);
			WaitUntil(() => two[1].GetState() == (int)enemyState.CAPTURE, 2.5f);
			float fled = -two[1].transform.position.x;
			WaitUntil(() => two[1].GetState() == (int)enemyState.WALK, 3);
			// After its capture the enemy moves more than 50 away from the fort before it walks
			// again.
			Assert.True(-two[1].transform.position.x > fled + 50);
		}

		[Fact]
		public void SlotButtonsSwitchWeaponsAndALobDuringTheCooldownIsHeld()
		{
			Play("ga_s01");
			Run("tap 400 470", "frames 2");
			int before = Output.Length;
			Run("press weaponSelectInP101GO SwitchWeaponSlot", "wait 2.2");
			Assert.Contains("[hidden] weapon_splashgun(Clone)", Output.Substring(before));
			Assert.Contains("[shown] weapon_toss(Clone)", Output.Substring(before));
			fc_enemy target = Alive.OrderBy(e => -e.transform.position.x).First();
			TapOn(target);
			Run("frames 12");
			Assert.Single(Engine.All<fc_projectile>(), p => p.rigidbody.velocity.sqrMagnitude > 0);
			Assert.Contains("[sound] weapon_toss_sound", Output);
			Lob(target);
			Lob(target);
			Run("wait 2");
			// Two lobs in a row give one grenade: the seeded 25 ammo goes to 24 and never 23, and
			// the cooldown ends once.
			Assert.Equal(1, Count("[sound] utility_grenade_sound"));
			Assert.Contains("[text] inGameWeaponSlotP201Ammo: 24", Output);
			Assert.DoesNotContain("[text] inGameWeaponSlotP201Ammo: 23", Output);
			Assert.Equal(1, Count("[sound] cooldown_over", before));
		}

		[Fact]
		public void TheFortTakesHitsThroughItsStagesItsForcefieldBreaksAndATurretHitsBack()
		{
			Play("ga_s02", false, ("weapons_equipped", 1), ("p1_slot1", 0), ("p1_slot2", 2), ("p2_slot1", 4), ("p2_slot2", 6), ("fort_robot_level", 3));
			fc_mainloop main = fc_mainloop.InstanceScript;
			fc_fortpiece piece = (fc_fortpiece)main.fortpieces[0].GetComponent(typeof(fc_fortpiece));
			int full = main.GetFortHealth();
			// Full health is three times the first piece's index-1 values for its three stages
			// added up; values of 100, 50 and 50 would give 600.
			Assert.Equal(3 * (int)(piece.healthLevel1[1] + piece.healthLevel2[1] + piece.healthLevel3[1]), full);
			Assert.Equal(full, main.GetFortMaxHealth());
			Run("tap 400 470", "wait 1.5");
			Lob(new Vector3(-120, 0, Alive.First().transform.position.z));
			WaitFor("[sound] turret_spawn", 3);
			WaitFor("[sound] turret_fire", 6);
			// The search starts at the first turret shot, so the -10 found is the turret's own
			// hit.
			WaitFor("[text] healthFeedback: -10", 3, Output.IndexOf("[sound] turret_fire"));
			WaitFor("[sound] fort_hit_ga", 20);
			Assert.True(main.GetFortHealth() < full);
			WaitFor("[sound] fort_destroy_ga", 30);
			fc_fortpiece_forcefield forcefield = Find<fc_fortpiece_forcefield>("fortpiece_02");
			// The forcefield piece is switched off once broken.
			WaitUntil(() => !forcefield.gameObject.active, 30);
		}

		[Fact]
		public void AFortPieceHitAgainAtALaterDamageStageKeepsThatStagesLook()
		{
			Play("lr_s02");
			Run("tap 400 470");
			fc_fortpiece[] pieces = fc_mainloop.InstanceScript.fortpieces.Select(p => (fc_fortpiece)p.GetComponent(typeof(fc_fortpiece))).ToArray();
			WaitUntil(() => pieces.Any(p => p.renderStages[1].enabled), 40);
			fc_fortpiece piece = pieces.First(p => p.renderStages[1].enabled);
			WaitUntil(() => piece.renderStages[1].material.mainTexture == piece.flashTexture, 20);
			Run("wait 0.2");
			// After the flash ends, the piece's stage-1 renderer shows the stage1 texture again.
			Assert.Equal("stage1", piece.renderStages[1].material.mainTexture.name);
		}

		[Fact]
		public void AShieldBesideARobotsPathStopsIt()
		{
			Play("ga_s01", false, ("weapons_equipped", 1), ("p1_slot1", 0), ("p1_slot2", 7), ("p2_slot1", 1), ("p2_slot2", 6));
			Run("tap 400 470", "wait 2");
			fc_enemy robot = Alive.OrderBy(e => -e.transform.position.x).First();
			// a lob falls about 70 short of where it is aimed: aimed past the spot, the shield lands ahead of the robot, 18 beside it
			Vector3 kid = GameObject.Find("boy_2").transform.position, spot = robot.transform.position + new Vector3(80, 0, 18) - kid;
			// Scaling by 1 + 70 over its length makes the offset 70 longer in the same direction:
			// a 350-unit offset becomes 420.
			Lob(kid + spot * (1 + 70 / spot.magnitude));
			WaitFor("[sound] blocker_hit", 10);
			Assert.InRange(GameObject.Find("utility_instashield_blocker(Clone)").transform.position.z - robot.transform.position.z, 15, 25);
		}

		[Fact]
		public void AnEnemyPastABrokenPieceFailsTheStageAndRetryPlaysItAgain()
		{
			Play("ga_s02", false, ("ga_progression", 2));
			Run("tap 400 470");
			WaitFor("[text] sotitleText: Stage 2 Failed", 60);
			// With no taps the enemies reach the fort; the failed stage pauses the game and leaves
			// progression at 2.
			Assert.True(fc_mainloop.pauseGame);
			Assert.Contains("[sound] stage_fail", Output);
			Assert.Equal(2, PlayerPrefs.GetInt("ga_progression"));
			WaitFor("[shown] resultRetryButton", 10);
			int retry = Output.Length;
			Run("press resultRetryButton StageEnd_Retry");
			// Each search starts after the retry press, so the stage's first load does not count.
			WaitFor("[scene] loaded ui_loading", 2, retry);
			WaitFor("[scene] loaded ga", 10, retry);
			WaitFor("[scene] added ga_s02", 10, retry);
		}

		[Fact]
		public void AClearedStageShowsItsResultsSavesThemAndGoesOnToTheNext()
		{
			Play("ga_s01");
			Run("tap 400 470");
			UIProgressBar bar = Find<UIProgressBar>("stageProgressBar");
			// The stage bar is at 0.4 or more within 3 seconds of the tap.
			WaitUntil(() => bar.Value >= 0.4f, 3);
			for (int i = 0; i < 60 && !Output.Contains("sotitleText"); i++) TapEnemiesUntilCleared(0.5f, true);
			WaitFor("[text] sotitleText: Stage 1 Complete", 5);
			Assert.Contains("[scene] added ga_s02", Output);
			Assert.Equal(2, PlayerPrefs.GetInt("ga_progression"));
			// The saved high score equals the last score printed on the results screen.
			Assert.Equal(Last(Output, "[text] soStageScoreCurrentText: "), PlayerPrefs.GetInt("gaSTAGE01highScore"));
			Assert.True(PlayerPrefs.GetInt("total_gold") > 0);
			Assert.InRange(PlayerPrefs.GetInt("gaSTAGE01_bestTime"), 10, 99);
			WaitFor("[shown] resultContinueButton", 10);
			Run("press resultContinueButton StageEnd_Play");
			WaitFor("[text] previewStageNum: 02", 5);
			Run("wait 3", "press playGameGO Button_ContinueToStage");
			WaitFor("[text] hudPowerupSplashSpriteText: Stage 2", 5);
			// Two stage doc sounds: one for each of the two stages started.
			Assert.Equal(2, Count("[sound] stageDocSound:"));
		}

		/// <summary>
		/// Throws if no line starts with the text; the number is read from after the prefix.
		/// </summary>
		static int Last(string output, string text) => int.Parse(output.Split('\n').Last(l => l.StartsWith(text)).Substring(text.Length));

		[Fact]
		public void TheMenuButtonPausesTheStageAndResumeGoesOn()
		{
			Play("ga_s01");
			Assert.Contains("[hidden] gameOverMenuGO", Output);
			Run("tap 400 470", "wait 2");
			fc_enemy enemy = Alive.First();
			Run("press menuButtonGO DisplayMenu");
			Assert.Contains("[shown] popupMenuGO", Output);
			Vector3 at = enemy.transform.position;
			TapOn(enemy);
			Run("wait 2");
			// While paused the enemy does not move and the tap launches nothing.
			Assert.Equal(at, enemy.transform.position);
			Assert.DoesNotContain(Engine.All<fc_projectile>(), p => p.rigidbody.velocity.sqrMagnitude > 0);
			Run("press popupResumeButton HideMenu", "wait 1");
			Assert.Contains("[hidden] popupMenuGO", Output);
			// One second after resuming the enemy has moved more than 20 along x.
			Assert.True(enemy.transform.position.x > at.x + 20);
		}

		[Fact]
		public void HardModeCutsTheDamageAndDoublesTheScore()
		{
			Play("ga_s01", true);
			Assert.Equal(location.ROBOT_HARD, Engine.All<fc_stage>().Single().locationType);
			Run("tap 400 470", "wait 1.5");
			fc_enemy target = Alive.OrderBy(e => -e.transform.position.x).First();
			TapOn(target);
			WaitUntil(() => target.health < 20, 2);
			// One tap takes 20 health to 16, 4 instead of normal mode's 10; the one kill then
			// scores 20, twice normal's 10.
			Assert.Equal(16, target.health);
			WaitUntil(() => target.GetState() == (int)enemyState.DYING, 10);
			Assert.Equal(20, Score);
		}

		[Fact]
		public void SoundsPlayAtTheSoundVolume()
		{
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetFloat("Audio_SFX", 0.8f);
			// Play seeds again; the 0.8 set here must survive that second seeding.
			Play("ga_s01");
			Assert.Contains("[sound] intro_steps: intro_steps vol 0.8", Output);
			Assert.Contains("[sound] menu_popup: menu_popup vol 0.8", Output);
			Run("tap 400 470", "wait 1.5");
			TapOn(Alive.OrderBy(e => -e.transform.position.x).First());
			WaitFor("[sound] enemy0_death: enemy0_death vol 0.8", 4);
			Assert.Contains("[sound] enemy0_pain: enemy0_pain vol 0.8", Output);
			WaitFor("[sound] goldSmall: goldSmall vol 0.8", 2);
		}

		[Fact]
		public void TappedCoinsGiveGoldAndAPowerupLastsItsTime()
		{
			Play("ga_s01");
			Run("tap 400 470");
			UnityEngine.Random.rng = new System.Random(16); // a run whose first drop is a powerup (the host may reseed the game's random numbers)
			for (int i = 0; i < 28 && !Output.Contains("[sound] coinDropped"); i++) TapEnemiesUntilCleared(0.5f, true);
			Assert.Contains("[sound] powerupStart", Output);
			Assert.Contains("[text] hudPowerupSplashSpriteText: Coin Boost", Output);
			Assert.Contains("[text] goldStringGameObject: 28", Output); // 14 gold (10 on a ga stage) twice over
			Assert.DoesNotContain("[sound] powerupEnd", Output);
			WaitFor("[sound] powerupEnd", 10);
			// Coins dropped after the boost ends must add their normal amount once.
			int gold = Last(Output, "[text] goldStringGameObject: "), end = Output.Length;
			for (int i = 0; i < 20 && Output.IndexOf("[sound] coinDropped", end) < 0; i++) TapEnemiesUntilCleared(0.5f, true);
			Assert.Contains(Last(Output, "[text] goldStringGameObject: ") - gold, new[] { 14, 35 }); // a mob's or a tough one's coin, once
		}

		[Fact]
		public void BonusCoinsUnderACoinBoostGiveTheBoostedGold()
		{
			Play("ga_s01");
			fc_pickupManager pickups = Engine.All<fc_pickupManager>().Single();
			pickups.tutorialOverride = 3; // the drops the training's coin lessons set: a coin boost, then bonus coins
			Run("tap 400 470");
			for (int i = 0; i < 20 && !Output.Contains("[text] hudPowerupSplashSpriteText: Coin Boost"); i++) TapEnemiesUntilCleared(0.5f, true);
			pickups.tutorialOverride = 2;
			int gold = Last(Output, "[text] goldStringGameObject: ");
			for (int i = 0; i < 16 && Last(Output, "[text] goldStringGameObject: ") == gold; i++) TapEnemiesUntilCleared(0.5f, true);
			Assert.Equal(gold + 100, Last(Output, "[text] goldStringGameObject: ")); // 50 bonus coins twice over
		}
	}
}
