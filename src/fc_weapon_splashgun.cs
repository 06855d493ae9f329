/*
 * Fires a spread of projectiles as a coroutine: one straight at the target, then, on the following
 * frames, one aimed 100 units further along +Z and one 100 units along -Z. At OWNED_LEVEL_5 a
 * second pair goes to ±200. Each shot uses the same spawn point and projectileSpeed, and the base
 * coroutine is started separately and runs alongside.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_weapon_splashgun : fc_weapon
{
	//launch projectile code
	public override System.Collections.IEnumerator LaunchProjectile(Vector3 targetPos){
		StartCoroutine(base.LaunchProjectile(targetPos));
		// Chosen once and reused, so every shot in the spread leaves from this same spawn point.
		int projectileIndex = Random.Range(0, projectileSpawnPositions.Length);
		GameObject newProjectile = (GameObject) Instantiate(projectile, projectileSpawnPositions[projectileIndex].transform.position, projectileSpawnPositions[projectileIndex].transform.rotation);
		newProjectile.transform.LookAt(targetPos);
		newProjectile.rigidbody.AddRelativeForce(Vector3.forward * projectileSpeed);
		// Offsets are on world Z, e.g. target (10, 0, 50) gives (10, 0, 150) and (10, 0, -50).
		Vector3 splash1 = targetPos + new Vector3(0, 0, 100f);
		Vector3 splash2 = targetPos + new Vector3(0, 0, -100f);
		
		// Each yield waits one frame, so later shots spawn on successive frames rather than all at
		// once.
		yield return null;
		newProjectile = (GameObject) Instantiate(projectile, projectileSpawnPositions[projectileIndex].transform.position, projectileSpawnPositions[projectileIndex].transform.rotation);
		newProjectile.transform.LookAt(splash1);
		newProjectile.rigidbody.AddRelativeForce(Vector3.forward * projectileSpeed);
		
		yield return null;
		newProjectile = (GameObject) Instantiate(projectile, projectileSpawnPositions[projectileIndex].transform.position, projectileSpawnPositions[projectileIndex].transform.rotation);
		newProjectile.transform.LookAt(splash2);
		newProjectile.rigidbody.AddRelativeForce(Vector3.forward * projectileSpeed);
		
		//two volleys for max level
		if(upgradeLevel == unlocklevel.OWNED_LEVEL_5)
		{
			// The wider second pair reuses splash1 and splash2.
			splash1 = targetPos + new Vector3(0, 0, 200f);
			splash2 = targetPos + new Vector3(0, 0, -200f);
			
			yield return null;
			newProjectile = (GameObject) Instantiate(projectile, projectileSpawnPositions[projectileIndex].transform.position, projectileSpawnPositions[projectileIndex].transform.rotation);
			newProjectile.transform.LookAt(splash1);
			newProjectile.rigidbody.AddRelativeForce(Vector3.forward * projectileSpeed);
			
			yield return null;
			newProjectile = (GameObject) Instantiate(projectile, projectileSpawnPositions[projectileIndex].transform.position, projectileSpawnPositions[projectileIndex].transform.rotation);
			newProjectile.transform.LookAt(splash2);
			newProjectile.rigidbody.AddRelativeForce(Vector3.forward * projectileSpeed);
		}
		
	}
}
