/*
 * Tests the menu scenes by starting each one by name through the shared base, sending player
 * commands (waits, frame steps, presses of a named object's handler) and then checking the printed
 * log, static menu state and the stored prefs. The base gives every test its own empty prefs file,
 * so a test that wants a returning player writes prefs before Start. Several tests call Start a
 * second time; the scene loads afresh while the prefs written so far stay, which is how they check
 * what a player sees on coming back. Waits of about five seconds are used to get past the intro
 * pages to the main page.
 */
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
			// Seeding again after the player changed a value must not reset it: the test expects
			// the ammo to stay at 3, not go back to the seeded 25.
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
			// Each intro page lasts about 2.5 seconds here: one wait moves from page 1 to page 2,
			// a second wait reaches page 3, the main page.
			Run("wait 2.5");
			Assert.Equal(2, fc_ui_menu_main.activePage);
			Run("wait 2.5");
			Assert.Equal(3, fc_ui_menu_main.activePage);
			Assert.Contains("[shown] page03MainGO", Output);
			// A new player reaching the main page is left at notes version 3, the same value an
			// updating player ends at in the next test, so neither is shown the notes again.
			Assert.Equal(3, PlayerPrefs.GetInt("updatedPrefs_notes"));
		}

		[Fact]
		public void UpdatingPlayerSeesEachNoteOnceAndClosesIt()
		{
			// A player who has played before but has only seen notes up to 1 gets the later notes
			// one at a time: the second is not shown until the first is closed.
			PlayerPrefs.SetInt("startedNewGame", 1);
			PlayerPrefs.SetInt("updatedPrefs_notes", 1);
			Start("ui_mainMenu");
			Run("wait 5");
			Assert.Contains("[text] stringTextNote: Ammo costs reduced", Output);
			Assert.DoesNotContain("Gree removed", Output);
			// Two frames let the popup replace its text with the next note before the log is
			// checked.
			Run("press stringPopupClose noteDismiss", "frames 2");
			Assert.Contains("[text] stringTextNote: Gree removed\n2 skins Added", Output);
			Assert.Equal(3, PlayerPrefs.GetInt("updatedPrefs_notes"));
		}

		[Fact]
		public void OptionsSetVolumesAtOnceAndShowCredits()
		{
			Start("ui_mainMenu");
			// The 1.1 second wait after opening options lets the page finish coming in before its
			// volume buttons are pressed.
			Run("wait 5", "press button_options OnClickOptions", "wait 1.1", "press page05OptionsBGM02 BGM02", "press page05OptionsSFX07 SFX07");
			Assert.Equal(0.15f, PlayerPrefs.GetFloat("Audio_BGM"));
			// The playing music picks up the new volume at the press, with no scene reload needed.
			Assert.Equal(0.15f, fc_audioMusic.ActiveInstance.audio.volume);
			Assert.Equal(0.9f, PlayerPrefs.GetFloat("Audio_SFX"));
			// After choosing BGM02 the segment above it is drawn off.
			Assert.False(GameObject.Find("page05OptionsBGM03").renderer.enabled);
			Run("press options_credits OnCLickedCredits", "press credits_exit OnExitCredits", "wait 1.1", "press options_exit OnClickExitOptions", "wait 1.1");
			// Carriage returns are removed so the newline-joined sequence matches whatever line
			// ending the writer used; the order shows credits are hidden before the options page
			// comes back.
			Assert.Contains("[shown] page07CreditsGO\n[hidden] page07CreditsGO\n[shown] page05OptionsGO", Output.Replace("\r", ""));
			Assert.Equal(3, fc_ui_menu_main.activePage);
		}

		[Fact]
		public void FirstPlayLaunchesTrainingOnce()
		{
			Start("ui_mainMenu");
			Run("wait 5");
			UIButton play = Find<UIButton>("button_play");
			// Two presses before any frame runs: the single load match shows the second press
			// starts nothing more.
			play.Press();
			play.Press();
			Run("frames 1");
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "loaded ui_loading_ga_s1"));
			Assert.Equal(1, PlayerPrefs.GetInt("launchedTraining"));
			Assert.Equal(1, PlayerPrefs.GetInt("trainingMode"));
			Assert.Equal("ga_s00", PlayerPrefs.GetString("stageToLoad"));
			Run("frames 1");
			Assert.Contains("[scene] loaded ga", Output);
			// a play button set to use the previous level goes back to the stored stage
			Start("ui_mainMenu");
			Run("wait 5");
			// Set on the freshly started menu's button, so the press reuses the stageToLoad the
			// first run left behind.
			Find<fc_ui_loadscene_button>("button_play").usePreviousLoadedLevel = true;
			Run("press button_play StoreMenuAndLaunch", "wait 2");
			Assert.Equal("ga_s00", PlayerPrefs.GetString("stageToLoad"));
			// The search starts at the last main-menu load so output from the first run cannot
			// satisfy it.
			Assert.Contains("[scene] added ga_s00", Output.Substring(Output.LastIndexOf("[scene] loaded ui_mainMenu")));
		}

		[Fact]
		public void LocationSelectOpensOnlyUnlockedLocations()
		{
			PlayerPrefs.SetInt("launchedTraining", 1);
			Start("ui_mainMenu");
			Run("wait 5", "press button_play StoreMenuAndLaunch", "wait 2");
			Assert.Contains("[scene] loaded ui_LevelSelect", Output);
			Assert.Contains("[text] textCountClearedText: 0/21 CLEARED", Output);
			// With fresh prefs the jungle tile only shows its name and the scene stays put, while
			// the scroll has saved page 1.
			Run("press arrow_right ArrowsScrollRight", "wait 1.2", "press location_lr LocationSelect", "frames 2");
			Assert.Contains("[text] levelName: JUNGLE", Output);
			Assert.Equal(1, PlayerPrefs.GetInt("ui_LevelSelect"));
			Assert.Equal("ui_LevelSelect", Application.loadedLevelName);
			Run("press location_ml LocationSelect", "frames 2");
			Assert.Equal("ui_StageSelect_Lab", Application.loadedLevelName);
			Assert.Equal("ui_StageSelect_Lab", PlayerPrefs.GetString("lastMenu"));
			// The select scene opened again reads the saved page back: after its 1.5 second scroll
			// the pref is still 1.
			Start("ui_LevelSelect");
			Run("wait 1.5");
			Assert.Equal(1, PlayerPrefs.GetInt("ui_LevelSelect"));
		}

		[Fact]
		public void StageTilesShowProgressAndLaunchOnlyOpenStages()
		{
			global.SetInitialPlayerPrefs();
			// Progression 3 means stages 1 and 2 are open and played, stage 3 is shown as new and
			// stage 4 as locked.
			PlayerPrefs.SetInt("ml_progression", 3);
			PlayerPrefs.SetInt("mlSTAGE01_bestTime", 75);
			PlayerPrefs.SetInt("mlSTAGE01_perfectFort", 1);
			PlayerPrefs.SetInt("ui_StageSelect_Lab", 2);
			Start("ui_StageSelect_Lab");
			Run("frames 1");
			// A best time of 75 seconds prints as 1:15 (one minute, fifteen seconds); the
			// perfect-fort flag lights the star.
			Assert.Contains("[text] stage01_time: 1:15", Output);
			Assert.True(GameObject.Find("stage01/starIconGO").active);
			Assert.True(GameObject.Find("stage03/newGO").active);
			Assert.True(GameObject.Find("stage04/lockedGO").active);
			Run("wait 1.5");
			Assert.Equal(2, PlayerPrefs.GetInt("ui_StageSelect_Lab"));
			// The locked tile leaves the scene loaded; the open one goes to the loading scene with
			// the lab's stage 02 and normal mode.
			Run("press stage04 StageSelect");
			Assert.Equal("ui_StageSelect_Lab", Application.loadedLevelName);
			Run("press stage02 StageSelect");
			Assert.Equal("ui_loading", Application.loadedLevelName);
			Assert.Equal("ml_s02", PlayerPrefs.GetString("stageToLoad"));
			Assert.Equal(0, PlayerPrefs.GetInt("hardmode"));
		}

		[Fact]
		public void HardAndTrainingTilesSetTheirModes()
		{
			global.UnlockAll();
			Start("ui_StageSelect_Mars_Hard");
			Run("frames 1", "press boss StageSelect");
			Assert.Equal(1, PlayerPrefs.GetInt("hardmode"));
			// The Mars select scenes store ga stage names; its hard variant sets hard mode and the
			// boss tile stores ga_boss.
			Assert.Equal("ga_boss", PlayerPrefs.GetString("stageToLoad"));
			Start("ui_StageSelect_Mars");
			Run("frames 1", "press training StageSelect");
			Assert.Equal(1, PlayerPrefs.GetInt("trainingMode"));
			Assert.Equal("ga_s00", PlayerPrefs.GetString("stageToLoad"));
		}

		[Fact]
		public void LoadingSceneShowsHintAndLoadsStoredScene()
		{
			PlayerPrefs.SetString("sceneToLoad", "lr");
			// The loading scene shows hint 12 and saves 13, so the next load shows the following
			// hint.
			PlayerPrefs.SetInt("hintList", 12);
			Start("ui_loading");
			Run("frames 1");
			Assert.Contains("[text] textGO: Swap weapons with the slot buttons.", Output);
			Assert.Equal(13, PlayerPrefs.GetInt("hintList"));
			Assert.Contains("[scene] loaded lr", Output);
		}

		[Fact]
		public void TestingOptionsUnlockAndResetOnlyWhenShown()
		{
			Start("ui_mainMenu");
			Run("wait 5", "press button_options OnClickOptions");
			// By default the testing buttons are hidden when options open.
			Assert.Contains("[hidden] page05Options_UnlockButton", Output);
			Run("press options_exit OnClickExitOptions", "wait 1.1");
			global.SKIP_TESTING_OPTIONS = false;
			Run("press button_options OnClickOptions", "press page05Options_UnlockButton UnlockAll");
			// With the flag cleared the unlock gives 500000 gold and 22 on the jungle's hard
			// progression; the reset then zeroes gold and the training flag, so the next play
			// would go to training again.
			Assert.Equal(500000, PlayerPrefs.GetInt("total_gold"));
			Assert.Equal(22, PlayerPrefs.GetInt("lr_hard_progression"));
			Run("press page05Options_ResetButton OnClick");
			Assert.Equal(0, PlayerPrefs.GetInt("total_gold"));
			Assert.Equal(0, PlayerPrefs.GetInt("launchedTraining"));
		}

		[Fact]
		public void StoreBadgesFollowTrainingAndLeaderboardsStayHidden()
		{
			Start("ui_mainMenu");
			Run("wait 5");
			// A new player sees the store as disabled without the new icon and no leaderboards
			// button; once training has been launched the disabled text is gone and the icon
			// shows.
			Assert.Contains("[panel] MenuSystem: page02IntroGO", Output);
			Assert.Contains("[hidden] button_leaderboards", Output);
			Assert.True(GameObject.Find("page03TextStoreDisabled").active);
			Assert.Null(GameObject.Find("store_new_icon"));
			PlayerPrefs.SetInt("launchedTraining", 1);
			Start("ui_mainMenu");
			Run("wait 5");
			Assert.Null(GameObject.Find("page03TextStoreDisabled"));
			Assert.NotNull(GameObject.Find("store_new_icon"));
		}

		[Fact]
		public void MusicStartsAtItsVolumeDucksAndComesBack()
		{
			Start("ui_mainMenu");
			// The seeded music volume of 0.45 shows in the first music line; after saving 0.6, the
			// next scene starts its music at 0.6.
			Assert.Contains("[sound] music: bgm_menu vol 0.45 loop", Output);
			PlayerPrefs.SetFloat("Audio_BGM", 0.6f);
			Start("ui_LevelSelect");
			Run("frames 1");
			fc_audioMusic music = fc_audioMusic.ActiveInstance;
			Assert.Contains("[sound] music: bgm_menu vol 0.6 loop", Output);
			music.DuckVolume();
			// Ducking takes 0.6 down to 0.18, three tenths of it, checked to three decimals;
			// UnDuckVolume is a coroutine, so it is started on the music component and given 1.1
			// seconds to return to 0.6.
			Assert.Equal(0.18f, music.audio.volume, 3);
			music.StartCoroutine_Auto(music.UnDuckVolume());
			Run("wait 1.1");
			Assert.Equal(0.6f, music.audio.volume);
		}
	}
}
