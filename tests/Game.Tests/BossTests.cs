/*
 * Plays the ga, lr and ml boss stages and checks bosses and special enemies through sound and text
 * lines in Output, their states and health, and PlayerPrefs. PlayStage seeds the random generator,
 * sets the starting prefs, optionally marks a location as being at its boss, and presses Play.
 * Each test then sends taps or holds through Run, often from inside a WaitFor condition, so input
 * goes out again each time that condition is evaluated. Several tests cut boss health to 10 so one
 * or two hits end the fight.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The boss stages (G17) and the doctor's special enemies (G18), played from a game scene.</summary>
	public class BossTests : GameTest
	{
		// A returning player opens a boss stage (as its stage select tile stores it) and presses Play in the build panel.
		void PlayStage(string stage, string scene, string progressionKey = null, int seed = 7)
		{
			// A fixed seed makes the stage's random choices repeat, so timing-based waits behave
			// the same on every run.
			UnityEngine.Random.rng = new System.Random(seed);
			global.SetInitialPlayerPrefs();
			// Marking the location as at its boss is what the later CLEARED assertions compare
			// against.
			if (progressionKey != null) PlayerPrefs.SetInt(progressionKey, (int)locationProgression.BOSS);
			PlayerPrefs.SetInt("launchedTraining", 1);
			PlayerPrefs.SetString("stageToLoad", stage);
			Start(scene);
			Run("wait 4", "press playGameGO Button_ContinueToStage");
		}


		[Fact]
		public void RobotBossLasersTheStrongestPieceSlamsOutEnemiesAndShowsItsEye()
		{
			PlayStage("ga_boss", "ga", null, 1);
			fc_enemy_boss_ga boss = Engine.All<fc_enemy_boss_ga>().Single();
			Assert.Contains("[hidden] eyeStalk", Output);
			Assert.True(WaitFor(() => Output.Contains("eyeSound: eye_fire"), 60));
			Assert.Contains("eyeSoundLooping: eye_charging", Output);
			// Fort health must have fallen by at least one laserDamage below its maximum, which
			// means the laser hit at least once.
			Assert.True(fc_mainloop.InstanceScript.GetFortHealth() <= fc_mainloop.InstanceScript.GetFortMaxHealth() - boss.laserDamage);
			// Passes only when a piston has opened and some enemy has been thrown past x = -100 in
			// the same check.
			Assert.True(WaitFor(() => Count("[sound] pistonVerticalSound: piston_v_open") + Count("[sound] pistonHorizontalSound: piston_h_open") > 0
				&& Engine.All<fc_enemy>().Any(e => e.transform.position.x < -100), 30));
			Assert.True(WaitFor(() => GameObject.Find("eyeStalk"), 30));
			float before = boss.health;
			// The eye is tapped only while it exists, and the wait ends on any drop below the
			// health read just before.
			Assert.True(WaitFor(() => { if (GameObject.Find("eyeStalk")) Run("tapon eyeStalk"); return boss.health < before; }, 15));
		}

		[Fact]
		public void RobotSmashesWhereAGooGrenadeLandsAndItsPistonGetsStuck()
		{
			PlayerPrefs.SetInt("weapons_equipped", 1);
			PlayerPrefs.SetInt("p1_slot1", 0);
			PlayerPrefs.SetInt("p1_slot2", 2);
			PlayerPrefs.SetInt("p2_slot1", 5);
			PlayerPrefs.SetInt("p2_slot2", 6);
			PlayerPrefs.SetInt("utility_googrenade_level", 3);
			PlayStage("ga_boss", "ga");
			// kid 2 lobs the goo onto the field (touches count only while a wave of the robot is on)
			Assert.True(WaitFor(() => { Run("holdon boy_2", "move 400 300", "wait 0.3", "release"); return Output.Contains("[sound] projectile_utility_googrenade_sound"); }, 40));
			Assert.True(WaitFor(() => Output.Contains("[sound] pistonVerticalSound: piston_v_goo"), 10));
			// Compares the first occurrence of each sound, so the first slam must come before the
			// goo.
			Assert.True(Output.IndexOf("[sound] pistonVerticalSound: piston_v_slam") < Output.IndexOf("[sound] pistonVerticalSound: piston_v_goo"));
		}

		[Fact]
		public void RobotBossDeathKillsTheRestPlaysTheOutroAndCompletesTheStage()
		{
			PlayStage("ga_boss", "ga", "ga_progression");
			fc_enemy_boss_ga boss = Engine.All<fc_enemy_boss_ga>().Single();
			boss.health = 10;
			Assert.True(WaitFor(() => { if (GameObject.Find("eyeStalk")) Run("tapon eyeStalk"); return boss.health <= 0; }, 40));
			Assert.True(WaitFor(() => Output.Contains("[text] soBossBonusBonusText: 500"), 15));
			Assert.Contains("[sound] docSound: doc_slip", Output);
			Assert.Contains("[sound] eyeSound: eye_destroyed", Output);
			// Boss parts are excluded because they are fc_enemy objects that need not die with the
			// boss.
			Assert.DoesNotContain(Engine.All<fc_enemy>(), e => !(e is fc_enemy_boss_ga_part) && e.health > 0);
			Assert.Equal((int)locationProgression.CLEARED, PlayerPrefs.GetInt("ga_progression"));
		}

		[Fact]
		public void RobotBossFinishedOffAsItsPistonOpensLetsNoMoreEnemiesOut()
		{
			PlayerPrefs.SetInt("weapons_equipped", 1);
			PlayerPrefs.SetInt("p1_slot1", 0);
			PlayStage("ga_boss", "ga", "ga_progression");
			fc_enemy_boss_ga boss = Engine.All<fc_enemy_boss_ga>().Single();
			boss.health = 10;	// one toss takes it to exactly nothing
			// kid 1 clears the robots in his way and hits the upright piston when it slams down
			Assert.True(WaitFor(() =>
			{
				fc_enemy e = Engine.All<fc_enemy>().FirstOrDefault(x => !(x is fc_enemy_boss_ga_part) && x.health > 0);
				Run(GameObject.Find("pistonUp") ? "tapon pistonUp" : e ? "tapon " + e.name : "frames 1");
				return boss.health <= 0;
			}, 60));
			fc_enemy[] before = Engine.All<fc_enemy>().ToArray();
			// Assert.False: within 3 of waiting, no fc_enemy may appear that was not already
			// present when the boss hit zero.
			Assert.False(WaitFor(() => Engine.All<fc_enemy>().Any(e => !before.Contains(e)), 3));
		}

		[Fact]
		public void JungleBossWalksAStepRoarsWithoutTakingDamageThenFallsToTheKid()
		{
			PlayStage("lr_boss", "lr");
			fc_enemy_boss boss = Engine.All<fc_enemy_boss>().Single();
			// The precision argument is in decimal places, so stepDistance must round to 105.0.
			Assert.Equal(105, boss.stepDistance, 1);
			Assert.True(WaitFor(() => boss.GetState() == (int)enemyState.WALK, 20));
			Assert.True(WaitFor(() => boss.GetState() == (int)enemyState.IDLE, 10));
			// 330 - 105 = 225, so x must round to -225: exactly one step of stepDistance was taken
			// before idling.
			Assert.Equal(330 - 105, -boss.transform.position.x, 0);
			Run("tapon boss_lr(Clone)");
			Assert.True(WaitFor(() => !boss.animation.IsPlaying("roar"), 5));
			// Still 120 after the roar ends, so the tap made during the roar did no damage, even
			// though a toss was thrown.
			Assert.Equal(120, boss.health);
			Assert.Contains("weapon_toss", Output);
			Assert.True(WaitFor(() => boss.health < 120, 5));
			Assert.True(WaitFor(() => boss.GetState() == (int)enemyState.DYING, 30));
		}

		[Fact]
		public void JungleBossDeathCompletesTheStageWithBossBonusAndClearsTheLocation()
		{
			PlayStage("lr_boss", "lr", "lr_progression");
			fc_enemy_boss boss = Engine.All<fc_enemy_boss>().Single();
			boss.health = 10;
			Assert.True(WaitFor(() => { if (boss && !boss.animation.IsPlaying("roar")) Run("tapon boss_lr(Clone)"); return Output.Contains("[text] soBossBonusBonusText: 500"); }, 30));
			Assert.Contains("[text] soBossBonusTitleText: Boss Bonus", Output);
			Assert.Equal((int)locationProgression.CLEARED, PlayerPrefs.GetInt("lr_progression"));
			// Clearing the jungle stage leaves the jungle level at 3 and the robot level at 2.
			Assert.Equal(3, PlayerPrefs.GetInt(global.jungleID + "_level"));
			Assert.Equal(2, PlayerPrefs.GetInt(global.robotID + "_level"));
		}

		[Fact]
		public void DoctorRisesLaunchesWavesGetsAngrySinksPerDamageStageAndFalls()
		{
			PlayStage("ml_boss", "ml");
			fc_enemy_boss_ml boss = Engine.All<fc_enemy_boss_ml>().Single();
			Assert.True(WaitFor(() => boss.BossAtIdle(), 10));
			Assert.Contains("[sound] trapdoorSound: trapdoor_open", Output);
			// The doctor must have risen to a height between 0 and 2.5 by the time he idles.
			Assert.InRange(boss.transform.position.y, 0, 2.5f);
			Assert.True(WaitFor(() => Output.Contains("docSound: doc_launch_waves") && Output.Contains("docSound: doc_angry"), 30));
			// kid 1's hits sink him a level per damage stage (he slips), and he stays within reach until he falls
			Assert.True(WaitFor(() => { if (boss.health > 0) Run("tapon boss_ml(Clone)"); return Output.Contains("[text] soBossBonusBonusText: 500"); }, 40));
			// Exactly three slips: one for each damage stage before the fall.
			Assert.Equal(3, Count("[sound] docSound: doc_slip"));
			Assert.Contains("[sound] docSound: doc_fall", Output);
			Assert.Contains("[sound] trapdoorSound: trapdoor_close", Output);
		}

		[Fact]
		public void GhostCastsAtIntervalsAndEnragesOnlyHitReactNeighbours()
		{
			PlayStage("ml_boss", "ml");
			Assert.True(WaitFor(() => Engine.All<fc_enemy_ghost>().Any(), 40));
			fc_enemy_ghost ghost = Engine.All<fc_enemy_ghost>().Single();
			fc_enemy_hitreact[] neighbours = Engine.All<fc_enemy_hitreact>().ToArray();
			// The array taken above may have been filled before both neighbours spawned, so it is
			// read again once exactly two exist.
			Assert.True(WaitFor(() => Engine.All<fc_enemy_hitreact>().Count() == 2, 5));
			neighbours = Engine.All<fc_enemy_hitreact>().ToArray();
			Assert.True(WaitFor(() => neighbours.All(h => h.GetState() == (int)enemyState.WALK_ALT || h.GetState() == (int)enemyState.ATTACK_ALT), 20));
			// Exactly two cast effects exist, one per enraged neighbour.
			Assert.Equal(2, Engine.All<Transform>().Count(t => t.name == "castFX(Clone)"));
			Assert.True(WaitFor(() => ghost.GetState() == (int)enemyState.WALK, 5));
			Run("wait 5");
			// After 5 more of waiting the ghost is still walking, so no new cast has started.
			Assert.Equal((int)enemyState.WALK, ghost.GetState());
		}

		[Fact]
		public void HitReactCannotBeEnragedButTakesItsAltFormAfterAHit()
		{
			PlayStage("ml_boss", "ml");
			Assert.True(WaitFor(() => Engine.All<fc_enemy_hitreact>().Any(h => !h.triggeredTransition), 60));
			fc_enemy_hitreact h = Engine.All<fc_enemy_hitreact>().First(x => !x.triggeredTransition);
			// This enemy type reports that it cannot be transitioned by enraging.
			Assert.False(h.TriggeredTransition());
			// Taps only while it walks, until health drops below 40.
			Assert.True(WaitFor(() => { if (h.GetState() == (int)enemyState.WALK) Run("tapon " + h.name); return h.health < 40; }, 15));
			Assert.True(WaitFor(() => h.GetState() == (int)enemyState.WALK_ALT, 5));
		}

		[Fact]
		public void SkitterRunsToRandomTargetsBetweenIdles()
		{
			PlayStage("ml_boss", "ml");
			Assert.True(WaitFor(() => Engine.All<fc_enemy_skitter>().Any(), 15));
			fc_enemy_skitter s = Engine.All<fc_enemy_skitter>().First();
			int walks = 0, idles = 0, last = -1;
			var headings = new System.Collections.Generic.HashSet<int>();
			// At most 180 frames, stopping early once the skitter starts attacking.
			for (int i = 0; i < 180 && s.GetState() != (int)enemyState.ATTACK; i++)
			{
				Run("frames 1");
				int state = s.GetState();
				// Counts entries into a state, not frames spent in it.
				if (state != last && state == (int)enemyState.WALK) walks++;
				if (state != last && state == (int)enemyState.IDLE) idles++;
				// Headings are bucketed by 5 degrees: for example, 92 gives 18 and 97 gives 19, so
				// two buckets mean the direction really changed.
				if (state == (int)enemyState.WALK) headings.Add(Mathf.RoundToInt(s.transform.eulerAngles.y / 5));
				last = state;
			}
			Assert.True(walks >= 2 && idles >= 2, walks + " walks, " + idles + " idles");
			Assert.True(headings.Count >= 2);
		}
	}
}
