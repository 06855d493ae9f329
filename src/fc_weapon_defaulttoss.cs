/*
 * Fires one projectile from a random spawn point at the target with projectileSpeed, and on
 * upgrade may raise the attack animation speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_weapon_defaulttoss : fc_weapon
{
	public float minSpeed;
	
	//launch projectile code
	public override System.Collections.IEnumerator LaunchProjectile(Vector3 targetPos){
		StartCoroutine(base.LaunchProjectile(targetPos));
		int projectileIndex = Random.Range(0, projectileSpawnPositions.Length);
		GameObject newProjectile = (GameObject) Instantiate(projectile, projectileSpawnPositions[projectileIndex].transform.position, projectileSpawnPositions[projectileIndex].transform.rotation);

		newProjectile.transform.LookAt(targetPos);
		newProjectile.rigidbody.AddRelativeForce(Vector3.forward * projectileSpeed);
		// The empty enumerator finishes at once, so all of the work above happens during the call
		// itself.
		return new object[0].GetEnumerator();
	}
	
	public override void Upgrade(int level)
	{		
		base.Upgrade(level);

		int slot_level = global.GetUnlockLevelSlot((int)upgradeLevel);
		// The slot comes from GetUnlockLevelSlot (levels 3-7 give 1-5, others 0); when
		// secondsPerShot is under minSpeed, the ratio raises animationAttackSpeed, e.g. 1.0 / 0.5
		// = 2.
		if(minSpeed > 0 && upgrade_secondsPerShot[slot_level] > 0)
		if(upgrade_secondsPerShot[slot_level] < minSpeed)
		animationAttackSpeed = minSpeed / upgrade_secondsPerShot[slot_level];
	}
}
