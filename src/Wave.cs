/*
 * Serializable wave definition holding its message, end conditions, script hook names, repeat
 * settings and slots. Enemy count and minimum duration are derived from the slots on first request
 * and cached in fields.
 */
using UnityEngine;

[System.Serializable]
public class Wave {

	public string WaveMessage;
	public float MessageTime;
	public string MessageAlertColor;

	public bool DefendYourFort;
	public bool AnEnemyApproaches;
	public float TimeToDefeat;
	public bool WaitForEnemyDeath;
	public int EnemiesAllowedToLive;
	
	public bool WaitForPickups;
	public bool ClearPlayerTargets;
	
	public string functionInit;
	public string functionStartWave;
	public string functionEndWave;
	
	public int Repeat;
	public float RepeatDelay;
	

	public WaveSlot[] WaveSlots;

	//Additional (derived) variables
	private int nTotalEnemies;
	public float minimumWaveTime;
	
	public Wave () {
		// A value of -1 marks the enemy total as not yet computed, because zero is a valid total.
		nTotalEnemies = -1;
	}

	
	public virtual int GetTotalEnemies() {
		if ( nTotalEnemies<0 )
		{
			nTotalEnemies = 0;
			// The sum is computed once, so later changes to WaveSlots are not reflected.
			foreach( WaveSlot slot in WaveSlots) nTotalEnemies += slot.GetTotalEnemies();
		}
		return nTotalEnemies;
	
	}
	
	public virtual int testGet
	{
		get { return 1; }
	}
	
	public virtual float GetMinimumWaveTime() {
		// Zero means not computed; any non-zero value, including one set from outside, is returned
		// as is.
		if ( minimumWaveTime==0 )
		{
			float accTime = 0.0f;
			float waveTime = 0.0f;
			float slotTime;
			int i;
			foreach( WaveSlot slot in WaveSlots )
			{
				if ( slot.RepeatWave<=0 )
				{
					accTime += slot.PreWaveDelay;
					slotTime = slot.GetWaveSlotDuration()+accTime;
					if ( waveTime<slotTime ) waveTime = slotTime;
					accTime += slot.PostWaveDelay;
				}
				else
				{
					// Runs RepeatWave+1 times. With PreWaveDelay 1, duration 2, RepeatWaveDelay 3
					// and RepeatWave 1, the slot ends at 3, then at 9.
					for( i=0; i<=slot.RepeatWave; ++i )
					{
						accTime += slot.PreWaveDelay;
						slotTime = slot.GetWaveSlotDuration()+accTime;
						if ( waveTime<slotTime ) waveTime = slotTime;
						// Only the last repeat adds PostWaveDelay; the others add RepeatWaveDelay.
						if ( i==slot.RepeatWave ) accTime += slot.PostWaveDelay;
						else accTime += slot.RepeatWaveDelay;
					}
				}
			}
			if(waveTime < 0) minimumWaveTime = 0;
			else minimumWaveTime = waveTime+0.5f;  // El 0.5 segundos es para tener tiempo de reaccion de los Pickup,...
		}
		return minimumWaveTime;
	}
}
