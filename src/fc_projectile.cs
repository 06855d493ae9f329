/*
 * Projectile that plays a flying sound on Start and destroys itself after five seconds. It impacts
 * when it enters an Enemy or Ground trigger, or when a lob-limited shot falls to lobLimit. On
 * impact it stops, plays a hit sound, applies status effects and damage to an enemy, spawns death
 * effects, hides itself and is destroyed two seconds later. The hit flag keeps the impact from
 * running twice.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_projectile : MonoBehaviour {
	public float damageAmount = 10.0f;
	public damageClass damageType = damageClass.DAMAGE_DEFAULT;
	public float slowTime;
	public float slowPercent;
	public float freezeTime;
	public float knockbackTime;
	public float knockbackDistance;
	public float fearChance;
	
	public GameObject effectDeath;
	public GameObject effectDeathTegra;
	public float effectDeathTegraVerticalOffset = 0.0f;
	public GameObject spawnAtDeath;
	public bool spawnOnGround = false;
	public bool skipDeathSpawnRotation = true;	
	public bool smashable = false;

	/// <summary>
	/// Set by ImpactCollider; OnTriggerEnter, Update and other scripts check it to skip repeat
	/// impacts.
	/// </summary>
	internal bool hit = false;

	public fc_audioclip mySound;
	public miscGameSound sound_hitID = miscGameSound.NULL;
	
	public Renderer myRenderer;
	public ParticleSystem myParticles;
	
	internal fc_weapon myWeapon;
	public bool useLobLimit = false;
	internal float lobLimit;
	internal Transform  myTransform;
	public float initialRotationAmount = 0;
	internal GameObject impactMarker;

	public virtual void Awake () {
		this.myTransform = transform;
	}
	
	public virtual void Update () {

		// Without a collider, a lobbed shot impacts once its height reaches lobLimit.
		if(useLobLimit && !hit){
			if(myTransform.position.y <= lobLimit){
				StartCoroutine(this.ImpactCollider(null) );
			}
		}
	}

	public virtual void Start () {
		if( initialRotationAmount > 0 ){
			this.rigidbody.AddRelativeTorque(Vector3.forward * initialRotationAmount);
		}

		// Leaving a gameobject in the scene can cause a major slowdown if it is not destroyed via lifespan or target hit.
		// We're forceably destroying it after 5 seconds to prevent this from happening.
		// If this becomes a problem when legit using longer-lasting projectiles we have MAJOR issues anyway.
		StartCoroutine(TimeOut());
	}

	public virtual void SetSounds() {
		
	}

	public virtual IEnumerator TimeOut() {
		if (mySound != null) fc_mainloop.InstanceScript.audioManager.PlaySound(mySound.GetSoundPlayerProjectile (projectileSound.FLYING));
		yield return new WaitForSeconds(5.0f);
		// After a hit ImpactCollider has already stopped the clip.
		if (mySound != null && ! hit) mySound.StopClip();
		Object.Destroy(this.gameObject);
	}
	
	public virtual IEnumerator ImpactCollider(Collider other) {
		hit = true;


		if(impactMarker != null){
			Object.Destroy(impactMarker);
		}

		this.rigidbody.velocity = new Vector3(0, 0, 0);

		if (mySound != null) mySound.StopClip();

		// The projectile's own HIT clip is used only when no misc sound ID is set; otherwise
		// sound_hitID is played even if mySound is null.
		if(sound_hitID == miscGameSound.NULL && mySound != null) fc_mainloop.InstanceScript.audioManager.PlaySound(mySound.GetSoundPlayerProjectile (projectileSound.HIT));
		else fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(sound_hitID);

		if (other != null) {
			if (other.gameObject.tag == "Enemy") {
				fc_enemy enemyScript=(fc_enemy)other.gameObject.GetComponent( typeof(fc_enemy) );

				// Slow is applied on its own; then at most one of fear, freeze or knockback, in
				// that order of priority.
				if(slowTime > 0) enemyScript.Slow(slowTime, slowPercent);

				if (fearChance > 0) {
					enemyScript.Fear(fearChance);
				} else if(freezeTime > 0) {
					enemyScript.Freeze(freezeTime);
				} else if(knockbackTime > 0 && knockbackDistance > 0) {
					enemyScript.Knockback(knockbackTime, knockbackDistance);
				}
				
				enemyScript.TakeDamage(damageAmount, (int)damageType);
			}
		}

		//spawn displayball at location of projectile last known position
		if(effectDeath){
			// The vertical offset also shifts this effect, not only the Tegra one.
			if (!skipDeathSpawnRotation) Instantiate(effectDeath, transform.position + new Vector3(0, effectDeathTegraVerticalOffset, 0), transform.rotation);
			else Instantiate(effectDeath, transform.position + new Vector3(0, effectDeathTegraVerticalOffset, 0), Quaternion.identity);
		}
		// The Tegra effect is spawned in addition to effectDeath, not instead of it.
		if(effectDeathTegra && fc_mainloop.InstanceScript.tegraActive){
			if (!skipDeathSpawnRotation) Instantiate(effectDeathTegra, transform.position + new Vector3(0, effectDeathTegraVerticalOffset, 0), transform.rotation);
			else Instantiate(effectDeathTegra, transform.position + new Vector3(0, effectDeathTegraVerticalOffset, 0), Quaternion.identity);
		}
		if(spawnAtDeath){
			GameObject spawnee=null;
			if (!skipDeathSpawnRotation) spawnee = Instantiate (spawnAtDeath, transform.position, transform.rotation) as GameObject;
			else spawnee = Instantiate (spawnAtDeath, transform.position, Quaternion.identity) as GameObject;
			if (spawnOnGround) {
				Vector3 thepos = spawnee.transform.position;
				// Drops the spawned object to ground height y = 0.
				thepos.y = 0;
				spawnee.transform.position = thepos;
			}
			if (smashable) fc_mainloop.InstanceScript.currentStageScript.smashableProjectileLanded (spawnee);
		}
		// Hiding the projectile while it waits lets the particle effects finish before the object
		// is destroyed.
		if(myRenderer!=null) myRenderer.enabled = false;
		if(myParticles!=null) myParticles.Stop();

		//Die in a little bit after particle effects
		yield return new WaitForSeconds (2.0f);
		Object.Destroy(this.gameObject);
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		// Ignores further triggers once an impact has begun.
		if (hit) return;
		if (other) {
			if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Ground"){
				StartCoroutine(this.ImpactCollider(other));
			}
		}
	}
}
