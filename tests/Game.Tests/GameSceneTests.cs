/*
 * Starts the ga scene on its first stage from fresh prefs, then checks the intro sound, the added
 * stage scene and its preview, the default loadout prefs, and that no exception text was printed.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GameSceneTests : GameTest
	{
		[Fact]
		public void GameSceneStartsWithKidsIntroDefaultWeaponsAndStagePreview()
		{
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetString("stageToLoad", "ga_s01");
			Start("ga");
			Run("wait 4");
			Assert.Contains("[sound] intro_steps", Output);
			Assert.Contains("[scene] added ga_s01", Output);
			Assert.Contains("[text] previewStageNum: 01", Output);
			Assert.NotNull(GameObject.Find("preview_enemy_ga_robot_tough(Clone)"));
			Assert.Equal(1, PlayerPrefs.GetInt("weapons_equipped"));
			Assert.Equal(2, PlayerPrefs.GetInt("p1_slot2"));
			Assert.NotNull(GameObject.FindWithTag("Stage"));
			Assert.DoesNotContain("Exception", Output);
		}
	}
}
