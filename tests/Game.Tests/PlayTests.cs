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
			foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
			Start(stage.Substring(0, 2));
			Run("wait 4", "press playGameGO Button_ContinueToStage");
		}

		static fc_enemy[] Alive => Engine.All<fc_enemy>().Where(e => e.GetState() != (int)enemyState.DYING).ToArray();

		static void TapOn(Component c) => Host.Tap(Camera.main.WorldToScreenPoint(c.transform.position));

		/// <summary>Kid 2's lob: hold on the kid, drag to where the enemy is, let go.</summary>
		static void Lob(Component at)
		{
			Host.Hold(Host.ScreenOf("boy_2").Value);
			Host.Move(Camera.main.WorldToScreenPoint(at.transform.position));
			Host.Release();
		}

		int Count(string text) => (Output.Length - Output.Replace(text, "").Length) / text.Length;

		/// <summary>Taps each enemy on the field, as a player does, until the stage has none left.</summary>
		void TapEnemiesUntilCleared(float seconds)
		{
			for (float t = 0; t < seconds && Alive.Length + Engine.All<fc_stage>().Count(s => !s.IsComplete()) > 0; t += 0.5f)
			{
				fc_enemy target = Alive.FirstOrDefault(e => e.GetState() != (int)enemyState.INTRO && e.transform.position.z < 300);
				if (target) TapOn(target);
				Run("wait 0.5");
			}
		}

		static int Score => ((fc_statTracker)fc_mainloop.Instance.GetComponent(typeof(fc_statTracker))).GetCurrentScore();

		[Fact]
		public void WavesComeWithTheirMessageEnemiesAndFormationAndATapSkipsTheWait()
		{
			Play("ga_s01");
			Run("wait 2.5");
			Assert.Contains("[text] waveStringGameObject: Here they come!", Output);
			Assert.Empty(Alive);
			int before = Output.Length;
			Run("tap 400 470", "frames 2");
			Assert.Contains("[hidden] waveStringRootGameObject", Output.Substring(before));
			Run("wait 1.5");
			Assert.Equal(2, Alive.Length);
			Assert.All(Alive, e => Assert.InRange(e.transform.position.z, 270, 346));
			Run("wait 8");
			Assert.Contains("[text] waveStringGameObject: An enemy approaches!", Output);
			Assert.Contains("[sound] stage_defend", Output);
			Assert.Equal(2, Alive.Length);
			Run("tap 400 470", "wait 1");
			fc_enemy tough = Alive.Single(e => e.name == "enemy_ga_robot_tough(Clone)");
			Assert.Equal(40f, tough.transform.position.x, 1f);
			Assert.Equal(4, Alive.Length);
		}

		[Fact]
		public void ATapOnAnEnemyThrowsHitsKillsScoresAndDrops()
		{
			Play("ga_s01");
			Run("wait 2.5", "tap 400 470", "wait 1.5");
			Run("tap 400 470", "frames 3");
			Assert.DoesNotContain(Engine.All<fc_projectile>(), p => p.rigidbody.velocity.sqrMagnitude > 0);
			fc_enemy first = Alive.OrderBy(e => e.transform.position.z).First();
			TapOn(first);
			Run("wait 2");
			Assert.Contains("[text] healthFeedback: -10", Output);
			Assert.False(first);
			Assert.Equal(10, Score);
			Assert.Contains("[text] scoreStringGameObject: 10", Output);
			Assert.NotEmpty(Engine.All<fc_pickup>());
			TapOn(Alive.Single());
			Run("wait 2.5");
			Assert.Equal(20, Score);
		}
	
		[Fact]
		public void Kid2LobsOntoTheGroundSpendsAmmoAndHoldsFireWithNone()
		{
			Play("ga_s01", false, ("utility_grenade_ammo", 2));
			Run("wait 2.5", "tap 400 470", "wait 2");
			fc_enemy[] two = Alive.OrderBy(e => e.transform.position.z).ToArray();
			Lob(two[0]);
			Run("wait 1.5");
			Assert.Contains("[text] inGameWeaponSlotP201Ammo: 1", Output);
			Assert.True(two[0].health < 20);
			Lob(two[1]);
			Run("wait 1.5");
			Assert.Contains("[text] inGameWeaponSlotP201Ammo: 0", Output);
			Assert.True(two[1].health < 20);
			Lob(two[1]);
			Run("wait 1.5");
			Assert.Equal(2, Count("[sound] utility_grenade_sound"));
		}

		[Fact]
		public void WeaponsHaveTheirEffectsLaserFreezeAndFear()
		{
			Play("ga_s01", false, ("weapons_equipped", 1), ("p1_slot1", 5), ("p1_slot2", 4), ("p2_slot1", 2), ("p2_slot2", 6));
			Run("wait 2.5", "tap 400 470", "wait 2");
			fc_enemy[] two = Alive.OrderBy(e => e.transform.position.z).ToArray();
			TapOn(two[0]);
			Run("wait 0.5");
			Assert.Contains("[text] healthFeedback: -2", Output);
			Run("press weaponSelectInP101GO SwitchWeaponSlot", "wait 2.5");
			TapOn(two[0]);
			Run("wait 1");
			Assert.Equal((int)enemyState.FREEZE, two[0].GetState());
			Assert.NotNull(GameObject.Find("freeze_crystals(Clone)"));
			Lob(two[1]);
			Run("wait 1.2");
			Assert.Equal((int)enemyState.CAPTURE, two[1].GetState());
			float fled = two[1].transform.position.z;
			Run("wait 2");
			Assert.True(two[1].transform.position.z < fled + 100);
			Assert.Equal((int)enemyState.WALK, two[1].GetState());
		}
	}
}
