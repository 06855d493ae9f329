/*
 * Plays and stops game sound effects by enum name. There is one serializable table class for each
 * sound family (pickups, enemies, kid, UI, misc game), and fc_audiomanager holds one table of each
 * kind plus an array of enemy tables. Each table maps an enum value to an inspector-assigned
 * fc_audioclip through a switch and returns that clip's AudioSource from GetSoundPlayer, or null
 * when no case applies. The manager's Play and Stop wrappers pass that source to PlaySound or
 * StopSound, and both do nothing on null. Start loads the stored effects volume into a shared
 * global, and PlaySound scales every source by that value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Inspector-filled table of pickup sounds; an enum value with no case here resolves to null.
/// </summary>
[System.Serializable]
public class SfxPickup{
	public fc_audioclip goldSmall;
	public fc_audioclip goldMedium;
	public fc_audioclip goldLarge;
	public fc_audioclip goldMissed;
	public fc_audioclip coinDropped;

	public fc_audioclip powerupStart;
	public fc_audioclip powerupEnd;
	public fc_audioclip powerupBonusCoins;
	public fc_audioclip powerupAttackStart;
	public fc_audioclip powerupAttackEnd;
	public fc_audioclip powerupCooldownStart;
	public fc_audioclip powerupCooldownEnd;
	public fc_audioclip powerupDropped;
	public fc_audioclip powerupMissed;

	/// <summary>
	/// These cases call GetSoundPlayer without first testing the field, unlike the enemy, UI and
	/// misc tables, so every clip reachable here needs to be assigned.
	/// </summary>
	public AudioSource GetClipSource(pickupSound soundToPlay){
		AudioSource	soundSrc	= null;
		switch(soundToPlay){
			case pickupSound.GOLD_SMALL: 		soundSrc	= goldSmall.GetSoundPlayer();		break;
			case pickupSound.GOLD_MEDIUM: 	soundSrc	= goldMedium.GetSoundPlayer(); 		break;
			case pickupSound.GOLD_LARGE: 		soundSrc	= goldLarge.GetSoundPlayer(); 	break;
			case pickupSound.GOLD_MISSED: 	soundSrc	= goldMissed.GetSoundPlayer(); 		break;
			
			case pickupSound.POWERUP_START:         soundSrc    = powerupStart.GetSoundPlayer(); 	 	break;
			case pickupSound.POWERUP_END:           soundSrc    = powerupEnd.GetSoundPlayer(); 			break;
			case pickupSound.POWERUP_BONUSCOIN:     soundSrc    = powerupBonusCoins.GetSoundPlayer(); 	break;
			case pickupSound.ATTACK_START:          soundSrc    = powerupAttackStart.GetSoundPlayer(); break;
			case pickupSound.ATTACK_END:            soundSrc    = powerupAttackEnd.GetSoundPlayer(); 	break;
			case pickupSound.COOLDOWN_START:        soundSrc    = powerupCooldownStart.GetSoundPlayer();break;
			case pickupSound.COOLDOWN_END:          soundSrc    = powerupCooldownEnd.GetSoundPlayer(); 	break;
			case pickupSound.POWERUP_DROPPED:       soundSrc    = powerupDropped.GetSoundPlayer(); break;
			case pickupSound.COIN_DROPPED:       soundSrc       = coinDropped.GetSoundPlayer(); break;
			case pickupSound.POWERUP_MISSED:       soundSrc     = powerupMissed.GetSoundPlayer(); break;
			
			// Any enum value without a case lands here and null is returned, which PlaySound then
			// skips without playing anything.
			default:
				break;
		}
		return soundSrc;
	}
}
/// <summary>
/// Sounds for one enemy type; fc_audiomanager keeps an array of these and picks one by slot index.
/// </summary>
[System.Serializable]
public class SfxEnemy{
	public string enemyName;
	public fc_audioclip attack;
	public fc_audioclip attack_voice;
	public fc_audioclip attack_alt;
	public fc_audioclip attack_voice_alt;
	public fc_audioclip pain;
	public fc_audioclip intro;
	public fc_audioclip intro_alt;
	public fc_audioclip intro_alt2;
	public fc_audioclip death;
	public fc_audioclip death_alt;
	public fc_audioclip transition;
	
	/// <summary>
	/// Each case tests its field before use, so an unassigned clip yields null and nothing plays,
	/// and some alternate sounds fall back to a plainer clip.
	/// </summary>
	public AudioSource GetClipSource(enemySound soundToPlay){
		AudioSource	soundSrc 	= null;
		switch(soundToPlay){
			case enemySound.ATTACK:						if(attack) 				soundSrc = attack.GetSoundPlayer();			 												break;
			case enemySound.ATTACK_VOICE:				if(attack_voice)		soundSrc = attack_voice.GetSoundPlayer();			 										break;
			// The alternate voice falls back to attack_voice when attack_voice_alt is unset.
			case enemySound.ATTACK_VOICE_ALT:	if(attack_voice_alt)soundSrc = attack_voice_alt.GetSoundPlayer(); else if(attack_voice)	soundSrc = attack_voice.GetSoundPlayer();	break;
			case enemySound.PAIN:							if(pain)				soundSrc = pain.GetSoundPlayer(); 																			break;
			case enemySound.INTRO:						if(intro)				soundSrc = intro.GetSoundPlayer(); 																			break;
			case enemySound.INTRO_ALT:				if(intro_alt)		soundSrc = intro_alt.GetSoundPlayer(); 	else if(intro)			soundSrc = intro.GetSoundPlayer(); 	break;
			// Tries intro_alt2, then intro_alt, then intro, and takes the first that is set; with
			// only intro assigned, INTRO_ALT2 plays intro.
			case enemySound.INTRO_ALT2:				if(intro_alt2)	soundSrc = intro_alt2.GetSoundPlayer();else if(intro_alt)		soundSrc = intro_alt.GetSoundPlayer(); else if (intro) soundSrc=intro.GetSoundPlayer(); break;
			case enemySound.DEATH:						if(death)				soundSrc = death.GetSoundPlayer(); 																			break;
			// Unlike the intro and voice alternates, DEATH_ALT and ATTACK_ALT have no fallback, so
			// an unset alternate plays nothing.
			case enemySound.DEATH_ALT:				if(death_alt)		soundSrc = death_alt.GetSoundPlayer(); 																					break;
			case enemySound.ATTACK_ALT:				if(attack_alt)	soundSrc = attack_alt.GetSoundPlayer(); 																				break;
			case enemySound.TRANSITION:				if(transition)	soundSrc = transition.GetSoundPlayer(); 																				break;
			default: 																																																								break;
		}
		return soundSrc;
	}
}
/// <summary>
/// Sounds for the kid character, looked up by kidSound.
/// </summary>
[System.Serializable]
public class SfxKid{
	public fc_audioclip intro_steps;
	public fc_audioclip intro_slide;
	public fc_audioclip super_charge;
	public fc_audioclip super_cancel;
	public fc_audioclip stage_success;
	public fc_audioclip stage_fail;
	public fc_audioclip super_yay;
	public fc_audioclip stage_perfect;	
	
	/// <summary>
	/// As with pickups, fields are dereferenced without a prior check, so each clip named here
	/// needs to be assigned.
	/// </summary>
	public AudioSource GetClipSource(kidSound soundToPlay){
		AudioSource	soundSrc 	= null;
		switch(soundToPlay){
			case kidSound.INTRO_STEPS: 			soundSrc	= intro_steps.GetSoundPlayer();		break;
			case kidSound.INTRO_SLIDE: 			soundSrc	= intro_slide.GetSoundPlayer(); 	break;
			case kidSound.SUPER_CHARGE: 		soundSrc	= super_charge.GetSoundPlayer(); 	break;
			case kidSound.SUPER_CANCEL: 		soundSrc	= super_cancel.GetSoundPlayer(); 	break;
			case kidSound.SUPER_YAY: 			soundSrc	= super_yay.GetSoundPlayer(); 		break;
			case kidSound.STAGE_SUCCESS: 		soundSrc	= stage_success.GetSoundPlayer(); 	break;
			case kidSound.STAGE_FAIL: 			soundSrc	= stage_fail.GetSoundPlayer(); 		break;
			case kidSound.STAGE_PERFECT: 	soundSrc	= stage_perfect.GetSoundPlayer(); break;

			default: 																						break;
		}
		return soundSrc;
	}
}

[System.Serializable]
public class SfxUI{
	public fc_audioclip change_tab;
	public fc_audioclip purchase;
	public fc_audioclip menu_popup;
	public fc_audioclip select;
	public fc_audioclip cooldown_over;
	public fc_audioclip equip;
	public fc_audioclip stage_win;
	public fc_audioclip stage_lose;
	public fc_audioclip stage_perfect;
	public fc_audioclip stage_tally;
	public fc_audioclip stage_kching;
	public fc_audioclip stage_start;
	public fc_audioclip stage_flyingstar;
	public fc_audioclip stage_starimpact;
	public fc_audioclip preview_start;
	public fc_audioclip preview_end;
	public fc_audioclip stage_defend;

	/// <summary>
	/// Every case guards on its field, so a missing UI clip resolves to null and the call is
	/// silently skipped.
	/// </summary>
	public AudioSource GetClipSource(uiSound soundToPlay){
		AudioSource	soundSrc 	= null;
		switch(soundToPlay){
			case uiSound.CHANGE_TAB:		if(change_tab)	soundSrc = change_tab.GetSoundPlayer();	break;
			case uiSound.PURCHASE:		if(purchase)	soundSrc = purchase.GetSoundPlayer();	break;
			case uiSound.MENU_POPUP:		if(menu_popup)	soundSrc = menu_popup.GetSoundPlayer();	break;
			case uiSound.SELECT:		if(select)	soundSrc = select.GetSoundPlayer();	break;
			case uiSound.COOLDOWN_OVER:		if(cooldown_over)	soundSrc = cooldown_over.GetSoundPlayer();	break;
			case uiSound.EQUIP:		if(equip)	soundSrc = equip.GetSoundPlayer();	break;
			case uiSound.STAGE_WIN:		if(stage_win)	soundSrc = stage_win.GetSoundPlayer();	break;
			case uiSound.STAGE_LOSE:		if(stage_lose)	soundSrc = stage_lose.GetSoundPlayer();	break;
			case uiSound.STAGE_PERFECT:		if(stage_perfect)	soundSrc = stage_perfect.GetSoundPlayer();	break;
			case uiSound.STAGE_TALLY:		if(stage_tally)	soundSrc = stage_tally.GetSoundPlayer();	break;
			case uiSound.STAGE_KCHING:		if(stage_kching)	soundSrc = stage_kching.GetSoundPlayer();	break;
			case uiSound.STAGE_START:		if(stage_start)	soundSrc = stage_start.GetSoundPlayer();	break;
			case uiSound.STAGE_FLYINGSTAR:		if(stage_flyingstar)	soundSrc = stage_flyingstar.GetSoundPlayer();	break;
			case uiSound.STAGE_STARIMPACT:		if(stage_starimpact)	soundSrc = stage_starimpact.GetSoundPlayer();	break;
			case uiSound.PREVIEW_START:		if(preview_start)	soundSrc = preview_start.GetSoundPlayer();	break;
			case uiSound.PREVIEW_END:		if(preview_end)	soundSrc = preview_end.GetSoundPlayer();	break;
			case uiSound.STAGE_DEFEND:		if(stage_defend)	soundSrc = stage_defend.GetSoundPlayer();	break;
			default:		break;
		}
		return soundSrc;
	}
}
[System.Serializable]
public class SfxMiscGame{
	public fc_audioclip mine;
	public fc_audioclip mine_tripped;
	public fc_audioclip blocker_created;
	public fc_audioclip blocker_hit;
	public fc_audioclip blocker_destroyed;
	public fc_audioclip goo_triggered;
	public fc_audioclip goo_destroyed;
	public fc_audioclip fort_hit;
	public fc_audioclip fort_destroy;
	public fc_audioclip fort_trap;
	public fc_audioclip fort_hit_ga;
	public fc_audioclip fort_destroy_ga;
	public fc_audioclip oneshot_guardian_on;
	public fc_audioclip oneshot_guardian_triggered;
	public fc_audioclip oneshot_defense_on;
	public fc_audioclip turret_death;
	public fc_audioclip turret_fire;
	public fc_audioclip turret_impact;
	public fc_audioclip turret_spawn;
	public fc_audioclip freeze_finish;

	/// <summary>
	/// Same guarded one-to-one mapping as the UI table; no misc sound falls back to another clip.
	/// </summary>
	public AudioSource GetClipSource(miscGameSound soundToPlay){
		AudioSource	soundSrc 	= null;
		switch(soundToPlay){
			case miscGameSound.MINE:		if(mine)	soundSrc = mine.GetSoundPlayer();	break;
			case miscGameSound.MINE_TRIPPED:		if(mine_tripped)	soundSrc = mine_tripped.GetSoundPlayer();	break;
			case miscGameSound.BLOCKER_CREATED:		if(blocker_created)	soundSrc = blocker_created.GetSoundPlayer();	break;
			case miscGameSound.BLOCKER_HIT:		if(blocker_hit)	soundSrc = blocker_hit.GetSoundPlayer();	break;
			case miscGameSound.BLOCKER_DESTROYED:		if(blocker_destroyed)	soundSrc = blocker_destroyed.GetSoundPlayer();	break;
			case miscGameSound.GOO_TRIGGERED:		if(goo_triggered)	soundSrc = goo_triggered.GetSoundPlayer();	break;
			case miscGameSound.GOO_DESTROYED:		if(goo_destroyed)	soundSrc = goo_destroyed.GetSoundPlayer();	break;
			case miscGameSound.FORT_HIT:		if(fort_hit)	soundSrc = fort_hit.GetSoundPlayer();	break;
			case miscGameSound.FORT_DESTROY:		if(fort_destroy)	soundSrc = fort_destroy.GetSoundPlayer();	break;
			case miscGameSound.FORT_TRAP:		if(fort_trap)	soundSrc = fort_trap.GetSoundPlayer();	break;
			case miscGameSound.FORT_HIT_GA:		if(fort_hit_ga)	soundSrc = fort_hit_ga.GetSoundPlayer();	break;
			case miscGameSound.FORT_DESTROY_GA:		if(fort_destroy_ga)	soundSrc = fort_destroy_ga.GetSoundPlayer();	break;
			case miscGameSound.ONESHOT_GUARDIAN_ON:		if(oneshot_guardian_on)	soundSrc = oneshot_guardian_on.GetSoundPlayer();	break;
			case miscGameSound.ONESHOT_GUARDIAN_TRIGGERED:		if(oneshot_guardian_triggered)	soundSrc = oneshot_guardian_triggered.GetSoundPlayer();	break;
			case miscGameSound.ONESHOT_DEFENSE_ON:		if(oneshot_defense_on)	soundSrc = oneshot_defense_on.GetSoundPlayer();	break;
			case miscGameSound.TURRET_DEATH:		if(turret_death)	soundSrc = turret_death.GetSoundPlayer();	break;
			case miscGameSound.TURRET_FIRE:		if(turret_fire)	soundSrc = turret_fire.GetSoundPlayer();	break;
			case miscGameSound.TURRET_IMPACT:		if(turret_impact)	soundSrc = turret_impact.GetSoundPlayer();	break;
			case miscGameSound.TURRET_SPAWN:		if(turret_spawn)	soundSrc = turret_spawn.GetSoundPlayer();	break;
			case miscGameSound.FREEZE_FINISH:		if(freeze_finish)	soundSrc = freeze_finish.GetSoundPlayer();	break;
			default:		break;
		}
		return soundSrc;
	}
}

/// <summary>
/// Scene-level entry point that the rest of the game calls to play or stop sound effects by enum.
/// </summary>
public class fc_audiomanager : MonoBehaviour {
	
	public AudioSource		musicPlayer;
	/// <summary>
	/// Found on musicPlayer's GameObject in Start, or replaced by GetNewMusicScript.
	/// </summary>
	internal fc_audioMusic 	musicScript;
	/// <summary>
	/// Indexed by the slot passed to PlayEnemySound; TestSound uses slot 0.
	/// </summary>
	public SfxEnemy[]	enemies;
	public SfxUI 			ui;
	public SfxPickup		pickups;
	public SfxMiscGame		miscGame;
	public SfxKid			kid;
	
	
	/// <summary>
	/// Hooks up the music script, then reads the effects volume from PlayerPrefs key Audio_SFX; a
	/// missing key reads as 0, which scales every effect played through PlaySound to silence.
	/// </summary>
	public void Start () {
		// musicPlayer must be assigned before Start runs, since its GameObject is read here.
		musicScript = musicPlayer.gameObject.GetComponent(typeof(fc_audioMusic)) as fc_audioMusic; 
		if(musicScript!=null){
			// Music that is not set to play automatically is started by hand here.
			if(!musicScript.autoPlay)musicScript.ManualStart();		}
		
		// get default volume
		global.AUDIO_SFX_DEFAULT=PlayerPrefs.GetFloat("Audio_SFX");	
		
	}

	public void Update () {
	}
	
	/// <summary>
	/// Rebinds to whichever fc_audioMusic is currently active and takes its GameObject's
	/// AudioSource through the legacy audio shortcut; with no active instance both fields keep
	/// their old values.
	/// </summary>
	public void GetNewMusicScript(){
		if(fc_audioMusic.ActiveInstance != null){
			musicScript = fc_audioMusic.ActiveInstance;
			musicPlayer = fc_audioMusic.ActiveInstance.gameObject.audio;
		}
	}
	
	/* AUDIO PLAY & STOP METHODS */
	public void PlaySound	(AudioSource audioSource){
		if(audioSource!=null){
			// The scaled volume is written back into the source, so a source that is played again
			// is scaled again: at factor 0.5, a source at 0.8 plays at 0.4, then at 0.2 the next
			// time.
			audioSource.volume	= audioSource.volume * global.AUDIO_SFX_DEFAULT ;
			// Caps only the top of the range, because a factor above 1 can push the product past
			// 1.
			if (audioSource.volume > 1){ audioSource.volume = 1;} // Clamping the Volume to 1
			
			audioSource.Play();
		}
	}
	public void StopSound (AudioSource audioSource){
		if(audioSource!=null){	audioSource.Stop();	}
	}
	
	/// <summary>
	/// soundslot must be a valid index into enemies; an out-of-range slot throws
	/// IndexOutOfRangeException before any sound is looked up.
	/// </summary>
	public void PlayEnemySound	(int soundslot, enemySound soundToPlay){PlaySound	(enemies[soundslot].GetClipSource(soundToPlay));}
	public void PlayUISound 	(uiSound 		soundToPlay){		PlaySound	(ui.GetClipSource(soundToPlay));}
	/// <summary>
	/// Stopping resolves the source the same way playing does, so it stops whatever GetSoundPlayer
	/// returns for that clip.
	/// </summary>
	public void StopUISound 	(uiSound 		soundToStop){		StopSound	(ui.GetClipSource(soundToStop));}
	public void PlayPickupSound (pickupSound 	soundToPlay){		PlaySound	(pickups.GetClipSource(soundToPlay));}
	public void PlayMiscGameSound (miscGameSound 	soundToPlay){		PlaySound	(miscGame.GetClipSource(soundToPlay));}
	public void PlayKidSound	(kidSound 		soundToPlay){		PlaySound	(kid.GetClipSource(soundToPlay));}
	public void StopKidSound	(kidSound 		soundToStop){		StopSound	(kid.GetClipSource(soundToStop));}
	/// <summary>
	/// Coroutine that plays the slot-0 enemy intro every two seconds with no exit condition; it
	/// runs until it is stopped or its GameObject is deactivated or destroyed.
	/// </summary>
	public IEnumerator TestSound(){
		while(true){
			PlayEnemySound(0,enemySound.INTRO);	yield return new WaitForSeconds(2);
		}
	}
	

}
