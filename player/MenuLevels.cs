// The menu levels: the location carousel ui_LevelSelect and the stage select scenes ui_StageSelect_* (and _Hard).
// Each holds the game's fc_mainmenu (tagged MainLoop, where fc_ui_stage_select looks for it), its music, a list of
// fc_ui_stage_select tiles with the field values the scene set, and blank placeholders for the art.
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Levels
	{
		// Location, its stage select scene, its game scene, and the name and description its carousel tile shows.
		static readonly (location loc, string scene, string game, string name, string description)[] locations =
		{
			(location.MONSTER, "ui_StageSelect_Lab", "ml", "MONSTER LAB", "The doctor's monsters break loose."),
			(location.JUNGLE, "ui_StageSelect_Jungle", "lr", "JUNGLE", "Beasts of the jungle charge the fort."),
			(location.ROBOT, "ui_StageSelect_Mars", "ga", "MARS", "Robots march on the fort."),
			(location.MONSTER_HARD, "ui_StageSelect_Lab_Hard", "ml", "MONSTER LAB HARD", "The monsters hit harder."),
			(location.JUNGLE_HARD, "ui_StageSelect_Jungle_Hard", "lr", "JUNGLE HARD", "The beasts hit harder."),
			(location.ROBOT_HARD, "ui_StageSelect_Mars_Hard", "ga", "MARS HARD", "The robots hit harder."),
		};

		static partial void RegisterMenus()
		{
			Engine.RegisterLevel("ui_LevelSelect", LevelSelect);
			// Since C# 5 a foreach variable is fresh on each pass, so each lambda keeps its own
			// location.
			foreach (var l in locations)
				Engine.RegisterLevel(l.scene, () => StageSelect(l.loc, l.game, l.scene));
		}

		/// <summary>The menu music: an AudioSource with its clip and fc_audioMusic.</summary>
		static fc_audioMusic Music(bool autoPlay)
		{
			GameObject music = Obj("music");
			Add<AudioSource>(music).clip = new AudioClip { name = "bgm_menu", length = 60 };
			fc_audioMusic script = Add<fc_audioMusic>(music);
			script.autoPlay = autoPlay;
			return script;
		}

		/// <summary>The fc_mainmenu of a menu scene, on the object tagged MainLoop.</summary>
		static fc_mainmenu MenuScript(fc_audioMusic music)
		{
			fc_mainmenu menu = Add<fc_mainmenu>(Obj("mainmenu", null, default, "MainLoop"));
			menu.musicPlayer = music;
			return menu;
		}

		/// <summary>A button with fc_ui_loadscene_button that stores the scene to load and launches it.</summary>
		static fc_ui_loadscene_button LoadButton(string name, GameObject parent, string sceneToLoad, string method)
		{
			fc_ui_loadscene_button load = Button<fc_ui_loadscene_button>(name, parent, method);
			load.sceneToLoad = sceneToLoad;
			return load;
		}

		/// <summary>A location or stage tile: a button calling fc_ui_stage_select, with its load button and icons.</summary>
		static fc_ui_stage_select Tile(UIButton b, location loc, locationProgression stage, string scene, string stageToLoad, string method)
		{
			// The tile and its load button share the button's object. The button calls the tile,
			// not the load button.
			fc_ui_stage_select tile = Add<fc_ui_stage_select>(b.gameObject);
			tile.locationType = loc;
			tile.myStage = stage;
			tile.loadButton = Add<fc_ui_loadscene_button>(b.gameObject);
			tile.loadButton.sceneToLoad = scene;
			tile.loadButton.stageToLoad = stageToLoad;
			// Set before Fill, so it is kept rather than replaced by a placeholder.
			tile.timeText = Make<SpriteText>(b.name + "_time", b.gameObject);
			b.scriptWithMethodToInvoke = tile;
			b.methodToInvoke = method;
			// Fill comes last. It touches only fields that are still empty, so the values set
			// above stay.
			return Fill(tile);
		}

		static void LevelSelect()
		{
			Common();
			MenuScript(Music(true));
			GameObject ui = Obj("UI");
			fc_ui_scrolllist carousel = Add<fc_ui_scrolllist>(Obj("location_carousel", ui));
			carousel.myList = Make<UIScrollList>("location_list", carousel.gameObject);
			foreach (var l in locations)
			{
				string id = global.GetLocationID(l.loc);
				// Location tiles name no stage. Their load button opens the location's stage
				// select scene.
				fc_ui_stage_select tile = Tile(Make<UIListButton>("location_" + id, carousel.myList.gameObject), l.loc,
					locationProgression.NULL, l.scene, "", "LocationSelect");
				tile.loadButton.lastMenu = l.scene;
				tile.stageName = l.name;
				tile.description = l.description;
			}
			carousel.descriptionSprite = Fill(Make<fc_ui_sprite_control>("descriptionSprite", carousel.gameObject));
			carousel.glowSprite = Fill(Make<fc_ui_sprite_control>("glowSprite", carousel.gameObject));
			carousel.arrowLeft = Button("arrow_left", ui, carousel, "ArrowsScrollLeft");
			carousel.arrowRight = Button("arrow_right", ui, carousel, "ArrowsScrollRight");
			// Filled after its sprites and arrows are set, so those are kept.
			Fill(carousel);
			LoadButton("button_back", ui, "ui_mainMenu", "StoreMenuAndLaunch");
		}

		static void StageSelect(location loc, string game, string scene)
		{
			Common();
			MenuScript(Music(true));
			GameObject ui = Obj("UI");
			fc_ui_scrolllist_stageselect pages = Add<fc_ui_scrolllist_stageselect>(Obj("stage_pages", ui));
			pages.myList = Make<UIScrollList>("stage_list", pages.gameObject);
			GameObject page = null;
			// 21 tiles, seven to a page: stages 1 to 20, and the boss as 21.
			for (int i = 1; i <= 21; i++)
			{
				// A page starts at i = 1, 8 and 15, and (i + 6) / 7 numbers these pages 1, 2 and
				// 3.
				if (i % 7 == 1) page = Make<UIListItemContainer>("page" + ((i + 6) / 7), pages.myList.gameObject).gameObject;
				// Only ROBOT, not ROBOT_HARD, puts the training tile first on page 1. It has no
				// stage number and loads ga_s00.
				if (i == 1 && loc == location.ROBOT)
					Tile(Make<UIButton>("training", page), loc, locationProgression.NULL, game, "ga_s00", "StageSelect").trainingLevel = true;
				// i = 1 gives "<game>_s01", i = 20 gives "<game>_s20", and i = 21 gives
				// "<game>_boss", the name BossStage also builds.
				string stageName = i <= 20 ? game + "_s" + i.ToString("00") : game + "_boss";
				// The tile's scene is the game scene. The stage level named above is loaded into
				// it.
				Tile(Make<UIButton>(i <= 20 ? "stage" + i.ToString("00") : "boss", page), loc, (locationProgression)i, game,
					stageName, "StageSelect");
			}
			pages.arrowLeft = Button("arrow_left", ui, pages, "ArrowsScrollLeft");
			pages.arrowRight = Button("arrow_right", ui, pages, "ArrowsScrollRight");
			Fill(pages);
			LoadButton("button_back", ui, "ui_LevelSelect", "StoreMenuAndLaunch");
		}
	}
}
