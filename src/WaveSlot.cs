/*
 * Serializable spawn slot: one enemy prefab or a formation pattern, spawn counts, delays and
 * repeats. Enemy totals and duration come from NumberAppearingMin and the formation pattern.
 */
using UnityEngine;

[System.Serializable]
public class WaveSlot {
	
	public fc_formation Formation;	
	public int[] FormationPosition;
	public float FormationTimeScale;

	public GameObject Enemy;
	public int NumberAppearingMin;
	public int NumberAppearingMax;
	public float SpawnDelay;
	public float PreWaveDelay;
	public float PostWaveDelay;
	public GameObject[] PositionOverride;
	public bool RandomPosition;
	
	public int RepeatWave;
	public float RepeatWaveDelay;
	
	//Additional (derived) variables

	private float duration;
	private int nTotalEnemies;

	public WaveSlot () {
		FormationPosition = new int[]{1};
		FormationTimeScale = 1;
		NumberAppearingMin=1;
		NumberAppearingMax=1;
		nTotalEnemies = -1;
	}

	public virtual float GetWaveSlotDuration(){
		// A duration of zero counts as not cached and is recomputed on each call.
		if(duration == 0){
			// Example: NumberAppearingMin 3 and SpawnDelay 0.5 give 1.0; a largest pattern
			// spawnDelay of 2 at FormationTimeScale 1.5 adds 3, so 4.0.
			duration = (NumberAppearingMin-1) * SpawnDelay;
			if(Formation){
				float maxFormationDuration = 0f;
				for(int i=0; i<Formation.SpawnPattern.Length; i++){
					if (Formation.SpawnPattern[i].spawnDelay > maxFormationDuration){
						maxFormationDuration = Formation.SpawnPattern[i].spawnDelay;
					}
				}
				duration += maxFormationDuration * FormationTimeScale;
			}
		}
		return duration;
	}
	
	public virtual int GetTotalEnemies(){
		if (nTotalEnemies<0) nTotalEnemies = GetNumberAppearingByType(-1);
		return nTotalEnemies;
	}
	
	/// <summary>
	/// An enemyType of -1 counts every enemy; otherwise only enemies whose enemyPickupClass equals
	/// it.
	/// </summary>
	public virtual int GetNumberAppearingByType(int enemyType){
		int total = 0;
		fc_enemy ecScript = null;
		if(Enemy != null) ecScript = Enemy.GetComponent(typeof(fc_enemy)) as fc_enemy;
		if(!Formation){
			// The -1 check comes first, so ecScript is read only when filtering by type.
			if(enemyType == -1 || enemyType == (int)ecScript.enemyPickupClass) total = NumberAppearingMin;
		}else{
			if(Enemy == null && Formation.defaultEnemy != null) ecScript = Formation.defaultEnemy.GetComponent(typeof(fc_enemy)) as fc_enemy;
			FormationPosition line;
			for(int i=0; i<Formation.SpawnPattern.Length; i++){
				line = Formation.SpawnPattern[i];
				// Each pattern line uses its own enemy, else the slot's Enemy, else the
				// formation's default, and is skipped when none is set.
				if(line.enemy != null) ecScript = line.enemy.GetComponent(typeof(fc_enemy)) as fc_enemy;
				else if(Enemy == null){
					if(Formation.defaultEnemy == null){
						continue;
					}else{
						ecScript = Formation.defaultEnemy.GetComponent(typeof(fc_enemy)) as fc_enemy;
					}
				}else ecScript = Enemy.GetComponent(typeof(fc_enemy)) as fc_enemy;
				if(enemyType == -1 || enemyType == (int)ecScript.enemyPickupClass) total += 1;
			}
			// Each counted line spawns NumberAppearingMin times: 3 matching lines with a minimum
			// of 2 give 6.
			total = total * NumberAppearingMin;
		}
		return total;
	}
}
