// The levels the game loads by name. Scenes are not in the repo: each level holds the game's own components that
// the code finds by name, tag or field, with blank placeholders for the art and UI they would have held.
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		/// <summary>
		/// Pairs each level name with the static method that builds its scene, through
		/// Engine.RegisterLevel. The four loading names all get Loading, so each of them builds the
		/// same screen.
		/// </summary>
		public static void RegisterAll()
		{
			Engine.RegisterLevel("ui_mainMenu", MainMenu);
			foreach (string name in new[] { "ui_loading", "ui_loading_ga_s1", "ui_loading_ml_s1", "ui_loading_lr_s1" })
				Engine.RegisterLevel(name, Loading);
			RegisterMenus();
			RegisterGame();
			RegisterStages();
			Physics.gravity = new Vector3(0, -200, 0);	// the project's gravity, which the lobs' aim (fc_weapon_defaultlob) is made for
			RegisterBosses();
			RegisterTraining();
		}

		static partial void RegisterMenus();
		static partial void RegisterGame();

		/// <summary>What every scene holds: fc_all, the store-kit object kept across scenes, and a camera.</summary>
		public static Camera Common(string cameraName = "Main Camera")
		{
			Add<fc_all>(Obj("fc_all"));
			Add<fc_storekit_quit>(Obj("storekit_quit"));
			return Camera(cameraName, new Vector3(0, 0, -10), Quaternion.identity, "MainCamera");
		}

		/// <summary>
		/// Builds the menu under one UI object. Pages go into fc_ui_menu_main's fields, and each
		/// button names the method it calls as a string, so a renamed method or field only fails at
		/// run time.
		/// </summary>
		static void MainMenu()
		{
			Camera cam = Common();
			MenuScript(Music(false));

			GameObject ui = Obj("UI");
			fc_ui_menu_main main = Add<fc_ui_menu_main>(ui);
			main.gameCamera = cam;
			// The intro pages are panels of the EZ GUI panel manager "MenuSystem": each moves on by itself or on a tap.
			GameObject menuSystem = Obj("MenuSystem", ui);
			Add<UIPanelManager>(menuSystem);
			main.page01IntroGO = Obj("page01IntroGO", menuSystem);
			main.page02IntroGO = Obj("page02IntroGO", menuSystem);
			// Both intro pages get the same three components. A tap on either one calls main's
			// OnClick by name.
			foreach (GameObject intro in new[] { main.page01IntroGO, main.page02IntroGO })
			{
				Add<UIPanel>(intro);
				Add<fc_ui_intro_auto_advance>(intro);
				UIButton skip = Add<UIButton>(intro);
				skip.scriptWithMethodToInvoke = main;
				skip.methodToInvoke = "OnClick";
			}
			main.page03MainGO = Obj("page03MainGO", ui);
			main.page03IconBGScript = Make<fc_ui_sprite_control>("page03IconBG", main.page03MainGO);
			main.page05OptionsGO = Obj("page05OptionsGO", ui);
			main.page05OptionBGScript = Make<fc_ui_sprite_control>("page05OptionBG", main.page05OptionsGO);
			main.page05OptionsInfoGroupGO = Obj("page05OptionsInfoGroupGO", main.page05OptionsGO);
			// Makes sixteen volume bars, eight per kind. For kind "SFX" and i = 3 the name is
			// "SFX03": the button calls main's SFX03, and reflection stores its object in the
			// field page05OptionsSFX03. GetField gives null for a name that is no public field,
			// and SetValue then throws NullReferenceException.
			foreach (string kind in new[] { "BGM", "SFX" })
				for (int i = 1; i <= 8; i++)
				{
					string method = kind + i.ToString("00");
					UIButton bar = Button("page05Options" + method, main.page05OptionsInfoGroupGO, main, method);
					typeof(fc_ui_menu_main).GetField("page05Options" + method).SetValue(main, bar.gameObject);
				}
			Button("options_exit", main.page05OptionsGO, main, "OnClickExitOptions");
			Button("options_credits", main.page05OptionsGO, main, "OnCLickedCredits");
			main.page05Options_ResetButton = Button<fc_ui_resetbutton>("page05Options_ResetButton", main.page05OptionsGO, "OnClick").gameObject;
			main.page05Options_UnlockButton = Button<fc_ui_unlockbutton>("page05Options_UnlockButton", main.page05OptionsGO, "UnlockAll").gameObject;
			main.page07CreditsGO = Obj("page07CreditsGO", ui);
			Button("credits_exit", main.page07CreditsGO, main, "OnExitCredits");

			main.page03MainIconsGO = Obj("page03MainIconsGO", main.page03MainGO);
			fc_ui_loadscene_button play = Button<fc_ui_loadscene_button>("button_play", main.page03MainIconsGO, "StoreMenuAndLaunch");
			play.sceneToLoad = "ui_LevelSelect";
			play.lastMenu = "ui_LevelSelect";
			UIButton options = Button("button_options", main.page03MainIconsGO, main, "OnClickOptions");
			foreach (GameObject idle in new[] { play.gameObject, options.gameObject })
			{
				Add<Animation>(idle);
				Add<fc_ui_loading>(idle);
			}
			// The leaderboard button gets the same Animation and fc_ui_loading pair as Play and
			// Options. Add returns the new component, so manuallyDisabled is set only on this
			// button's fc_ui_loading.
			GameObject leaderboard = Button<fc_ui_launch_leaderboard>("button_leaderboards", main.page03MainIconsGO, "LaunchGreeLeaderboard").gameObject;
			Add<Animation>(leaderboard);
			Add<fc_ui_loading>(leaderboard).manuallyDisabled = true;
			main.page03TextStoreDisabled = Obj("page03TextStoreDisabled", main.page03MainGO);
			Add<fc_ui_menu_main_store_disabled>(main.page03TextStoreDisabled);
			Add<fc_ui_store_showNewIcon>(Obj("store_new_icon", main.page03MainIconsGO));
			main.stringPopupGO = Obj("stringPopupGO", ui);
			main.stringPopupClose = Button("stringPopupClose", main.stringPopupGO, main, "noteDismiss").gameObject;
			main.page06Loading = Obj("page06Loading", ui);
			Fill(main);
			Fill(main.page03IconBGScript);
			Fill(main.page05OptionBGScript);
		}

		/// <summary>
		/// Thirteen hints. Loading gives this one array to both of fc_hint's lists, so the lists
		/// share it and a change made through either shows in the other.
		/// </summary>
		static readonly string[] hints =
		{
			"Tap an enemy to throw at it.", "Drag from the second kid to the ground to lob.", "Coins dropped by enemies must be tapped.",
			"Upgrade the fort in the store.", "Hold the first kid to charge a super shot.", "Weapons need ammo: buy it in the store.",
			"A perfect fort earns a bonus.", "Five quick kills call a bonus enemy.", "Powerups last a short while.",
			"One-shots can save a stage.", "Hard mode doubles the score.", "Each location ends with a boss.", "Swap weapons with the slot buttons."
		};

		/// <summary>
		/// Built for every loading scene name that RegisterAll registers. Common's camera is not
		/// kept here.
		/// </summary>
		static void Loading()
		{
			Common();
			GameObject screen = Obj("loading_screen");
			Add<fc_ui_load_stored_scene>(screen);
			Fill(Add<fc_ui_load_screen_animation>(screen));
			fc_hint hint = Add<fc_hint>(Obj("hint", screen));
			hint.hintList = hints;
			hint.hintListRandom = hints;
			Fill(hint);
		}
	}
}
