/*
 * Base for a boss stage in which the boss is spawned from a wave slot and walks towards a
 * destination. InitBoss spawns it and sets its step length, and BossWalk puts it into the walk
 * state. CustomPreSuccess clears the remaining enemies before success.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_stage_lr_boss : fc_stage
{
	protected GameObject boss;
	protected fc_enemy_boss bossScript;
	
	public WaveSlot BossWaveSlot;
	public Vector3 bossDestination;
	
	public virtual void InitBossStage()
	{
	}
	
	public virtual void InitBoss()
	{
		boss = SpawnBossSlot(BossWaveSlot);

		bossScript = boss.GetComponent(typeof(fc_enemy_boss)) as fc_enemy_boss;
		// The total distance is split into one step per wave after the first. For example, 100
		// units with 5 waves gives 25 units a step.
		bossScript.stepDistance = Vector3.Distance(boss.transform.position, bossDestination) / (Waves.Length - 1);
	}

	public virtual void BossWalk()
	{
		// set boss walking
		bossScript.SetState((int)enemyState.WALK);
	}
	
	/// <summary>
	/// Spawns NumberAppearingMin copies, cycling through PositionOverride and using
	/// GetFreeSpawnLocation when there are no overrides. It returns only the last copy spawned, or
	/// null when the minimum is zero.
	/// </summary>
	public virtual GameObject SpawnBossSlot(WaveSlot currentWaveSlot)
	{	
		// instantiate enemies
		int i = 0;

		int j;
		GameObject e = null;
		GameObject spawnLocationOverride;
		
		j = 0;
		for (i = 0; i < currentWaveSlot.NumberAppearingMin; i++)
		{
			if (j < currentWaveSlot.PositionOverride.Length) {
				spawnLocationOverride = currentWaveSlot.PositionOverride[j];
				j++;
			}
			else {
				j = 0;
				if (j < currentWaveSlot.PositionOverride.Length) {
					spawnLocationOverride = currentWaveSlot.PositionOverride[j];
					j++;
				}
				else
					spawnLocationOverride = GetFreeSpawnLocation();
			}
			
			// spawn boss
			e = (GameObject)Object.Instantiate(currentWaveSlot.Enemy, 
								   spawnLocationOverride.transform.position + new Vector3(0, 0, 0), // y variance
								   Quaternion.Euler(0, Vector3.Angle(spawnRotationTarget.transform.position - spawnLocationOverride.transform.position, transform.forward), 0));
		}
		
		return e;
	}
	
	/// <summary>
	/// Enemies in the NONE state are deleted. All others, except those already dying, are flagged
	/// fearDelete and switched to CAPTURE.
	/// </summary>
	public override IEnumerator CustomPreSuccess()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		fc_enemy s;
	
		foreach (GameObject thing in enemies)
		{
			s = thing.GetComponent(typeof(fc_enemy)) as fc_enemy;
			
			// don't count enemies in delete state
			if (s.GetState() == (int)enemyState.NONE)
			{
				s.DeleteMe();
				continue;
			}
			
			// don't count enemies in step state
			if (s.GetState() != (int)enemyState.DYING)
			{
				s.fearDelete = true;
				s.SetState((int)enemyState.CAPTURE);
			}
		}

		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public override IEnumerator CustomSuccess()
	{
		// Success takes a fixed 2.1-second pause.
		yield return new WaitForSeconds(2.1f);
	}
	
	public override IEnumerator CustomFailure()
	{
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual void HUDOn()
	{
		UIScriptManagerScript.StageStartInGameHudOn();
	}

}
