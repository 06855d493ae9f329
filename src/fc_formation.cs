using UnityEngine;

// One place of a formation: when (after the wave slot starts, scaled by its FormationTimeScale) and where an enemy
// comes in; spawnPosition counts from the wave slot's start position, lockedPosition is used as it is.
[System.Serializable]
public class FormationPosition {
	public float spawnDelay;
	public int spawnPosition;
	public GameObject lockedPosition;
	public bool lockEnemy;			// this place's enemy comes before the wave slot's
	public GameObject enemy;
}

// A group of enemies that a wave slot spawns together (WaveSlot.Formation).
[System.Serializable]
public class fc_formation : MonoBehaviour {
	public FormationPosition[] SpawnPattern;
	public GameObject defaultEnemy;
	public bool useLockedPositions;

	/// <summary>
	/// A new component starts with an empty pattern instead of null.
	/// </summary>
	public fc_formation(){
		SpawnPattern = new FormationPosition[0];
	}
}
