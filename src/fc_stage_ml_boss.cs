/*
 * Runs a boss stage: Awake finds the trapdoor and spawns the boss, and StageLogic opens the
 * trapdoor, waits for the boss to reach idle, then plays every wave in order. After that it keeps
 * replaying randomly chosen waves until the boss's health reaches zero or the stage is cancelled,
 * then closes the trapdoor. Before each wave after the first, the boss launches waves and there is
 * a launchTime pause. After that wave, it turns angry and there is an angryTime pause. Update
 * times these pauses by advancing currentWaitTime while it is above zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class fc_stage_ml_boss : fc_stage
{
	public GameObject boss;
	protected fc_trapdoor trapDoor;
	protected fc_enemy_boss_ml bossScript;
	
	public string stageCompleteMessage;
	
	public float launchTime;
	public float angryTime;
	
	/// <summary>
	/// Zero means no custom pause is running; any positive value is seconds elapsed in the current
	/// pause.
	/// </summary>
	internal float currentWaitTime = 0;

	[Serializable]
	public enum soundTrapdoor : int { OPEN = 0, CLOSE, }
	
	public fc_stage_ml_boss()
	{
	}
	
	public override void  Start()
	{
		base.Start();
	}
	
	public override void  Awake()
	{
		base.Awake();
		
		//Boss
		GameObject trapDoorGo = GameObject.Find("trapdoor");
		if(trapDoorGo)
			trapDoor = trapDoorGo.GetComponent(typeof(fc_trapdoor)) as fc_trapdoor;
		
		if(boss)
		{
			// boss is replaced by the spawned instance, so later code refers to the live boss.
			boss = (GameObject) Instantiate(boss,
							boss.transform.position,
							Quaternion.Euler(new Vector3(0,Vector3.Angle(spawnRotationTarget.transform.position - boss.transform.position,transform.forward),0)));
							
			bossScript = boss.GetComponent(typeof(fc_enemy_boss_ml)) as fc_enemy_boss_ml;
		}
	}
	
	public override void  Update()
	{
		if(currentWaitTime > 0)
			currentWaitTime += Time.deltaTime;
		
		base.Update();
	}
	
	public virtual IEnumerator  WaitForCustom( float tempTime  )
	{
		// Adding one frame's time lifts the value above zero so Update keeps accumulating it; the
		// pause ends once it reaches tempTime.
		currentWaitTime += Time.deltaTime;
		while(tempTime > currentWaitTime && !cancelStage)
		{
			yield return null;
		}
		// Resetting to zero stops Update from counting until the next pause starts.
		currentWaitTime = 0;
	}
	
	public override IEnumerator  StageLogic()
	{
		trapDoor.animation.Play("open");
		mainloopScript.audioManager.PlaySound( bossScript.trapdoorSound.GetSoundPlayerSlot( (Int32)soundTrapdoor.OPEN ));
		while(trapDoor.animation.isPlaying)
		{
			yield return null;
		}
		trapDoor.animation.Play("idle_open");
		
		
		bossScript.MoveToStart();
		
		//Hide the boss health bar
		bossScript.healthBarBGTransformPointer.gameObject.renderer.enabled = false;
		
		//Boss HealthBar
		bossScript.StartCoroutine_Auto(bossScript.UpdateHealthUIValue(0,damageKindEnum.NONE));
		
		// Waves only begin after the boss has finished moving to its start and reports idle.
		while(!bossScript.BossAtIdle())
		{
			yield return null;
		}
		
		Wave firstWave = Waves[0];
		
		if(!String.IsNullOrEmpty(firstWave.WaveMessage) && firstWave.MessageTime != 0)
			introMessage = true;

		if( !introMessage && ! customHUDIntro )
			UIScriptManagerScript.StageStartInGameHudOn();
		
		for (int i = 0; i < Waves.Length; i++)
		{
			if(cancelStage)
			{
				break;
			}
			
			// The first wave spawns without the launch or angry pauses.
			if(i > 0)
			{
				bossScript.LaunchWaves();
				
				yield return StartCoroutine_Auto(WaitForCustom(launchTime));
			}
			
			if(!cancelStage)
				bossScript.StartCoroutine_Auto(bossScript.DocGiggle());
			
			yield return StartCoroutine_Auto(SpawnWave(Waves[i]));
			
			if(i > 0 &&
			   !cancelStage)
			{
				bossScript.Angry();
				yield return StartCoroutine_Auto(WaitForCustom(angryTime));
				
			}
				
		}
			
		
		
		int randStage;
		while(bossScript.health > 0 && !cancelStage)
		{
			//pick the waves at random from 2 on
			randStage = UnityEngine.Random.Range(2,Waves.Length);
			
			if(!cancelStage)
				bossScript.LaunchWaves();
			
			yield return StartCoroutine_Auto(WaitForCustom(launchTime));
			
			yield return StartCoroutine_Auto(SpawnWave(Waves[randStage]));
			
			if(!cancelStage)
				bossScript.Angry();
			yield return StartCoroutine_Auto(WaitForCustom(angryTime));
			
		}
			
		// The trapdoor closes whether the loop ended through the boss's health or a cancel.
		StartCoroutine_Auto(CloseTrapDoor());
	}
	
	
	public virtual IEnumerator  CloseTrapDoor()
	{
		yield return new WaitForSeconds(bossScript.deathDoorDelay);
		
		trapDoor.animation.Play("close");
		mainloopScript.audioManager.PlaySound( bossScript.trapdoorSound.GetSoundPlayerSlot( (Int32)soundTrapdoor.CLOSE ));
		while(trapDoor.animation.isPlaying)
		{
			yield return null;
		}
		trapDoor.animation.Play("idle_closed");
	}
	
	public override IEnumerator  CustomPreSuccess()
	{
		//Do logic that must happen before the success happens
		GameObject[] enemiesToExplode = GameObject.FindGameObjectsWithTag("Enemy");
		
		fc_enemy tempEnemy = null;
		for (int i = 0; i < enemiesToExplode.Length; i++)
		{
			tempEnemy = (fc_enemy) (enemiesToExplode[i].GetComponent(typeof(fc_enemy)));
			// Only non-boss enemies that are not already dying are switched to capture.
			if(tempEnemy.GetState() != (int)enemyState.DYING && tempEnemy.enemySoundCatagory != enemyCatagory.BOSS)
			{
				tempEnemy.fearDelete = true;
				tempEnemy.SetState((int)enemyState.CAPTURE);	
			}
		}
		
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public override IEnumerator  CustomSuccess()
	{
		
		yield return new WaitForSeconds(.9f);
	}
	
	public override IEnumerator  CustomFailure()
	{
		// The laugh plays only if a boss was spawned in Awake.
		if(bossScript != null)
			mainloopScript.audioManager.PlaySound( bossScript.docSound.GetSoundPlayerSlot((int)fc_enemy_boss_ml.soundDoc.LAUGH));
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual void HUDOn( )
	{
		UIScriptManagerScript.StageStartInGameHudOn();
	}
}
