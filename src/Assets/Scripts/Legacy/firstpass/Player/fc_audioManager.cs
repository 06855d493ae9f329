using UnityEngine;
using System.Collections;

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
			
			default:
				break;
		}
		return soundSrc;
	}
}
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
	
	public AudioSource GetClipSource(enemySound soundToPlay){
		AudioSource	soundSrc 	= null;
		switch(soundToPlay){
			case enemySound.ATTACK:						if(attack) 				soundSrc = attack.GetSoundPlayer();			 												break;
			case enemySound.ATTACK_VOICE:				if(attack_voice)		soundSrc = attack_voice.GetSoundPlayer();			 										break;
			case enemySound.ATTACK_VOICE_ALT:	if(attack_voice_alt)soundSrc = attack_voice_alt.GetSoundPlayer(); else if(attack_voice)	soundSrc = attack_voice.GetSoundPlayer();	break;
			case enemySound.PAIN:							if(pain)				soundSrc = pain.GetSoundPlayer(); 																			break;
			case enemySound.INTRO:						if(intro)				soundSrc = intro.GetSoundPlayer(); 																			break;
			case enemySound.INTRO_ALT:				if(intro_alt)		soundSrc = intro_alt.GetSoundPlayer(); 	else if(intro)			soundSrc = intro.GetSoundPlayer(); 	break;
			case enemySound.INTRO_ALT2:				if(intro_alt2)	soundSrc = intro_alt2.GetSoundPlayer();else if(intro_alt)		soundSrc = intro_alt.GetSoundPlayer(); else if (intro) soundSrc=intro.GetSoundPlayer(); break;
			case enemySound.DEATH:						if(death)				soundSrc = death.GetSoundPlayer(); 																			break;
			case enemySound.DEATH_ALT:				if(death_alt)		soundSrc = death_alt.GetSoundPlayer(); 																					break;
			case enemySound.ATTACK_ALT:				if(attack_alt)	soundSrc = attack_alt.GetSoundPlayer(); 																				break;
			case enemySound.TRANSITION:				if(transition)	soundSrc = transition.GetSoundPlayer(); 																				break;
			default: 																																																								break;
		}
		return soundSrc;
	}
}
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

public class fc_audiomanager : MonoBehaviour {
	
	public AudioSource		musicPlayer;
	internal fc_audioMusic 	musicScript;
	public SfxEnemy[]	enemies;
	public SfxUI 			ui;
	public SfxPickup		pickups;
	public SfxMiscGame		miscGame;
	public SfxKid			kid;
	
	
	public void Start () {
		musicScript = musicPlayer.gameObject.GetComponent(typeof(fc_audioMusic)) as fc_audioMusic; 
		if(musicScript!=null){
			if(!musicScript.autoPlay)musicScript.ManualStart();		}
		
		// get default volume
		global.AUDIO_SFX_DEFAULT=PlayerPrefs.GetFloat("Audio_SFX");	
		
	}

	public void Update () {
	}
	
	public void GetNewMusicScript(){
		if(fc_audioMusic.ActiveInstance != null){
			musicScript = fc_audioMusic.ActiveInstance;
			musicPlayer = fc_audioMusic.ActiveInstance.gameObject.audio;
		}
	}
	
	/* AUDIO PLAY & STOP METHODS */
	public void PlaySound	(AudioSource audioSource){
		if(audioSource!=null){
			audioSource.volume	= audioSource.volume * global.AUDIO_SFX_DEFAULT ;
			if (audioSource.volume > 1){ audioSource.volume = 1;} // Clamping the Volume to 1
			
			audioSource.Play();
		}
	}
	public void StopSound (AudioSource audioSource){
		if(audioSource!=null){	audioSource.Stop();	}
	}
	
	public void PlayEnemySound	(int soundslot, enemySound soundToPlay){PlaySound	(enemies[soundslot].GetClipSource(soundToPlay));}
	public void PlayUISound 	(uiSound 		soundToPlay){		PlaySound	(ui.GetClipSource(soundToPlay));}
	public void StopUISound 	(uiSound 		soundToStop){		StopSound	(ui.GetClipSource(soundToStop));}
	public void PlayPickupSound (pickupSound 	soundToPlay){		PlaySound	(pickups.GetClipSource(soundToPlay));}
	public void PlayMiscGameSound (miscGameSound 	soundToPlay){		PlaySound	(miscGame.GetClipSource(soundToPlay));}
	public void PlayKidSound	(kidSound 		soundToPlay){		PlaySound	(kid.GetClipSource(soundToPlay));}
	public void StopKidSound	(kidSound 		soundToStop){		StopSound	(kid.GetClipSource(soundToStop));}
	public IEnumerator TestSound(){
		while(true){
			PlayEnemySound(0,enemySound.INTRO);	yield return new WaitForSeconds(2);
		}
	}
	

}
