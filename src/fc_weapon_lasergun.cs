/*
 * Spawns a beam projectile at a random spawn point, turns it to face the target and hands the
 * target to its fc_projectile_beam to fire.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_weapon_lasergun : fc_weapon
{
	//launch projectile code
	public override System.Collections.IEnumerator LaunchProjectile(Vector3 targetPos){
		StartCoroutine(base.LaunchProjectile(targetPos));
		int projectileIndex = Random.Range(0, projectileSpawnPositions.Length);
		GameObject newProjectile = (GameObject) Instantiate(projectile, projectileSpawnPositions[projectileIndex].transform.position, projectileSpawnPositions[projectileIndex].transform.rotation);

		newProjectile.transform.LookAt(targetPos);
		// The prefab must carry an fc_projectile_beam component, or beam is null here.
		fc_projectile_beam beam = newProjectile.GetComponent("fc_projectile_beam") as fc_projectile_beam;
		beam.FireBeam(targetPos);
		return new object[0].GetEnumerator();
	}
}
