/*
 * Runs a fort piece that, while not destroyed, builds up elapsed time and every timeBetweenAttacks
 * seconds either fires or just spawns spawnedObject, as bShooter chooses. Shoot calls Spawn and
 * then pushes the new object with a relative force, and Spawn also starts the spawn animation.
 * currentSpawnedObject is shared state: while that object still exists, no new one appears. Awake
 * turns the piece away from inverseTarget, which Shoot then also uses to aim.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class fc_fortpiece_turret : fc_fortpiece
{
	public float timeBetweenAttacks = 4.0f; 	// When should we spawn new object?
	float currentTimeUntilAttack;
	public GameObject spawnedObject; 	// The object we need to spawn - probsbly a missile or bullet?
	public Vector3 spawnOffset = new Vector3(0f,0f,0f);	
	public string animSpawned;
	
	//for the modules which just pass the logic in here
	public bool bShooter = true;
	public float shootSpeed = 1000;
	
	protected GameObject currentSpawnedObject;

	public GameObject inverseTarget;
	public Vector3 inverseTargetOffset;

	
	public virtual void Update() 
	{
		//only if we are in game - dont update logic if this module class is active!
		if(currentFortstate != (int)fortstate.DESTROYED)
		{
			// The timer keeps growing while the last object is alive. With an interval of 4 and an
			// object that lives 6 seconds, the next spawn happens on the first frame after the
			// object is gone.
			currentTimeUntilAttack += Time.deltaTime;
			
			if(currentTimeUntilAttack > timeBetweenAttacks && currentSpawnedObject == null)
			{
				currentTimeUntilAttack = 0;
				if( bShooter )	Shoot();
				else			Spawn();
			}
		}
	}
	
	public override void Awake()
	{
		//rotate to look away from tower, not necessarily towards center
		if( !inverseTarget)
		{
			inverseTarget = fc_mainloop.InstanceScript.currentStageScript.spawnRotationTarget;
		}
		
	    // Looking at the piece's own position plus this away vector makes it face straight away
	    // from the target; the 1500 scale does not change the direction.
	    Vector3 relativePos = transform.position - inverseTarget.transform.position;
		Vector3 diffPosition = relativePos.normalized * 1500;
		
		transform.LookAt(transform.position + diffPosition);
	}
	
	
	public virtual void Shoot()
	{
		fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.TURRET_FIRE);
		
		Spawn();
		
		if( inverseTarget != null )
		{
			// The object first faces the target point plus the offset, then is pushed along its
			// local back axis, so it flies away from that point.
			currentSpawnedObject.transform.LookAt(inverseTarget.transform.position + inverseTargetOffset);
			currentSpawnedObject.rigidbody.AddRelativeForce(Vector3.back * shootSpeed );
		}
		else
		{
			// With no target, the object keeps the identity rotation from Spawn, so its local
			// forward is world forward.
			currentSpawnedObject.rigidbody.AddRelativeForce(Vector3.forward * shootSpeed );
		}

	}
	
	public virtual void Spawn()
	{
		StartCoroutine ( animationPlaySpawn() );
		currentSpawnedObject = Instantiate(spawnedObject, transform.position + spawnOffset, Quaternion.identity)  as GameObject;
	}
	
	public virtual System.Collections.IEnumerator animationPlaySpawn()
	{
		// Nothing plays while the intro animation runs; otherwise the spawn animation plays once
		// and idle follows when it ends.
		if(!string.IsNullOrEmpty(animSpawned) && !animation.IsPlaying(animIntro))
		{
			animation[animSpawned].wrapMode = WrapMode.Once;
			animation.Play(animSpawned);
			while(animation.IsPlaying(animSpawned)) {
				yield return null;
			}
			animationPlayIdle();
		}
	}
	
	public override System.Collections.IEnumerator animationPlayDamaged()
	{
		if(!string.IsNullOrEmpty(animDamaged) && !animation.IsPlaying(animDamaged) && !animation.IsPlaying(animIntro) && !animation.IsPlaying(animSpawned))
		{
			animation[animDamaged].wrapMode = WrapMode.Once;
			animation.Play(animDamaged);
			while(animation.IsPlaying(animDamaged))
			{
				// If the spawn animation takes over, the loop stops and idle is not played here,
				// because the spawn coroutine returns to idle itself.
				if(animation.IsPlaying(animSpawned)) { break; }
				yield return null;
			}
			if(!animation.IsPlaying(animSpawned)) { animationPlayIdle(); }
		}
	}
}
