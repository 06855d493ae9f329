/*
 * Works as a one-shot blast: on Start it spawns the optional death effect and the optional
 * follow-up object, applies damage to every collider within radius on the three enemy hit layers,
 * and destroys itself 0.1 seconds later.
 */
using UnityEngine;

[System.Serializable]
public class fc_fx_area_effect_damage : fc_damage
{
	public float radius = 40.0f ;
	public GameObject effectDeath;
	public GameObject spawnAtDeath;
	protected bool isGroundBased = false;
	
	// Use this for initialization
	public virtual System.Collections.IEnumerator Start()
	{
		//spawn de effect
		if(effectDeath){Instantiate( effectDeath ,transform.position,Quaternion.identity);}
		if(spawnAtDeath){Instantiate( spawnAtDeath ,transform.position,Quaternion.identity);}
		
		ApplyTakeDamageInSphere();
				
		yield return new WaitForSeconds(0.1f);
		
		Destroy( gameObject );
	}
	
	public virtual void ApplyTakeDamageInSphere()
	{
		Collider[] cols = Physics.OverlapSphere(transform.position, radius, fc_mainloop.HIT_LAYER_MASK_ENEMY | fc_mainloop.HIT_LAYER_MASK_ENEMYBLOCKER | fc_mainloop.HIT_LAYER_MASK_ENEMYSKIPGROUND);
		// ApplyDamage is called once per collider, so an object with several colliders in range is
		// passed several times.
		foreach(Collider col in cols){ ApplyDamage( col.gameObject ); }
	}
}
