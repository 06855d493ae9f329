/*
 * Makes a ghost enemy that walks straight ahead for a randomized time and then polls nearby
 * enemies until one of them starts its transition. When that happens the ghost goes IDLE, which
 * plays the cast animation and starts CastSummon to spawn castFX after castFXDelay. It returns to
 * WALK once the cast animation stops, and the next walk restarts the timer.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class fc_enemy_ghost : fc_enemy
{
	public string animCast;
	public GameObject castFX;
	public Vector3 castOffset;
	public float castFXDelay;
	public float enrageRadius;
	public float timeToWalk = 1f;
	public float timeToWalk_randomOffset;
	public float timeBetweenChecks;
	public float timeToIdle = 0.5f;
	public float timeToIdle_randomOffset;
	
	private float timeSinceLastWalk;
	private float timeSinceLastCast;
	private float currentTimeToWalk;
	private float currentTimeToIdle;
	
	public fc_enemy_ghost()
	{
		enrageRadius = 100;
		timeBetweenChecks = 0.125f;
	}

	public override void State_Walk()
	{
		if (lastState != currentState)
		{
			animationPlayWalk();
			timeSinceLastCast = 0;
			// The walk time is timeToWalk plus a random offset within ±timeToWalk_randomOffset; a
			// result at or below zero falls back to timeToWalk.
			currentTimeToWalk = timeToWalk + UnityEngine.Random.Range(-timeToWalk_randomOffset, timeToWalk_randomOffset);
			if (currentTimeToWalk <= 0)
			{
				currentTimeToWalk = timeToWalk;
			}
			lastState = currentState;
		}
		bool keepWalking = false;
		if (timeSinceLastCast < currentTimeToWalk)
		{
			timeSinceLastCast += Time.deltaTime;
			keepWalking = true;
		}
		else if (CheckForEnrageTarget())
		{
			currentState = (int)enemyState.IDLE;
		}
		else
		{
			// Rewinds the timer so the next check comes timeBetweenChecks later; with a walk time
			// of 1 and 0.125 between checks, the timer is set to 0.875 and the ghost keeps walking
			// meanwhile.
			timeSinceLastCast = currentTimeToWalk - timeBetweenChecks;
			keepWalking = true;
		}
		if (keepWalking)
		{
			Vector3 dir = base.transform.TransformDirection(Vector3.forward);
			controller.SimpleMove(moveSpeed * dir);
		}
	}

	public override void State_Idle()
	{
		if (lastState != currentState)
		{
			animationPlayCast();
			StartCoroutine(CastSummon());
			lastState = currentState;
		}
		if (!animation.IsPlaying(animCast))
		{
			currentState = (int)enemyState.WALK;
		}
	}

	public virtual IEnumerator CastSummon()
	{
		mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.TRANSITION);
		yield return new WaitForSeconds(castFXDelay);
		mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_ALT);
		UnityEngine.Object.Instantiate(castFX, base.transform.position + castOffset, base.transform.rotation);
	}
	
	public virtual bool CheckForEnrageTarget()
	{
		// Only colliders on the enemy hit layer within enrageRadius, 100 by default, are examined.
		Collider[] nearby = Physics.OverlapSphere(base.transform.position, enrageRadius, fc_mainloop.HIT_LAYER_MASK_ENEMY);
		fc_enemy enemy = null;
		foreach (Collider collider in nearby)
		{
			enemy = collider.gameObject.GetComponent(typeof(fc_enemy)) as fc_enemy;
			// TriggeredTransition can act as well as answer; on fc_enemy_hitreact it starts that
			// enemy's transition, so the first match both fires it and ends the search.
			if (enemy != null && enemy.TriggeredTransition())
			{
				return true;
			}
		}
		return false;
	}

	public override void animationPlayWalk()
	{
		string randomAnim = GetRandomAnim(anims_Walk);
		if (!string.IsNullOrEmpty(randomAnim))
		{
			// Starting at a random point in the loop keeps several ghosts from stepping in unison.
			animation[randomAnim].normalizedTime = UnityEngine.Random.Range(0f, 1f);
			animation[randomAnim].wrapMode = WrapMode.Loop;
			animation.CrossFade(randomAnim, 0.1f, PlayMode.StopSameLayer);
		}
	}

	public virtual void animationPlayCast()
	{
		if (!string.IsNullOrEmpty(animCast))
		{
			animation[animCast].wrapMode = WrapMode.Once;
			animation.CrossFade(animCast, 0.2f, PlayMode.StopSameLayer);
		}
	}
}
