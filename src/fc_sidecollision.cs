/*
 * Trigger at the field's side. A captured enemy that is not fear-locked is returned from fear, or
 * killed if fearDelete is set. A projectile that has not hit yet impacts against this collider.
 * Other objects are destroyed, except pickups and enemies in other states.
 */
using UnityEngine;

[System.Serializable]
public class fc_sidecollision : MonoBehaviour {

	public virtual void OnTriggerEnter (Collider other) {
		if (other) {
			if(other.gameObject.tag =="Enemy"){
				fc_enemy enemyScript=(fc_enemy)other.gameObject.GetComponent( typeof(fc_enemy) );
				if(enemyScript.GetState()==(int)enemyState.CAPTURE && !enemyScript.fearLock){
					if(!enemyScript.fearDelete){
						// The lock is set before returning, so a second contact does not run this
						// again.
						enemyScript.fearLock=true;
						enemyScript.ReturnFromFear();
					}else{
						enemyScript.EnterDeathState();
					}
				}
			}else if(other.gameObject.tag != "Pickup"){
				if(other.gameObject.tag == "Projectile"){
					fc_projectile proScript = other.gameObject.GetComponent(typeof(fc_projectile)) as fc_projectile;
					if(!proScript.hit) proScript.StartCoroutine(proScript.ImpactCollider(gameObject.collider));
				}else{
					Object.Destroy(other.gameObject);
				}
			}
		}
	}
}
