/*
 * Runs the heads-up display and store screen of a Unity scene through one MonoBehaviour that holds
 * inspector-wired references to UI objects and switches them on and off. Start finds the object
 * tagged MainLoop, caches its fc_mainloop, fc_oneshotmanager and fc_statTracker components, and
 * hides the HUD, weapon slots, menu button, stage-over screen and overlays. Later methods such as
 * InGameHUD_On, BuildPanel_On and Button_ContinueToStage read those cached components. Banner
 * messages run as coroutines and share the waveStringActive and displayUntilCancelOn flags with
 * CancelWaveString, which ends them. BuildPanel_On and BuildPanel_Off open and close the store,
 * and Button_ContinueToStage leaves it, either readying the stage or loading a menu scene.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public partial class fc_ui : MonoBehaviour
{
	public GameObject UIManagerGO;

	public GameObject waveStringRootGameObject;
	public GameObject waveStringGameObject;
	/// <summary>
	/// Cached in Start from waveStringGameObject; DisplayWaveString writes the banner text through
	/// it and clears it when the banner closes.
	/// </summary>
	SpriteText waveStringScript;
	public GameObject waveStringBGCenterGameObject;
	public GameObject waveStringBGLeftGameObject;
	public GameObject waveStringBGRightGameObject;
	public GameObject waveStringXGameObject;
	public GameObject waveStringExclGameObject;
	
	public GameObject menuButtonGO;

	public GameObject goldStringGameObject;
	/// <summary>
	/// Cached in Start; UpdateGoldString writes to it, so that method only works after Start has
	/// run.
	/// </summary>
	SpriteText goldStringScript;
	public GameObject scoreStringGameObject;
	SpriteText scoreStringScript;
	
	/// <summary>
	/// Looked up in Start on the main loop object; InGameHUD_On refreshes it before it reads the
	/// total gold and score.
	/// </summary>
	protected fc_statTracker statTracker;
	
	public SpriteText totalGoldString;
	
	public GameObject hudPowerupAttackGO;
	public GameObject hudPowerupCoinBoostGO;
	public GameObject hudPowerupCooldownGO;
	public SpriteText hudPowerupSplashSpriteText;
	public GameObject hudPowerupSplashSpriteGO;
	public fc_ui_sprite_control hudPowerupSplashSpriteControl;
	
	GameObject mainloop;
	/// <summary>
	/// Set in Start from the object tagged MainLoop; used for UI sounds, the super charge state and
	/// stage start.
	/// </summary>
	internal fc_mainloop mainloopScript;
	fc_oneshotmanager oneshotManager;
	
	public GameObject buildPanelManager;
	
	public GameObject storeBackgrond;
	public GameObject storeBackgrondExitButton;
	public GameObject storeBackgrondPurchaseGold;
	public GameObject storeBackgrondShowGold;
	
	public GameObject weaponDropP1GO;
	public GameObject weaponDropP2GO;
	public GameObject weaponDroppedInP101GO;
	public GameObject weaponDroppedInP102GO;
	public GameObject weaponDroppedInP201GO;
	public GameObject weaponDroppedInP202GO;
	public GameObject weaponSelectInP101GO;
	public GameObject weaponSelectInP102GO;
	public GameObject weaponSelectInP201GO;
	public GameObject weaponSelectInP202GO;
	/// <summary>
	/// One flag per player slot. InGameWeaponSlots_On turns on the matching in-game slot only when
	/// the flag is true.
	/// </summary>
	internal bool weaponDroppedInP101;
	internal bool weaponDroppedInP102;
	internal bool weaponDroppedInP201;
	internal bool weaponDroppedInP202;
	internal string weaponDroppedInP101Mtx;
	internal string weaponDroppedInP102Mtx;
	internal string weaponDroppedInP201Mtx;
	internal string weaponDroppedInP202Mtx;
	
	/// <summary>
	/// Starts on the first tab. BuildPanel_On switches it to 3 when there are no super charges
	/// left, before it starts UpdateListView.
	/// </summary>
	int activeTab = 1;

	public GameObject button01GO;
	public UIButton button01UIButtonScript;
	public SpriteText button01SpriteTextScript;

	public GameObject button02GO;
	public UIButton button02UIButtonScript;
	public SpriteText button02SpriteTextScript;

	public GameObject button03GO;
	public UIButton button03UIButtonScript;
	public SpriteText button03SpriteTextScript;

	public GameObject button04GO;
	public UIButton button04UIButtonScript;
	public SpriteText button04SpriteTextScript;
	
	public UIScrollList scrollList01;
	public UIScrollList scrollList02;
	public UIScrollList scrollList03;
	public UIScrollList scrollList04;
	
	public GameObject arrowRightGO;
	public GameObject arrowLeftGO;
	
	bool scrollListActive01;
	bool scrollListActive02;
	bool scrollListActive03;
	bool scrollListActive04;
	
	int activeScrollList01Item = 1;
	int activeScrollList02Item = 1;
	int activeScrollList03Item = 1;
	int activeScrollList04Item = 1;
	
	UIListItem snappedListItem01;
	UIListItem snappedListItem02;
	UIListItem snappedListItem03;
	UIListItem snappedListItem04;
	
	public GameObject storeItemDescGO;
	public SpriteText storeItemDescTitleText;
	public SpriteText storeItemDescText;
	public SpriteText storeItemDescCurrentText;
	public SpriteText storeItemDescUpgradeText;
	public GameObject storeItemDescButtonGO;
	public GameObject storeItemDescButtonUpgradeGO;
	public SpriteText storeItemDescButtonText;
	public SpriteText storeItemDescCost;
	
	public UIButton[] storeItemDescVersionUIButton;
	
	public GameObject storeItemDescIconPositionOffscreen;
	public GameObject storeItemDescIconPosition01;
	public GameObject storeItemDescIconPosition02;
	public GameObject storeItemDescIconPosition03;
	public GameObject storeItemDescIconPosition04;
	
	public GameObject storeItemDescIconUpgradePosition01;
	public GameObject storeItemDescIconUpgradePosition02;
	public GameObject storeItemDescIconUpgradePosition03;
	public GameObject storeItemDescIconUpgradePosition04;
	
	public GameObject storeItemDescIconAoeGO;
	public SpriteText storeItemDescIconAoeText;
	public GameObject storeItemDescIconAttackGO;
	public SpriteText storeItemDescIconAttackText;
	public GameObject storeItemDescIconAttackMultiGO;
	public SpriteText storeItemDescIconAttackMultiText;
	public GameObject storeItemDescIconFearGO;
	public SpriteText storeItemDescIconFearText;
	public GameObject storeItemDescIconFreezeGO;
	public SpriteText storeItemDescIconFreezeText;
	public GameObject storeItemDescIconHealthGO;
	public SpriteText storeItemDescIconHealthText;
	public GameObject storeItemDescIconKnockbackGO;
	public SpriteText storeItemDescIconKnockbackText;
	public GameObject storeItemDescIconReloadSpeedGO;
	public SpriteText storeItemDescIconReloadSpeedText;
	public GameObject storeItemDescIconSlowGO;
	public SpriteText storeItemDescIconSlowText;

	public GameObject storeItemDescIconUpAoeGO;
	public SpriteText storeItemDescIconUpAoeText;
	public GameObject storeItemDescIconUpAoeArrowGO;
	public GameObject storeItemDescIconUpAttackGO;
	public SpriteText storeItemDescIconUpAttackText;
	public GameObject storeItemDescIconUpAttackArrowGO;
	public GameObject storeItemDescIconUpAttackMultiGO;
	public SpriteText storeItemDescIconUpAttackMultiText;
	public GameObject storeItemDescIconUpAttackMultiArrowGO;
	public GameObject storeItemDescIconUpFearGO;
	public SpriteText storeItemDescIconUpFearText;
	public GameObject storeItemDescIconUpFearArrowGO;
	public GameObject storeItemDescIconUpFreezeGO;
	public SpriteText storeItemDescIconUpFreezeText;
	public GameObject storeItemDescIconUpFreezeArrowGO;
	public GameObject storeItemDescIconUpHealthGO;
	public SpriteText storeItemDescIconUpHealthText;
	public GameObject storeItemDescIconUpHealthArrowGO;
	public GameObject storeItemDescIconUpKnockbackGO;
	public SpriteText storeItemDescIconUpKnockbackText;
	public GameObject storeItemDescIconUpKnockbackArrowGO;
	public GameObject storeItemDescIconUpReloadSpeedGO;
	public SpriteText storeItemDescIconUpReloadSpeedText;
	public GameObject storeItemDescIconUpReloadSpeedArrowGO;
	public GameObject storeItemDescIconUpSlowGO;
	public SpriteText storeItemDescIconUpSlowText;
	public GameObject storeItemDescIconUpSlowArrowGO;
	
	public GameObject storeItemSuperGO;
	public SpriteText superTitleText;
	public SpriteText superDescText;
	public SpriteText superCurrentDescText;
	public SpriteText superUpgradeDescText;
	
	public GameObject storeItemAmmoGO;
	public GameObject ammoBuyOneGO;
	public GameObject ammoBuyFullGO;
	public SpriteText ammoTitleText;
	public SpriteText ammoInfoText;
	public SpriteText ammoOneDescText;
	public SpriteText ammoOneCostText;
	public SpriteText ammoFullDescText;
	public SpriteText ammoFullCostText;
	
	public GameObject storeItemPowerupGO;
	public SpriteText powerupTitleText;
	public SpriteText powerupDescText;
	public SpriteText powerupCountText;
	public SpriteText powerupOneDescText;
	public SpriteText powerupOneCostText;
	public GameObject powerupOneButton;
	public SpriteText powerupThreeDescText;
	public SpriteText powerupThreeCostText;
	public GameObject powerupThreeButton;
		
	public GameObject characterItemDescGO;
	public SpriteText characterItemDescTitleText;
	public SpriteText characterItemDescText;
	public GameObject characterItemDescButton01GO;
	public SpriteText characterItemDescButton01Text;
	public GameObject characterItemDescButton02GO;
	public SpriteText characterItemDescButton02Text;
	public SpriteText characterItemDescCostText;
	
	public GameObject characterItemDescImageGO;
	public GameObject characterItemDescPlayerGO;
	public Animation characterItemDescPlayerAnim;
	
	public GameObject storeGoldGO;
	public SpriteText goldTitleText;
	public SpriteText goldPurchaseDollarText01;
	public SpriteText goldPurchaseGoldText01;
	public SpriteText goldPurchaseDollarText02;
	public SpriteText goldPurchaseGoldText02;
	public SpriteText goldPurchaseDollarText03;
	public SpriteText goldPurchaseGoldText03;
	public SpriteText goldPurchaseDollarText04;
	public SpriteText goldPurchaseGoldText04;
	public SpriteText goldPurchaseDollarText05;
	public SpriteText goldPurchaseGoldText05;
	public SpriteText goldPurchaseDollarText06;
	public SpriteText goldPurchaseGoldText06;
	
	string selectedStoreItem;
	GameObject selectedStoreItemGO;
	int selectedStoreItem_currentAmmo;
	int selectedStoreItem_maxAmmo;
	int selectedStoreItem_ammoCost;
	int selectedStoreItem_ammoCostFull;
	int selectedStoreItem_cost;
	fc_ui_icon_prefab selectedStoreItem_source;
	
	public GameObject highlightbuttonGO;
	public GameObject highlightC1Slots;
	public GameObject highlightC2Slots;
	public GameObject playGameGO;
	
	public GameObject inGameHud;
	public GameObject inGameWeaponSlotsP1;
	public GameObject inGameWeaponSlotsP2;
	public GameObject inGameWeaponSlotP101;
	public GameObject inGameWeaponSlotP102;
	public GameObject inGameWeaponSlotP201;
	public GameObject inGameWeaponSlotP202;
	public SpriteText inGameWeaponSlotP201Ammo;
	public SpriteText inGameWeaponSlotP202Ammo;
	
	public UIButton inGameWeaponSlotSuper;
	public UIButton inGameWeaponSlotSuperFGGO;
	public SpriteText inGameWeaponSlotSuperText;
	public UIButton inGameWeaponSlotSuperGreen;
	public UIButton inGameWeaponSlotSuperOrange;
	public UIButton inGameWeaponSlotSuperRed;
	
	public GameObject oneshotBaseGO;
	public GameObject oneshotGuardian;
	public SpriteText oneshotGuardianQuantity;
	public GameObject oneshotDefense;
	public SpriteText oneshotDefenseQuantity;
	public GameObject oneshotExtra;
	public SpriteText oneshotExtraQuantity;
	
	/// <summary>
	/// True while a timed banner is waiting. CancelWaveString clears it, which ends the wait early.
	/// </summary>
	bool waveStringActive;
	
	public GameObject fortGuardianGO;
	
	/// <summary>
	/// Both default to true. InGameWeaponSlots_On shows a player's slots only while that player's
	/// flag is set, and InGameWeaponSlots_Update hides the slot group of any player whose flag is
	/// false.
	/// </summary>
	public bool player2HudActive = true;
	public bool player1HudActive = true;
	
	internal bool stageSuccess;
	
	public GameObject stageOverGO;
	public GameObject soBGGO;
	public GameObject soDarkGO;
	public GameObject soMoveRoot;
	public SpriteText sotitleText;
	public SpriteText soStageScoreTitleText;
	public SpriteText soStageScoreBestText;
	public SpriteText soStageScoreCurrentText;
	public SpriteText soStageGoldTitleText;
	public SpriteText soStageGoldBestText;
	public SpriteText soStageGoldCurrentText;
	public SpriteText soTimeBonusTitleText;
	public SpriteText soTimeBonusTimeText;
	public SpriteText soTimeBonusTimeToBeatText;
	public SpriteText soTimeBonusBonusText;
	public SpriteText soFortBonusTitleText;
	public SpriteText soFortHealthRemainingText;
	public SpriteText soFortBonusBonusText;
	public SpriteText soPerfectFortBonusTitleText;
	public soIconType soPerfectFortWon;
	public UIButton soPerfectFortWonIcon;
	public UIButton soPerfectFortWonIconLg;
	public fc_ui_sprite_control soPerfectFortWonIconLgSP;
	public UIButton soPerfectFortWonIconLgBg;
	public SpriteText soPerfectFortBonusBonusText;
	public SpriteText soBossBonusTitleText;
	public soIconType soBossWon;
	public UIButton soBossWonIcon;
	public SpriteText soBossBonusBonusText;
	public SpriteText soTotalBonusTitleText;
	public SpriteText soTotalBonusBonusText;
	
	public GameObject equipButtonLeftGO;
	public GameObject equipButtonRightGO;
	
	public fc_ui_icon_prefab defautWeaponPlayer1;
	public fc_ui_icon_prefab defautWeaponPlayer2;
	
	public fc_ui_icon_prefab[] player1WeaponList;
	public fc_ui_icon_prefab[] player2WeaponList;
	
	internal int activeStoreItemSlot;
	
	public GameObject characterDropP1QuestionGO;
	public GameObject characterDropP2QuestionGO;
	public GameObject arrowPointerGO;
	public GameObject arrowPointerTapGO;
	public GameObject[] arrowPointerHPGO;
	public arrowPointerEnum arrowSelectedType;
	
	
	public Animation resultSlideAnim;
	public Animation resultPerfectFortAnim;
	
	public GameObject resultContinueButton;
	public GameObject resultRetryButton;
	public GameObject resultExitButton;
	public GameObject resultLeaderboardButton;
	
	public fc_ui_sprite_control result00a;
	public fc_ui_sprite_control result00aScore;
	public fc_ui_sprite_control result00b;
	public fc_ui_sprite_control result00bGold;
	public fc_ui_sprite_control result01;
	public fc_ui_sprite_control result01Gold;
	public fc_ui_sprite_control result02;
	public fc_ui_sprite_control result02Gold;
	public fc_ui_sprite_control result03;
	public fc_ui_sprite_control result03Gold;
	public fc_ui_sprite_control result03b;
	public fc_ui_sprite_control result03bGold;
	public fc_ui_sprite_control result04;
	public fc_ui_sprite_control result04Gold;
	public fc_ui_sprite_control result05;
	public fc_ui_sprite_control result05Gold;
	
	public ParticleSystem result05Particles;
	public ParticleSystem resultPerfectStarParticles;
	public AudioSource resultPerfectStarAudioFall;
	public AudioSource resultPerfectStarAudioExplosion;
	
	public fc_progressBar stageProgressBar;
	
	/// <summary>
	/// Start resets _result and _lastPaymentId to empty strings.
	/// </summary>
	internal string _success;
	internal string _result;
	internal string _lastPaymentId;

	internal int greeCoin01 = 80;
	internal int greeCoin02 = 400;
	internal int greeCoin03 = 800;
	internal int greeCoin04 = 1600;
	internal int greeCoin05 = 2400;
	internal int greeCoin06 = 4000;

	public EZScreenPlacement greePlacementInGameHudLeft;
	public EZScreenPlacement greePlacementInGameHudRight;
	
	public EZScreenPlacement greePlacementStoreHudLeft;
	public EZScreenPlacement greePlacementStoreHudRight;
	public EZScreenPlacement greePlacementStorePlay;
	
	public EZScreenPlacement greePlacementInGameHudLeftQuestion;
	public EZScreenPlacement greePlacementInGameHudRightQuestion;

	internal string[] productIdentifiers = new string[] {
		"com.example.app.001.3000GoldTier1",
		"com.example.app.002.17000GoldTier5",
		"com.example.app.003.42000GoldTier10",
		"com.example.app.004.100000GoldTier20",
		"com.example.app.005.165000GoldTier30",
		"com.example.app.006.335000Gold50"
	};
	
	/// <summary>
	/// displayUntilCancelOn keeps a display-until-cancel banner open until CancelWaveString clears
	/// it. displayUntilCancelActive is true only while such a banner's coroutine is waiting.
	/// </summary>
	internal bool displayUntilCancelOn;
	internal bool displayUntilCancelActive;
	
	/// <summary>
	/// BuildPanel_On clears this flag and BuildPanel_Off sets it.
	/// </summary>
	public bool cancelBuildPanelEffects;
	
	/// <summary>
	/// Set on the first accepted press of Button_ContinueToStage and never cleared there, so later
	/// presses do nothing.
	/// </summary>
	internal bool continueToStage;
	
	internal locationProgression stageJustCompleted;
	
	internal bool purchaseFlowMessageCompleted;
	
	public bool greeOpened;
	public float considerPurchaseTimeStart;
	public string considerPurchaseAmount;
	internal int debugTabStart = 999;
	
	internal int equipLeft;
	internal int equipRight;
	
	public bool continueButtonLock;

	public bool hudBonusMessageOverride;
	
	public virtual void  Start ()
	{
		// Clears the stored payment result and id so that nothing from earlier is seen as a new
		// result.
		_result = string.Empty;
		_lastPaymentId = string.Empty;
		// The main loop object must exist and carry the MainLoop tag. Every later component lookup
		// goes through it.
		mainloop = GameObject.FindWithTag("MainLoop");
		mainloopScript = (fc_mainloop)mainloop.GetComponent(typeof(fc_mainloop));
		Component weaponCheckManagerScript = buildPanelManager.GetComponent("UIPanelManager");
		oneshotManager = (fc_oneshotmanager)mainloop.GetComponent(typeof(fc_oneshotmanager));
		statTracker = (fc_statTracker)mainloop.GetComponent(typeof(fc_statTracker));
		
		// Hides each banner part on its own, then turns off the whole banner root.
		// DisplayWaveString turns these back on part by part.
		waveStringGameObject.renderer.enabled = false;
		waveStringBGCenterGameObject.renderer.enabled = false;
		waveStringXGameObject.renderer.enabled = false;
		waveStringExclGameObject.renderer.enabled = false;
		waveStringScript = (SpriteText)waveStringGameObject.GetComponent(typeof(SpriteText));
		waveStringRootGameObject.SetActiveRecursively(false);
		
		goldStringScript = (SpriteText)goldStringGameObject.GetComponent(typeof(SpriteText));
		// Shows 0 gold at start. The score comes from statTracker, so its lookup above has to run
		// first.
		UpdateGoldString(0);
		scoreStringScript = (SpriteText)scoreStringGameObject.GetComponent(typeof(SpriteText));
		UpdateScoreString(statTracker.GetCurrentScore());
		
		InGameHUD_Off();
		InGameWeaponSlots_Off();
		InGameMenuButton_Off();

		StageOverScreen_Off();
		FortGuardianUI_Off();
		HudPowerupText_Off();
		HudArrow_Off();
	}

	public virtual void GreeWidgetScreenPlacement()
	{
		// Places each screen-placed widget at its anchor with no offset, except the store play
		// placement, which gets a z offset of 10.
		greePlacementInGameHudLeft.PositionOnScreen(new Vector3(0, 0, 0));
		greePlacementInGameHudRight.PositionOnScreen(new Vector3(0, 0, 0));

		greePlacementInGameHudLeftQuestion.PositionOnScreen(new Vector3(0, 0, 0));
		greePlacementInGameHudRightQuestion.PositionOnScreen(new Vector3(0, 0, 0));
		
		greePlacementStoreHudLeft.PositionOnScreen(new Vector3(0, 0, 0));
		greePlacementStoreHudRight.PositionOnScreen(new Vector3(0, 0, 0));
		greePlacementStorePlay.PositionOnScreen(new Vector3(0, 0, 10));
	}
	
	public virtual void UpdateGoldString(int newGold)
	{
		// The number is shown as plain digits, for example 1250 becomes "1250".
		goldStringScript.Text = newGold.ToString();
	}
	
	public virtual void UpdateScoreString(int newScore)
	{
		scoreStringScript.Text = newScore.ToString();
	}
	
	/// <summary>
	/// Ends whichever banner is waiting. Clearing displayUntilCancelOn also lets the coroutine hide
	/// the banner, because the hide step runs only when that flag is false.
	/// </summary>
	public virtual void CancelWaveString()
	{
		displayUntilCancelOn = false;
		waveStringActive = false;
		mainloopScript.PlayUISound(uiSound.SELECT);
	}
	
	/// <summary>
	/// Shows a banner, waits, then hides it. If excel is non-empty, the text shifts 50 units right
	/// to make room for a coloured exclamation icon. "gold", "red" and "blue" set its colour, and
	/// any other value keeps the icon's current colour. With displayUntilCancel it waits until
	/// CancelWaveString runs. Otherwise it waits until stringDisplayTime seconds have passed or the
	/// banner is cancelled. For example, started at 10 s with a time of 3, it ends once the level
	/// time reaches 13 s.
	/// </summary>
	public virtual IEnumerator DisplayWaveString(string waveString, float stringDisplayTime, string excel, bool canCancel, bool displayUntilCancel)
	{
		@global.DebugLog("kickoff display wave string", (int)debugLog.HUD);
		mainloopScript.PlayUISound(uiSound.MENU_POPUP);
		waveStringRootGameObject.SetActiveRecursively(true);
		// Every part is hidden first, so a banner shown earlier with an X or exclamation icon does
		// not leave them visible when this call does not ask for them.
		waveStringGameObject.renderer.enabled = false;
		waveStringBGCenterGameObject.renderer.enabled = false;
		waveStringXGameObject.renderer.enabled = false;
		waveStringExclGameObject.renderer.enabled = false;
		waveStringScript.Text = waveString;
		if (!System.String.IsNullOrEmpty(excel))
		{
			waveStringGameObject.transform.localPosition = new Vector3(50f, waveStringGameObject.transform.localPosition.y, waveStringGameObject.transform.localPosition.z);
		}
		else
		{
			waveStringGameObject.transform.localPosition = new Vector3(0f, waveStringGameObject.transform.localPosition.y, waveStringGameObject.transform.localPosition.z);
		}
		waveStringGameObject.renderer.enabled = true;
		waveStringBGCenterGameObject.renderer.enabled = true;
		if (canCancel)
		{
			waveStringXGameObject.renderer.enabled = true;
		}
		if (!System.String.IsNullOrEmpty(excel))
		{
			waveStringExclGameObject.renderer.enabled = true;
			UIButton waveStringExclGameObjectScript = (UIButton)waveStringExclGameObject.GetComponent(typeof(UIButton));
			switch (excel)
			{
				case "gold":
					waveStringExclGameObjectScript.SetColor(new Color(1f, 0.83f, 0f));
					break;
				case "red":
					waveStringExclGameObjectScript.SetColor(new Color(1f, 0.25f, 0.25f));
					break;
				case "blue":
					waveStringExclGameObjectScript.SetColor(new Color(0.25f, 0.25f, 1f));
					break;
			}
		}
		@global.DebugLog(RuntimeServices.op_Addition(@"waiting for timeout ", stringDisplayTime), (int)debugLog.HUD);
		float waveTime = Time.timeSinceLevelLoad;
		if (displayUntilCancel)
		{
			displayUntilCancelOn = true;
			displayUntilCancelActive = true;
			// Polls once per frame. Only CancelWaveString, by clearing displayUntilCancelOn, ends
			// this loop.
			while (displayUntilCancelOn)
			{
				yield return null;
			}
		}
		else
		{
			waveStringActive = true;
			// The level time is checked every frame. The loop also stops as soon as
			// waveStringActive is cleared, even if the time is not yet up.
			while (!(Time.timeSinceLevelLoad >= waveTime + stringDisplayTime) && waveStringActive)
			{
				yield return null;
			}
		}
		if (displayUntilCancel)
		{
			displayUntilCancelActive = false;
		}
		// A timed banner that ends while a display-until-cancel banner has set
		// displayUntilCancelOn leaves the banner up, so it does not hide a message that is still
		// meant to stay.
		if (!displayUntilCancelOn)
		{
			waveStringActive = false;
			waveStringScript.Text = string.Empty;
			waveStringGameObject.renderer.enabled = false;
			waveStringBGCenterGameObject.renderer.enabled = false;
			if (canCancel)
			{
				waveStringXGameObject.renderer.enabled = false;
			}
			if (!System.String.IsNullOrEmpty(excel))
			{
				waveStringExclGameObject.renderer.enabled = false;
			}
			waveStringRootGameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void DisplayWaveString(string waveString, float stringDisplayTime, string excel, bool canCancel)
	{
		// Starts the coroutine in timed mode only: displayUntilCancel is always false in this
		// overload.
		StartCoroutine_Auto(DisplayWaveString(waveString, stringDisplayTime, excel, canCancel, false));
	}
	
	public virtual void InGameWeaponSlots_On()
	{
		// Player 1's branch also turns on the super UI, so the super UI appears only when player
		// 1's HUD is active.
		if (player1HudActive)
		{
			if (weaponDroppedInP101)
			{
				inGameWeaponSlotP101.SetActiveRecursively(true);
			}
			if (weaponDroppedInP102)
			{
				inGameWeaponSlotP102.SetActiveRecursively(true);
			}
			SuperUI_On();
		}
		if (player2HudActive)
		{
			if (weaponDroppedInP201)
			{
				inGameWeaponSlotP201.SetActiveRecursively(true);
			}
			if (weaponDroppedInP202)
			{
				inGameWeaponSlotP202.SetActiveRecursively(true);
			}
		}
	}
	
	public virtual void InGameWeaponSlots_Off()
	{
		inGameWeaponSlotsP1.SetActiveRecursively(false);
		inGameWeaponSlotsP2.SetActiveRecursively(false);
		SuperUI_Off();
	}
	
	/// <summary>
	/// Only hides slot groups. It never shows them, so a player whose flag turns true again needs
	/// InGameWeaponSlots_On.
	/// </summary>
	public virtual void InGameWeaponSlots_Update()
	{
		if (!player1HudActive)
		{
			inGameWeaponSlotsP1.SetActiveRecursively(false);
		}
		if (!player2HudActive)
		{
			inGameWeaponSlotsP2.SetActiveRecursively(false);
		}
	}
	
	public virtual void InGameHUD_On()
	{
		inGameHud.SetActiveRecursively(true);
		// The stat tracker is refreshed before its totals are read, so the gold and score shown
		// match the values after leaving the store.
		statTracker.RefreshOnStoreExit();
		UpdateGoldString(statTracker.GetTotalGold());
		UpdateScoreString(statTracker.GetTotalScore());
		// All three powerup indicators start hidden each time the HUD is turned on.
		HudPowerup_Off(PowerupType.ATTACKBOOST);
		HudPowerup_Off(PowerupType.COINBOOST);
		HudPowerup_Off(PowerupType.COOLDOWNBOOST);
	}
	

	public virtual void InGameHUD_Off()
	{
		inGameHud.SetActiveRecursively(false);
	}
	
	public virtual void BuildPanel_UpdateGold()
	{
		// Reads the saved total gold. PlayerPrefs.GetInt returns 0 when the key has never been
		// written.
		totalGoldString.Text = PlayerPrefs.GetInt("total_gold").ToString();
	}
	
	public virtual void BuildPanel_UpdateGold(int newGold)
	{
		totalGoldString.Text = newGold.ToString();
	}
	
	/// <summary>
	/// Opens the store screen. It hides the in-game weapon slots and stage-over screen, shows the
	/// store background and both weapon drop areas, and marks the super as available. When no super
	/// charges remain, it moves the player to the third tab after half a second and selects that
	/// list's first item.
	/// </summary>
	public virtual IEnumerator BuildPanel_On()
	{
		GreeWidgetScreenPlacement();
		mainloopScript.PlayUISound(uiSound.MENU_POPUP);
		// Sets the "new_store" preference to 0 each time the store opens.
		@global.SetAllPrefs("new_store", 0);
		cancelBuildPanelEffects = false;
		InGameWeaponSlots_Off();
		StageOverScreen_Off();
		inGameWeaponSlotP201Ammo.gameObject.active = true;
		inGameWeaponSlotP202Ammo.gameObject.active = true;
		storeBackgrond.SetActiveRecursively(true);
		// On screens narrower than 550 pixels, the exit, purchase-gold and show-gold buttons are
		// drawn at 90% size. Otherwise they are reset to full size, so a scale from an earlier
		// opening is not kept.
		if (Screen.width < 550)
		{
			storeBackgrondExitButton.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			storeBackgrondPurchaseGold.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			storeBackgrondShowGold.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			storeBackgrondExitButton.transform.localScale = new Vector3(1f, 1f, 1f);
			storeBackgrondPurchaseGold.transform.localScale = new Vector3(1f, 1f, 1f);
			storeBackgrondShowGold.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		weaponDropP1GO.SetActiveRecursively(true);
		weaponDropP2GO.SetActiveRecursively(true);
		BuildPanel_UpdateGold();
		InGameMenuButton_Off();
		ListButtons_On();
		PlayButtonOn_On(false);
		mainloopScript.superAvailable = true;
		SuperUI_On();
		if (mainloopScript.superCharges <= 0)
		{
			yield return new WaitForSeconds(0.50f);
			activeTab = 3;
			StartCoroutine_Auto(UpdateListView());
			// Waits until the end of the frame after starting UpdateListView, so that coroutine
			// runs before the first item of scrollList03 is read and selected.
			yield return new WaitForEndOfFrame();
			SwitchToSelectedIcon(scrollList03.GetItem(0), 3);
			StartCoroutine_Auto(SuperUI_Update(inGameWeaponSlotSuperEnum.FLASHOUT));
		}
	}
	
	public virtual void BuildPanel_Off()
	{
		// Turns off the whole build panel hierarchy and the ammo texts that BuildPanel_On turned
		// on.
		buildPanelManager.SetActiveRecursively(false);
		inGameWeaponSlotP201Ammo.gameObject.active = false;
		inGameWeaponSlotP202Ammo.gameObject.active = false;
		SuperUI_Off();
		cancelBuildPanelEffects = true;
	}
	
	public virtual void StageStartInGameHudOn()
	{
		InGameHUD_On();
		InGameWeaponSlots_On();
		InGameMenuButton_On();
		SuperUI_On();
	}
	
	/// <summary>
	/// Leaves the store. It returns at once while the main loop locks the in-game UI or after an
	/// earlier press. It always starts the main loop's SetReadyToStart. When the level is a store
	/// scene, it also loads a menu scene through the loading scene.
	/// </summary>
	public virtual void Button_ContinueToStage()
	{
		if (!mainloopScript.lockInGameUI && !continueToStage)
		{
			continueToStage = true;
			mainloopScript.PlayUISound(uiSound.SELECT);
			PlayButtonOn_Off();
			BuildPanel_Off();
			// Started on the main loop's own MonoBehaviour, so the coroutine runs on that object
			// and not on this one.
			mainloopScript.StartCoroutine_Auto(mainloopScript.SetReadyToStart());
			if (mainloopScript.levelType == levelLoadType.STORE)
			{
				// The shared lockedForLoading flag stops a second scene load from starting while
				// one is already underway.
				if (!fc_all.InstanceScript.lockedForLoading)
				{
					fc_all.InstanceScript.lockedForLoading = true;
					// PlayerPrefs.GetString returns an empty string for a key that is missing, so
					// a first run falls back to the main menu scene.
					string sceneToLoad = PlayerPrefs.GetString("lastMenu");
					if (sceneToLoad == string.Empty)
					{
						sceneToLoad = "ui_mainMenu";
					}
					// The target scene is saved under "sceneToLoad" before the loading scene
					// starts, so that scene can read it.
					PlayerPrefs.SetString("sceneToLoad", sceneToLoad);
					Application.LoadLevelAsync("ui_loading");
					GameObject loadingScreen = GameObject.Find("loading_screen");
					// The loading screen object is optional. It is shown only if an object with
					// that name is found.
					if (loadingScreen)
					{
						loadingScreen.renderer.enabled = true;
						loadingScreen.active = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Formats a count of seconds as minutes and seconds. Integer division gives the minutes and
	/// the remainder gives the seconds, which are padded to two digits. For example, 125 gives 2
	/// and 5, so the result is "2:05", and 600 gives "10:00".
	/// </summary>
	public virtual string GetTimeString(int timeInt)
	{
		int minutes = Mathf.FloorToInt((float) (timeInt / 60));
		int seconds = timeInt % 60;
		if (seconds >= 10)
		{
			return minutes.ToString() + ":" + seconds.ToString();
		}
		else
		{
			return minutes.ToString() + ":0" + seconds.ToString();
		}
	}
	
}
