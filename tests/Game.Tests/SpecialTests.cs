/*
 * Covers the super, the one-shot buttons and the training stage by sending whole scripted command
 * lists and checking the log and prefs afterwards. PlayStage seeds prefs, sets the stage and
 * starts scene ga, pressing Play at its store; unlike PlayTests it writes neither launchedTraining
 * nor hardmode. The taps at 10 10 and the 400 300 tap after each lesson message move the stage on.
 * The training test starts from the main menu with empty prefs, so Play leads into training.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The super (G11), the one-shots (G12), the multi-kill bonus (G13) and the training stage (G16).</summary>
	public class SpecialTests : GameTest
	{
		/// <summary>
		/// Repeats the whole list n times in order: Times(2, "a", "b") gives a, b, a, b.
		/// </summary>
		static string[] Times(int n, params string[] commands) => Enumerable.Repeat(commands, n).SelectMany(c => c).ToArray();

		void PlayStage(string stage)
		{
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetString("stageToLoad", stage);
			Start("ga");
			Run("wait 4", "press playGameGO Button_ContinueToStage", "wait 3");
		}

		[Fact]
		public void HeldKidOneChargesTheSuperWhichKillsTheFieldAndSpendsACharge()
		{
			PlayStage("ga_s01");
			// Too short a hold cancels; a full hold launches; a second one in the same stage does not start.
			Run("tap 10 10", "wait 10", "tap 10 10", "wait 2", "holdon boy_1", "wait 0.3", "release",
				"holdon boy_1", "wait 2.2", "release", "wait 3", "holdon boy_1", "wait 2.2", "release", "wait 25");
			Assert.Contains("[sound] super_cancel", Output);
			Assert.Single(Output.Split('\n'), l => l.StartsWith("[sound] super_charge"));
			Assert.Contains("[sound] weapon_splashgun_sound: weapon_splashgun_super_drop", Output);
			Assert.Equal(4, Count("[text] healthFeedback: -100"));
			Assert.Contains("[text] inGameWeaponSlotSuperText: super: used", Output);
			Assert.Contains("[text] sotitleText: Stage 1 Complete", Output);
			// One charge was used, leaving 4 stored.
			Assert.Equal(4, PlayerPrefs.GetInt("supercharges_quantity"));
		}

		[Fact]
		public void WithNoChargesTheSuperDoesNotStart()
		{
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetInt("supercharges_quantity", 0);
			PlayerPrefs.SetString("stageToLoad", "ga_s01");
			Start("ga");
			Run("wait 4", "press playGameGO Button_ContinueToStage", "wait 3", "tap 10 10", "wait 2", "holdon boy_1", "wait 2.5", "release", "wait 3");
			// With no charges the slot reads out and a full hold charges nothing and drops
			// nothing.
			Assert.Contains("[text] inGameWeaponSlotSuperText: super: out", Output);
			Assert.DoesNotContain("super_charge", Output);
			Assert.DoesNotContain("super_drop", Output);
		}

		[Fact]
		public void OneShotsPlaceShieldsAndTheGuardianRebuildsTheBrokenFort()
		{
			PlayStage("ga_s02");
			// The guardian tapped twice (its own button, then the panel's handler) is spent once.
			Run("press oneshotGuardian OnClick", "press oneshotGuardian PowerupButton01_Clicked",
				"press oneshotDefense PowerupButton02_Clicked", "wait 2", "tap 10 10", "wait 35");
			Assert.Contains("[text] oneshotGuardianQuantity: 2", Output);
			Assert.Single(Output.Split('\n'), l => l.StartsWith("[sound] oneshot_guardian_on"));
			// The single defense press places three shields; the guardian's two presses start it
			// once, and at the end every fort piece is active again.
			Assert.Equal(3, Count("[sound] blocker_created"));
			Assert.Contains("[sound] blocker_hit", Output);
			Assert.Contains("[sound] blocker_destroyed", Output);
			Assert.Contains("[sound] oneshot_guardian_triggered", Output);
			Assert.All(fc_mainloop.InstanceScript.fortpieces, p => Assert.True(p.active));
			Assert.Equal(1, PlayerPrefs.GetInt("oneshot_guardian_quantity"));
			Assert.Equal(2, PlayerPrefs.GetInt("oneshot_defense_quantity"));
		}

		const string Robot = "enemy_ga_robot_training(Clone)";

		// Taps the robots (or the coins), as a player does, every interval until none is left or the time is up.
		void TapAll(string name, float seconds, float interval = 0.3f)
		{
			// Waits up to 3 seconds for the object, then taps it each interval; with the 0.3
			// default, 10 seconds give about 34 taps.
			WaitFor(() => GameObject.Find(name), 3);
			for (float t = 0; t < seconds && GameObject.Find(name); t += interval) Run("tapon " + name, "wait " + interval);
		}

		// Waits for a lesson's message, then taps it away.
		void Lesson(string message)
		{
			// Up to 20 seconds for the message, then a tap and 1.5 seconds for the next step to
			// come up.
			WaitFor(() => Output.Contains("[text] waveStringGameObject: " + message), 20);
			Run("wait 0.5", "tap 400 300", "wait 1.5");
		}

		[Fact]
		public void TrainingTeachesEachLessonAndItsFiveQuickKillsCallTheBonusEnemy()
		{
			Start("ui_mainMenu");
			Run("wait 6", "press button_play StoreMenuAndLaunch", "wait 4");
			Lesson("Tap a robot to throw at it!");
			TapAll(Robot, 10);
			Lesson("Tap the coins they drop!");
			TapAll(Robot, 10);
			Run("wait 1");
			TapAll("pickup_coin(Clone)", 5);
			Lesson("Hold the first kid to charge a super!");
			// The short hold must log a cancel before the full hold's charge, which the checks
			// below look for.
			Run("holdon boy_1", "wait 0.2", "release", "holdon boy_1", "wait 2.2", "release", "wait 4");
			Lesson("Drag from the second kid to the ground to lob!");
			WaitFor(() => GameObject.Find(Robot), 3);
			for (int i = 0; i < 6 && GameObject.Find(Robot); i++) Run("holdon boy_2", "moveon " + Robot, "wait 0.3", "release", "wait 2");
			Lesson("Both kids: defend your fort!");
			TapAll(Robot, 20);
			// kid 1 hits the bonus enemy until it dies; it drops its gold where it falls
			fc_enemy_bonus bonus = Find<fc_enemy_bonus>("enemy_bonus(Clone)");
			int start = Output.Length, dying = 0;
			// Each check that finds the bonus still alive records the output length and taps it
			// again, so dying marks the output just before the killing tap; the gold counted from
			// there is the bonus's drop.
			Assert.True(WaitFor(() => { if (bonus.GetState() == (int)enemyState.DYING) return true; dying = Output.Length; Run("tapon enemy_bonus(Clone)"); return false; }, 10));
			Run("wait 0.5");
			Assert.Contains("[text] healthFeedback: -", Output.Substring(start));
			Assert.True(Count("[sound] goldSmall", dying) >= 3);
			Assert.True(WaitFor(() => Output.Contains("[shown] resultContinueButton"), 20));
			Run("press resultContinueButton StageEnd_Play", "wait 3");
			string o = Output;
			Assert.Contains("[shown] weapon_splashgun(Clone)", o);
			Assert.Contains("[hidden] boy_2", o);
			Assert.Contains("[text] waveStringGameObject: Tap the coins they drop!", o);
			Assert.Contains("[text] goldStringGameObject: 28", o);
			Assert.Contains("[text] inGameWeaponSlotSuperText: super: ready", o);
			Assert.True(o.IndexOf("[sound] super_cancel") < o.IndexOf("[sound] super_charge"));
			Assert.Contains("weapon_splashgun_super_drop", o);
			Assert.Contains("[shown] utility_grenade(Clone)", o);
			Assert.Contains("[sound] projectile_utility_grenade_sound", o);
			Assert.Contains("[shown] weapon_supershot(Clone)", o);
			// At least four times the arrow pointer is hidden as the lessons move on.
			Assert.True(o.Split('\n').Count(l => l == "[hidden] arrowPointerGO") >= 4);
			Assert.Contains("[text] soBossBonusTitleText: Training Complete", o);
			Assert.Contains("[scene] loaded ui_LevelSelect", o);
			// Finishing training leaves ga progression at 1 and goes to the level select.
			Assert.Equal(1, PlayerPrefs.GetInt("ga_progression"));
		}
	}
}
