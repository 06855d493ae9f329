/*
 * Tutorial and test-level hooks for a stage, built on fc_stage, that set up two player characters
 * through mainloopScript. The methods turn characters on and off, put named weapons into slots 0
 * and 1, fill a slot's ammo, show or hide HUD arrows, and set shared flags:
 * pickupManager.Powerups.cooldownBoost.active, pickupManager.tutorialOverride and
 * mainloopScript.superCharges. The coroutines that play an intro wait for EnableCharacter1 or
 * EnableCharacter2 to finish, then poll the intro animation each frame, so a caller that yields on
 * them waits until the character is ready. Other hooks start the enable or weapon-slot coroutines
 * without waiting, so their effects finish a few frames after the method returns.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_stage_tutorial : fc_stage
{
	
	/// <summary>
	/// Hides the HUD arrow that the Tutorial_*Arrow methods show.
	/// </summary>
	public virtual void ArrowCleanup() {
		mainloopScript.UIScriptManager.HudArrow_Off();
	}

	/// <summary>
	/// Activates character2 and plays its intro before the fanfare. The coroutine only ends once
	/// animIntro stops playing, so anything that waits on it sees character2 standing and idle.
	/// </summary>
	public override IEnumerator CustomPreFanfare() {
		// Activation comes first, and one frame passes before the intro coroutine starts on
		// character2Script.
		mainloopScript.character2.SetActiveRecursively(true);
		yield return null;
		mainloopScript.character2Script.StartCoroutine_Auto( mainloopScript.character2Script.animationPlayIntro() );														
		// Waits 0.2 seconds into the intro before hiding the weapons in both slots and playing the
		// slide sound.
		yield return new WaitForSeconds(0.2f);
		
		//disable weapon anim
		if (mainloopScript.character2Script.slottedWeaponScripts[0] != null) mainloopScript.character2Script.slottedWeaponScripts[0].HideWeapon();
		// Each slot is checked on its own, so a character with only one weapon in its slots still
		// works.
		if (mainloopScript.character2Script.slottedWeaponScripts[1] != null) mainloopScript.character2Script.slottedWeaponScripts[1].HideWeapon();
		
		// After the sound plays, the loop yields one frame at a time until the intro clip stops.
		mainloopScript.audioManager.PlayKidSound(kidSound.INTRO_SLIDE);
		while (mainloopScript.character2Script.animation.IsPlaying( mainloopScript.character2Script.animIntro ) ) yield return null;		
	}

	public virtual void EnableCharacter2_NoReset() {
		// Starts the base EnableCharacter2 coroutine and does not wait for it, so character2 is
		// still being enabled when this method returns.
		StartCoroutine_Auto( EnableCharacter2() );
	}

	/// <summary>
	/// Fills the weapon in the given slot to maxAmmo and shows the new count in player two's ammo
	/// HUD for that slot, whichever character is passed. Every call in this class passes
	/// character2Script. Nothing happens if the character is null, the slot is empty, or the slot's
	/// object has no fc_weapon component.
	/// </summary>
	public virtual void Tutorial_SetMaxAmmo(fc_character character, int slot) {
		if (character!=null && character.slottedWeapons[slot] != null) {
			
			fc_weapon weapon = character.slottedWeapons[slot].GetComponent("fc_weapon") as fc_weapon;
			if (weapon != null) {
				weapon.currentAmmo = weapon.maxAmmo;
				mainloopScript.UIScriptManager.UpdateAmmoCountP2(slot, weapon.currentAmmo);
				}
			}
	}	

	/// <summary>
	/// Enables character2, plays its intro with the slide sound, then gives it a grenade in slot 0.
	/// The ammo is filled before the slot switch, and the weapon level is set only after
	/// SetWeaponSlot(0) has finished.
	/// </summary>
	public virtual IEnumerator EnableCharacter2IntroDefaults() {
		yield return StartCoroutine_Auto( EnableCharacter2() );
		
		mainloopScript.character2Script.StartCoroutine_Auto( mainloopScript.character2Script.animationPlayIntro() );														
		yield return new WaitForSeconds(0.2f);
		
		mainloopScript.audioManager.PlayKidSound(kidSound.INTRO_SLIDE);
		while (mainloopScript.character2Script.animation.IsPlaying( mainloopScript.character2Script.animIntro ) ) yield return null;
		
		mainloopScript.character2Script.AddWeapon("utility_grenade",0);
		Tutorial_SetMaxAmmo(mainloopScript.character2Script, 0);
		yield return mainloopScript.character2Script.StartCoroutine_Auto( mainloopScript.character2Script.SetWeaponSlot(0) );
		mainloopScript.character2Script.SetWeaponLevel(0, unlocklevel.OWNED_LEVEL_4);
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
	}
	
	/// <summary>
	/// Like EnableCharacter2IntroDefaults but with no intro animation. The slot switch is started
	/// without waiting, so the coroutine ends before slot 0 is fully selected.
	/// </summary>
	public virtual IEnumerator EnableCharacter2Defaults() {
		yield return StartCoroutine_Auto( EnableCharacter2() );
		
		mainloopScript.character2Script.AddWeapon("utility_grenade",0);
		Tutorial_SetMaxAmmo(mainloopScript.character2Script, 0);
		mainloopScript.character2Script.StartCoroutine_Auto( mainloopScript.character2Script.SetWeaponSlot(0) );
	}
	
	/// <summary>
	/// Enables character1 and hides its current weapon while the intro plays. It shows the weapon
	/// again, waits for the weapon-select animation (which WaitForAnimation_CheckCancel can cut
	/// short), and then switches to a supershot in slot 1 at OWNED_LEVEL_2. Character1 must have an
	/// active weapon script, because weaponScript is used without a null check.
	/// </summary>
	public virtual IEnumerator EnableCharacter1IntroDefaults() {
		yield return StartCoroutine_Auto( EnableCharacter1() );
		
		fc_weapon weaponScript = mainloopScript.character1Script.GetActiveWeaponScript();
		weaponScript.HideWeapon();	
		
		mainloopScript.character1Script.StartCoroutine_Auto( mainloopScript.character1Script.animationPlayIntro() );														
		yield return new WaitForSeconds(0.1f);
		
		// The steps sound plays 0.1 seconds in, after which the coroutine waits out animIntro as
		// the character2 version does.
		mainloopScript.audioManager.PlayKidSound(kidSound.INTRO_STEPS);
		while (mainloopScript.character1Script.animation.IsPlaying( mainloopScript.character1Script.animIntro ) ) yield return null;		
		
		weaponScript.ShowWeapon();
		yield return mainloopScript.character1Script.StartCoroutine_Auto( mainloopScript.character1Script.WaitForAnimation_CheckCancel(mainloopScript.character1Script.animationPlayWeapon_Select() ) );		
		
		mainloopScript.character1Script.AddWeapon("weapon_supershot",1);
		yield return mainloopScript.character1Script.StartCoroutine_Auto( mainloopScript.character1Script.SetWeaponSlot(1) );
		mainloopScript.character1Script.SetWeaponLevel(1, unlocklevel.OWNED_LEVEL_2);
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
	}

	/// <summary>
	/// Starts EnableCharacter1 without waiting for it.
	/// </summary>
	public virtual void EnableCharacter1_NoReset() {
		StartCoroutine_Auto( EnableCharacter1() );
	}

	/// <summary>
	/// Turns off character2 for a one-player step and sets cooldownBoost.active to true.
	/// Tutorial_CooldownActive sets it back to false.
	/// </summary>
	public virtual void Tutorial_Player1Only() {
		DisableCharacter2();
		mainloopScript.pickupManager.Powerups.cooldownBoost.active = true;
	}
	
	public virtual void Tutorial_Player1OnlyArrow() {
		UIScriptManagerScript.HudArrow_On( arrowPointerEnum.PLAYFIELD, 20.0f );
	}

	/// <summary>
	/// Gives character1 defaultLob in slot 0. The switch to it runs on character1's own coroutine
	/// and is not awaited.
	/// </summary>
	public virtual void Tutorial_Char1_BombOnly() {
		fc_character script = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		script.AddWeapon("defaultLob",0);
		script.StartCoroutine_Auto( script.SetWeaponSlot(0) );	
	}

	/// <summary>
	/// Gives exactly one super charge and disables character2. Tutorial_AddSuperArrow then shows
	/// the super as READY and points at player one's HUD.
	/// </summary>
	public virtual void Tutorial_AddSuper_Prep() {
		mainloopScript.superCharges = 1;
		DisableCharacter2();
	}

	public virtual void Tutorial_AddSuperArrow() {
		UIScriptManagerScript.StartCoroutine_Auto( UIScriptManagerScript.SuperUI_Update(inGameWeaponSlotSuperEnum.READY) );
		UIScriptManagerScript.HudArrow_On( arrowPointerEnum.HUDPLAYER1, 3.0f );
	}

	/// <summary>
	/// Disables character1 and starts character2's full intro setup. It returns right away, so the
	/// grenade and weapon-slot UI appear later, as EnableCharacter2IntroDefaults runs.
	/// </summary>
	public virtual void Tutorial_Char2_GrenadesOnly() {
		DisableCharacter1();
		StartCoroutine_Auto( EnableCharacter2IntroDefaults() );
		mainloopScript.pickupManager.Powerups.cooldownBoost.active = true;
	}

	public virtual void Tutorial_Char2_GrenadesOnlyArrow() {
		UIScriptManagerScript.HudArrow_On( arrowPointerEnum.HUDPLAYER2, 5.0f );
	}

	/// <summary>
	/// Sets cooldownBoost.active to false, undoing the true value set by Tutorial_Player1Only and
	/// Tutorial_Char2_GrenadesOnly.
	/// </summary>
	public virtual void Tutorial_CooldownActive() {
		mainloopScript.pickupManager.Powerups.cooldownBoost.active = false;
	}

	/// <summary>
	/// Puts a mine in character2's slot 0. Unlike the grenade setup, the ammo is filled only after
	/// the slot switch has finished.
	/// </summary>
	public virtual IEnumerator Tutorial_Char2_MinesOnly() {
		Tutorial_CooldownActive();
		mainloopScript.character2Script.AddWeapon("utility_mine",0);
		yield return mainloopScript.character2Script.StartCoroutine_Auto( mainloopScript.character2Script.SetWeaponSlot(0) );
		Tutorial_SetMaxAmmo(mainloopScript.character2Script, 0);
		mainloopScript.character2Script.SetWeaponLevel(0, unlocklevel.OWNED_LEVEL_4);
	}

	/// <summary>
	/// Character1's switch to the splashgun in slot 1 is not awaited. The coroutine waits only for
	/// character2's switch to its mine in slot 1.
	/// </summary>
	public virtual IEnumerator Tutorial_Both_EquipTwo() {
		mainloopScript.character1Script.AddWeapon("weapon_splashgun",1);
		mainloopScript.character1Script.StartCoroutine_Auto( mainloopScript.character1Script.SetWeaponSlot(1) );
		mainloopScript.character2Script.AddWeapon("utility_mine",1);
		Tutorial_SetMaxAmmo(mainloopScript.character2Script, 1);
		yield return mainloopScript.character2Script.StartCoroutine_Auto( mainloopScript.character2Script.SetWeaponSlot(1) );
	}

	/// <summary>
	/// Starts enabling character2, lets one frame pass, then disables character1. The enable
	/// coroutine has only run its first frame at that point.
	/// </summary>
	public virtual IEnumerator Tutorial_Char2_Solo() {
		StartCoroutine_Auto( EnableCharacter2() );
		yield return null;
		DisableCharacter1();
	}

	public virtual IEnumerator Tutorial_Char1_Solo() {
		StartCoroutine_Auto( EnableCharacter1() );
		yield return null;
		DisableCharacter2();
	}
	
	/// <summary>
	/// Starts character1's intro setup without waiting for it, so it runs alongside character2's
	/// mine setup in slot 1. Both paths call InGameWeaponSlots_On. Character2's slot 0 is filled
	/// first, before anything else changes.
	/// </summary>
	public virtual IEnumerator Tutorial_Both_Enabled() {
		Tutorial_SetMaxAmmo(mainloopScript.character2Script, 0);
		StartCoroutine_Auto( EnableCharacter1IntroDefaults() );
		
		mainloopScript.character2Script.AddWeapon("utility_mine",1);
		yield return mainloopScript.character2Script.StartCoroutine_Auto( mainloopScript.character2Script.SetWeaponSlot(1) );
		Tutorial_SetMaxAmmo(mainloopScript.character2Script, 1);
		mainloopScript.character2Script.SetWeaponLevel(1, unlocklevel.OWNED_LEVEL_4);
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
	}

	public virtual void Tutorial_Both_EnabledArrow() {
		UIScriptManagerScript.HudArrow_On( arrowPointerEnum.HUDPLAYER2SLOT2, 2.0f );
	}
	
	/// <summary>
	/// The next four methods write tutorialOverride on the fc_pickupManager found on mainloop.
	/// Tutorial_Coins writes 1, Tutorial_BonusCoins 2, Tutorial_CoinBoost 3, and Tutorial_Cleanup
	/// writes 0.
	/// </summary>
	public virtual void Tutorial_Coins() {
		fc_pickupManager pickupManager = (fc_pickupManager) mainloop.GetComponent("fc_pickupManager");
		pickupManager.tutorialOverride = 1;
	}
	
	public virtual void Tutorial_BonusCoins() {
		fc_pickupManager pickupManager = (fc_pickupManager) mainloop.GetComponent("fc_pickupManager");
		pickupManager.tutorialOverride = 2;
	}	

	public virtual void Tutorial_CoinBoost() {
		fc_pickupManager pickupManager = (fc_pickupManager) mainloop.GetComponent("fc_pickupManager");
		pickupManager.tutorialOverride = 3;
	}	

	public virtual void Tutorial_Cleanup() {
		fc_pickupManager pickupManager = (fc_pickupManager) mainloop.GetComponent("fc_pickupManager");
		pickupManager.tutorialOverride = 0;
	}
	
	//ALL TEST LEVELS INIT
	
	public virtual void AddLobToCharacters() {
		// Gives both characters defaultLob in slot 1 and starts each switch without waiting for
		// it.
		fc_character script = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		script.AddWeapon("defaultLob",1);
		script.StartCoroutine_Auto( script.SetWeaponSlot(1) );	
		script = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		script.AddWeapon("defaultLob",1);
		script.StartCoroutine_Auto( script.SetWeaponSlot(1) );	
	}

	public virtual void AddSpreadToCharacter1() {
		fc_character script = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		script.AddWeapon("weapon_splashgun",1);
		script.StartCoroutine_Auto( script.SetWeaponSlot(1) );	
	}

	public virtual void AddShieldToCharacter2() {
		fc_character script = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		script.AddWeapon("utility_instashield",1);
		script.StartCoroutine_Auto( script.SetWeaponSlot(1) );	
	}

	

	//STAGE INITS
	
	public virtual void StageInitWeapons( uint nStage ) {
		// Enables character2 only when its GameObject is inactive, so EnableCharacter2 is not
		// started again on a character that is already running. Every Stage01Start to Stage10Start
		// hook calls this with its own stage number.
		if (!mainloopScript.character2.active) EnableCharacter2_NoReset();
	}

	public virtual void Stage01Start() {
		StageInitWeapons(1);
	}

	public virtual void Stage02Start() {
		StageInitWeapons(2);
	}

	public virtual void Stage03Start() {
		StageInitWeapons(3);
	}
	
	public virtual void Stage04Start() {
		StageInitWeapons(4);
	}
	
	public virtual void Stage05Start() {
		StageInitWeapons(5);
	}

	public virtual void Stage06Start() {
		StageInitWeapons(6);
	}

	public virtual void Stage07Start() {
		StageInitWeapons(7);
	}

	public virtual void Stage08Start() {
		StageInitWeapons(8);
	}

	public virtual void Stage09Start() {
		StageInitWeapons(9);
	}

	public virtual void Stage10Start() {
		StageInitWeapons(10);
	}

	
	//WEAPON TESTS
	public virtual IEnumerator AddLobToCharactersWeaponTest() {
		// The weapon-test hooks share one pattern. They enable character2 without waiting and give
		// character1 a weapon, switching to it without waiting. Character2 gets instashield in
		// slot 0 and a second utility in slot 1, and the hook waits for that slot-1 switch before
		// turning on the weapon-slot UI. All but the super-shot test then refresh both characters'
		// weapon status.
		EnableCharacter2_NoReset();
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );	
		char1.AddWeapon("defaultLob",0);
		char1.StartCoroutine_Auto( char1.SetWeaponSlot(0) );	
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_grenade",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
		char1.UpdateWeaponStatus();
		char2.UpdateWeaponStatus();
	}

	public virtual IEnumerator AddTossToCharactersWeaponTest() {
		EnableCharacter2_NoReset();
		// Character1 is given no weapon in this test; it only has its weapon status refreshed.
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );	
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_mine",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
		char1.UpdateWeaponStatus();
		char2.UpdateWeaponStatus();
	}

	public virtual IEnumerator AddCannonToCharactersWeaponTest() {
		EnableCharacter2_NoReset();
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		char1.AddWeapon("weapon_cannon",0);
		char1.StartCoroutine_Auto( char1.SetWeaponSlot(0) );	
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_grenade",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
		char1.UpdateWeaponStatus();
		char2.UpdateWeaponStatus();
	}

	public virtual IEnumerator AddLaserToCharactersWeaponTest() {
		EnableCharacter2_NoReset();
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		char1.AddWeapon("weapon_lasergun",0);
		char1.StartCoroutine_Auto( char1.SetWeaponSlot(0) );	
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_mine",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
		char1.UpdateWeaponStatus();
		char2.UpdateWeaponStatus();
	}

	public virtual IEnumerator AddSplashGunToCharactersWeaponTest() {
		EnableCharacter2_NoReset();
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		char1.AddWeapon("weapon_splashgun",0);
		char1.StartCoroutine_Auto( char1.SetWeaponSlot(0) );	
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_grenade",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
		char1.UpdateWeaponStatus();
		char2.UpdateWeaponStatus();
	}

	public virtual IEnumerator AddSuperShotToCharactersWeaponTest() {
		EnableCharacter2_NoReset();
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		char1.AddWeapon("weapon_supershot",0);
		char1.StartCoroutine_Auto( char1.SetWeaponSlot(0) );	
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_mine",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
	}

	public virtual IEnumerator AddGooGrenadeToCharactersWeaponTest() {
		EnableCharacter2_NoReset();
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );	
		// As in the toss test, character1 keeps its current loadout and only character2's slot 1
		// changes, here to the goo grenade.
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_googrenade",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
		char1.UpdateWeaponStatus();
		char2.UpdateWeaponStatus();
	}

	public virtual IEnumerator AddFreezeGunToCharactersWeaponTest() {
		EnableCharacter2_NoReset();
		fc_character char1 = (fc_character) mainloopScript.character1.GetComponent( "fc_character" );
		// This is the only weapon test that puts character1's weapon in slot 1 instead of slot 0.
		char1.AddWeapon("weapon_freeze",1);
		char1.StartCoroutine_Auto( char1.SetWeaponSlot(1) );	
		fc_character char2 = (fc_character) mainloopScript.character2.GetComponent( "fc_character" );
		char2.AddWeapon("utility_instashield",0);
		char2.AddWeapon("utility_grenade",1);
		yield return char2.StartCoroutine_Auto( char2.SetWeaponSlot(1) );
		mainloopScript.UIScriptManager.InGameWeaponSlots_On();
		char1.UpdateWeaponStatus();
		char2.UpdateWeaponStatus();
	}
}
