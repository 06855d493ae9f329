/*
 * Drives the store of scene ga through text commands passed to Run (press an object's method, wait
 * seconds, step frames, tap, hold on, drag and drop) and checks the result in PlayerPrefs, in
 * scene objects and in the Output log's tagged lines such as "[text] name: value". Every test
 * opens the store through OpenStore, which resets the first-run prefs, sets the gold, starts the
 * scene and waits five seconds before its own commands. Prefs a test sets before OpenStore, such
 * as a list position or stageToLoad, must outlast that reset for the test to hold.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The store (jobs S1-S9): the build panel fc_mainloop.InitialStageIntro opens in the game scene.</summary>
	public class StoreTests : GameTest
	{
		/// <summary>A player with the first-run prefs and the given gold, in the store of scene ga.</summary>
		void OpenStore(int gold, params string[] commands)
		{
			// The reset runs before the gold is written, so the given gold is what the store
			// reads, whatever amount the first-run prefs hold.
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetInt("total_gold", gold);
			Start("ga");
			// The store's own commands start only after five seconds of scene time.
			Run("wait 5");
			Run(commands);
		}

		/// <summary>
		/// Finds the kid named boy_1 or boy_2.
		/// </summary>
		static fc_character Kid(int n) => Find<fc_character>("boy_" + n);
		static int Pref(string key) => PlayerPrefs.GetInt(key);

		[Fact]
		public void S1_TabsShowTheirListsAndTheArrowsKeepEachListsPosition()
		{
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetInt("storeMenuScrolllist01Position", 4);
			OpenStore(0, "press button01GO WeaponList_On", "wait 1.5");
			fc_ui ui = Find<fc_ui>("UIScriptManager");
			// Each of the four tabs fills its own list, holding 7, 6, 8 and 12 entries.
			Assert.Equal(new[] { 7, 6, 8, 12 }, new[] { ui.scrollList01.Count, ui.scrollList02.Count, ui.scrollList03.Count, ui.scrollList04.Count });
			// Position 4, set before OpenStore, is still there, so the first-run reset leaves this
			// key alone.
			Assert.Equal(4, Pref("storeMenuScrolllist01Position"));
			Run("press arrowRightGO ArrowsScrollRight", "wait 1.5", "press arrowRightGO ArrowsScrollRight", "wait 1.5");
			// Two right presses starting at 4 end at 5.
			Assert.Equal(5, Pref("storeMenuScrolllist01Position"));
			Run("press button04GO SkinList_On", "wait 1", "press arrowRightGO ArrowsScrollRight", "wait 1.5");
			// Opening the skin tab removes the weapon list from the scene, yet its saved position
			// stays at 5.
			Assert.Null(GameObject.Find("scrollList01"));
			Assert.Equal(2, Pref("storeMenuScrolllist04Position"));
			Assert.Equal(5, Pref("storeMenuScrolllist01Position"));
		}

		[Fact]
		public void S2_EachKindOfIconShowsItsDetails()
		{
			OpenStore(0, "press button01GO WeaponList_On", "wait 1", "press weapon_toss_icon OnClick",
				"press button02GO DefenseList_On", "wait 1", "press utility_grenade_icon OnClick",
				"press button03GO PowerupList_On", "wait 1", "press supercharges_icon OnClick",
				"press button04GO SkinList_On", "wait 1", "press skin_mummy_icon OnClick");
			// The detail texts come from the four icons tapped in the four tabs, and each is
			// matched in Output.
			Assert.Contains("[text] storeItemDescUpgradeText: level 2: attack 3, reloadspeed 1.2", Output);
			Assert.Contains("[text] storeItemDescCost: 600", Output);
			Assert.Contains("[text] ammoInfoText: 25 / 25", Output);
			Assert.Contains("[text] powerupCountText: 5 / 10", Output);
			Assert.Contains("[text] characterItemDescCostText: 8000", Output);
		}

		[Fact]
		public void S3_BuyingAndUpgradingSpendGoldTooLittleGoldOpensTheGoldOffersAndAnUpgradeShowsInPlay()
		{
			PlayerPrefs.SetString("stageToLoad", "ga_s01");
			OpenStore(2200, "press button01GO WeaponList_On", "wait 1", "press weapon_toss_icon OnClick", "press storeItemDescButtonUpgradeGO BuyCurrentItem",
				"press weapon_cannon_icon OnClick", "press storeItemDescButtonGO BuyCurrentItem", "wait 1",
				"press button02GO DefenseList_On", "wait 1", "press utility_fearbomb_icon OnClick", "press storeItemDescButtonGO BuyCurrentItem");
			Assert.Equal(3, Pref("weapon_toss_level"));
			Assert.Equal(2, Pref("weapon_cannon_level"));
			// Gold traced: 2200 less the 2100 spent on weapons leaves 100.
			Assert.Equal(100, Pref("total_gold"));
			Assert.Equal(2100, Pref("totalSpent_weapons"));
			Assert.Equal(1, Pref("utility_fearbomb_level"));
			// The fear bomb purchase ends on the gold offers dialog, shown by its title.
			Assert.Contains("[text] goldTitleText: Purchase Gold", Output);
			Run("press buyGoldCancel CancelBuyGold");
			// Cancelling the gold offers leaves the item detail panel open.
			Assert.NotNull(GameObject.Find("storeItemDescGO"));
			// toss at level 2 (attack 3, reload speed 1.2) hits for 15, not 10, and fires every 26 frames, not 31
			Run("press playGameGO Button_ContinueToStage", "wait 5.5", "tap 400 470", "press weaponSelectInP101GO SwitchWeaponSlot", "wait 2", "holdon enemy_ga_robot(Clone)");
			// Waits up to 30 frames for the first toss shot.
			for (int i = 0; i < 30 && Count("[sound] weapon_toss_sound") == 0; i++) Run("frames 1");
			int frames = 0;
			// Counts frames while exactly one shot has sounded, up to 60, which is the gap to the
			// second shot. The range of 25 to 27 allows a frame either side of 26.
			for (; Count("[sound] weapon_toss_sound") == 1 && frames < 60; frames++) Run("frames 1");
			Assert.InRange(frames, 25, 27);
			Assert.Contains("[text] healthFeedback: -15", Output);
		}

		[Fact]
		public void S4_AmmoIsBoughtUpToFullAndNotPastIt()
		{
			global.SetInitialPlayerPrefs();
			PlayerPrefs.SetInt("utility_fearbomb_level", 2);
			PlayerPrefs.SetInt("utility_fearbomb_ammo", 10);
			OpenStore(1000, "press button02GO DefenseList_On", "wait 1", "press utility_grenade_icon OnClick", "press ammoBuyOneGO BuyCurrentItem_AmmoOne");
			// Grenade ammo is already full at 25, so the buy-one button is absent and the runner
			// logs that it found no such button.
			Assert.Contains("No button named ammoBuyOneGO", Output);
			Assert.Equal(25, Pref("utility_grenade_ammo"));
			Run("press utility_fearbomb_icon OnClick", "press ammoBuyOneGO BuyCurrentItem_AmmoOne", "press ammoBuyFullGO BuyCurrentItem_AmmoFull");
			// One buy takes fear bomb ammo from 10 to 15, and buy-full then stops at 20 instead of
			// going past it.
			Assert.Contains("[text] ammoInfoText: 15 / 20", Output);
			Assert.Equal(20, Pref("utility_fearbomb_ammo"));
			// Gold traced: 1000 less 240 on ammo leaves 760, which matches totalSpent_ammo.
			Assert.Equal(760, Pref("total_gold"));
			Assert.Equal(240, Pref("totalSpent_ammo"));
		}

		[Fact]
		public void S5_OneShotsAndSuperChargesAreBoughtOneOrAPackageAtATime()
		{
			OpenStore(3000, "press button03GO PowerupList_On", "wait 1", "press supercharges_icon OnClick", "press powerupThreeButton BuyQuantityItem_PackageDeal",
				"press oneshot_defense_icon OnClick", "press powerupOneButton BuyQuantityItem_One",
				"press oneshot_guardian_icon OnClick", "press powerupThreeButton BuyQuantityItem_PackageDeal");
			Assert.Equal(8, Pref("supercharges_quantity"));
			Assert.Equal(4, Pref("oneshot_defense_quantity"));
			Assert.Equal(2, Pref("oneshot_guardian_quantity"));
			// The three purchases spend 2000 of the 3000 gold.
			Assert.Equal(1000, Pref("total_gold"));
			Assert.Contains("[shown] storeGoldGO", Output);
		}

		[Fact]
		public void S6_ABoughtSkinIsWornAndTheKidsSwapWhenOneTakesTheOthersSkin()
		{
			OpenStore(6000, "press button04GO SkinList_On", "wait 1", "press skin_girl_v1_icon OnClick", "press characterItemDescButton01GO StoreItemCharacterEquipP1",
				"press skin_big_v1_icon OnClick", "press characterItemDescButton02GO StoreItemCharacterEquipP2");
			Assert.Equal((int)skinType.GIRL_V1, Pref("player1_skin"));
			Assert.Equal("newmodel_girl_1", Kid(1).myMesh.sharedMesh.name);
			Assert.Equal("girl_pl_base skin", Kid(1).myMesh.material.name);
			// The skins spend 5000 of the 6000 gold.
			Assert.Equal(1000, Pref("total_gold"));
			Assert.Equal((int)unlocklevel.STORE_UNLOCKED, Pref("skin_big_v1_level"));
			Assert.Contains("[shown] storeGoldGO", Output);
			Run("press skin_girl_v1_icon OnClick", "press characterItemDescButton02GO StoreItemCharacterEquipP2");
			// Putting the first kid's skin on the second kid swaps them, so the first kid falls
			// back to ORIGINALP2.
			Assert.Equal((int)skinType.GIRL_V1, Pref("player2_skin"));
			Assert.Equal((int)skinType.ORIGINALP2, Pref("player1_skin"));
		}

		[Fact]
		public void S7_GoldForMoneyFailsUnpaidAndGivesTheStoreBackAndPaysOnlyWhenTheTestSaysSo()
		{
			OpenStore(0, "press storeBackgrondPurchaseGold NotEnoughGold", "press buyGold01 BuyGold01", "press button03GO PowerupList_On");
			// While the gold purchase is pending, the UI manager and the powerup list are gone, so
			// the tab press does nothing.
			Assert.Null(GameObject.Find("UIManager"));
			Assert.Null(GameObject.Find("scrollList03"));
			Run("wait 1", "press playGameGO purchaseSuccess06", "press button03GO PowerupList_On");
			// Without the test hook, the billing answer is a failure, so no gold is added.
			Assert.Contains("[billing] com.valbetia.fortcourage.buygold01: purchaseFailed", Output);
			Assert.Contains("[text] waveStringGameObject: Purchase Failed", Output);
			Assert.NotNull(GameObject.Find("scrollList03"));
			Assert.Equal(0, Pref("total_gold"));
			// Only this hook makes the next purchase come back paid.
			IABAndroid.AnswerPaidNextPurchaseForTest();
			Run("wait 3", "press storeBackgrondPurchaseGold NotEnoughGold", "press buyGold02 BuyGold02", "wait 1");
			// The paid package adds coinValue_02 both to the gold and to the all-time purchased
			// total.
			Assert.Equal(global.coinValue_02, Pref("total_gold"));
			Assert.Equal(global.coinValue_02, Pref("alltime_gold_purchased"));
			Assert.Contains("[text] waveStringGameObject: Purchase Confirmed", Output);
		}

		[Fact]
		public void S8_WeaponsAreEquippedByDragOrByTheEquipButtonsButNotOnTheWrongKid()
		{
			OpenStore(0, "press button01GO WeaponList_On", "wait 1", "press weapon_supershot_icon SpawnDraggable", "dropon weaponDroppedInP201GO", "wait 0.5");
			// Dropping on the second kid's slot leaves his grenade in slot 0.
			Assert.Equal("utility_grenade(Clone)", Kid(2).GetSlottedWeapon(0).name);
			Run("press weapon_supershot_icon SpawnDraggable", "dropon weaponDroppedInP102GO", "wait 0.5",
				"press weapon_toss_icon SpawnDraggable", "dropon weaponDroppedInP102GO", "wait 1");
			Assert.Equal("weapon_toss(Clone)", Kid(1).GetSlottedWeapon(1).name);
			Assert.Null(Kid(1).GetSlottedWeapon(0));
			// Toss went into the second slot and the first slot is empty, and both are saved as
			// numbered prefs.
			Assert.Equal(new[] { 7, 0 }, new[] { Pref("p1_slot1"), Pref("p1_slot2") });
			Run("press weapon_splashgun_icon OnClick", "press equipButtonLeftGO EquipWeaponLeft", "wait 1",
				"press weapon_supershot_icon OnClick", "press equipButtonMainGO EquipWeaponMainButton", "press weaponDroppedInP102GO OnClick", "wait 1");
			Assert.Equal("weapon_splashgun(Clone)", Kid(1).GetSlottedWeapon(0).name);
			Assert.Equal("weapon_supershot(Clone)", Kid(1).GetSlottedWeapon(1).name);
			Assert.Equal(new[] { 2, 1 }, new[] { Pref("p1_slot1"), Pref("p1_slot2") });
		}

		[Fact]
		public void S9_PlayLeavesTheStoreAndStartsTheStage()
		{
			PlayerPrefs.SetString("stageToLoad", "ga_s01");
			OpenStore(0, "wait 1", "press playGameGO Button_ContinueToStage", "wait 2");
			Assert.Contains("[hidden] playGameGO", Output);
			Assert.Contains("[sound] preview_end", Output);
			// The stage's title splash showing means the stage has started.
			Assert.Contains("[text] hudPowerupSplashSpriteText: Stage 1", Output);
			Assert.Null(GameObject.Find("storeBackgrond"));
		}
	}
}
