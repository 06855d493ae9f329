/*
 * When SpawnEffects is called, spawns one fxSpawnSmokeEffect at each smoke point, using that
 * point's position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class fc_spawn_transition_effects : MonoBehaviour {
	public GameObject[] fxSpawnSmokePoints;

	public GameObject fxSpawnSmokeEffect;

	public virtual void SpawnEffects () {
		for(int i=0; i<fxSpawnSmokePoints.Length; i++) Instantiate(fxSpawnSmokeEffect, fxSpawnSmokePoints[i].transform.position, fxSpawnSmokePoints[i].transform.rotation);
	}

}
