using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : GameTest
	{
		[Fact]
		public void NewPlayerIsSeededWithGoldWeaponsAndLocations()
		{
			global.SetInitialPlayerPrefs();
			Assert.Equal(1, PlayerPrefs.GetInt("startedNewGame"));
			Assert.Equal(2, PlayerPrefs.GetInt("weapon_toss_level"));
			Assert.Equal(25, PlayerPrefs.GetInt("utility_grenade_ammo"));
			Assert.Equal(0.45f, PlayerPrefs.GetFloat("Audio_BGM"));
			PlayerPrefs.SetInt("utility_grenade_ammo", 3);
			global.SetInitialPlayerPrefs();
			Assert.Equal(3, PlayerPrefs.GetInt("utility_grenade_ammo"));
		}

		[Fact]
		public void StartShowsIntroPagesThenMainPage()
		{
			Start("ui_mainMenu");
			Assert.Contains("[scene] loaded ui_mainMenu", Output);
			Assert.Equal(1, fc_ui_menu_main.activePage);
			Run("wait 2.5");
			Assert.Equal(2, fc_ui_menu_main.activePage);
			Run("wait 2.5");
			Assert.Equal(3, fc_ui_menu_main.activePage);
			Assert.Contains("[shown] page03MainGO", Output);
			Assert.Equal(3, PlayerPrefs.GetInt("updatedPrefs_notes"));
		}
	}
}
