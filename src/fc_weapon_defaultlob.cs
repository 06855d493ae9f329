/*
 * Lob weapon that spawns a projectile at a random spawn point, aims it at the target and applies
 * one impulse pitched 45 degrees upward. The impulse strength grows with the distance from the
 * weapon to the target.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public class fc_weapon_defaultlob : fc_weapon {
	public float lobDistanceOffset = 90;
	public GameObject impactMarker;
	public virtual float getVelocity(float distance) {
		// sin(1.57) is about 1, so this is roughly sqrt(200 * (distance - lobDistanceOffset)). A
		// distance of 140 with the offset at 90 gives sqrt(10000) = 100, and distances within the
		// offset give 0.
		return Mathf.Sqrt(Mathf.Max(0, (200 * (distance - lobDistanceOffset)) / Mathf.Sin(1.57f)));
	}
	public override IEnumerator LaunchProjectile(Vector3 targetPos) {
		StartCoroutine(base.LaunchProjectile(targetPos));
		// The integer overload of Random.Range excludes the maximum, so every spawn position can
		// be chosen.
		var rand = Random.Range(0,projectileSpawnPositions.Length);
		var newProj = Instantiate(projectile, projectileSpawnPositions[rand].transform.position,projectileSpawnPositions[rand].transform.rotation) as GameObject;
		if(impactMarker) {
			var newImpact = Instantiate(impactMarker, targetPos, Quaternion.identity) as GameObject;
			var projScript = newProj.GetComponent(typeof(fc_projectile)) as fc_projectile;
			// The impact marker is placed at the target and handed to the projectile's
			// fc_projectile script.
			projScript.impactMarker = newImpact;
		}
		newProj.transform.LookAt(targetPos);
		var distance = Vector3.Distance(targetPos,gameObject.transform.position);
		Quaternion direction = Quaternion.AngleAxis(-45,Vector3.right);
		// Rotating forward by -45 degrees about the x axis tilts it upward. AddRelativeForce
		// applies it in local space after LookAt, so the launch is angled up toward the target.
		Vector3 fixedForward = direction*Vector3.forward;
		newProj.rigidbody.AddRelativeForce(fixedForward*getVelocity(distance),ForceMode.Impulse);
		return UnityRuntimeServices.EmptyEnumerator;
	}
}
