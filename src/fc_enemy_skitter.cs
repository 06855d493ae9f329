/*
 * Makes an enemy alternate between walking forward and idling, each for a randomized time. On
 * every walk entry it may turn toward a randomly chosen moveTargets object. Before knockback or
 * fear it faces the stage's spawnRotationTarget, so those effects are applied from that heading.
 */
using System;
using UnityEngine;

[Serializable]
public class fc_enemy_skitter : fc_enemy
{
	public float timeToWalk = 1f;
	public float timeToWalk_randomOffset;
	public float timeToIdle = 0.5f;
	public float timeToIdle_randomOffset;
	public GameObject[] moveTargets;
	
	/// <summary>
	/// Counts time spent idling; timeSinceLastIdle, by contrast, counts time spent walking.
	/// </summary>
	private float timeSinceLastWalk;
	private float timeSinceLastIdle;
	private float currentTimeToWalk;
	private float currentTimeToIdle;
	
	public fc_enemy_skitter()
	{
	}

	public override void State_Walk()
	{
		if (lastState != currentState)
		{
			animationPlayWalk();
			timeSinceLastIdle = 0;
			// With timeToWalk 1 and an offset of 0.5, a walk lasts between 0.5 and 1.5 seconds; a
			// non-positive result falls back to timeToWalk.
			currentTimeToWalk = timeToWalk + UnityEngine.Random.Range(-timeToWalk_randomOffset, timeToWalk_randomOffset);
			if (currentTimeToWalk <= 0)
			{
				currentTimeToWalk = timeToWalk;
			}
			lastState = currentState;
			// The turn is started after the walk animation, so the skitter heads toward the new
			// target over 0.1 seconds as it starts moving.
			PickMoveAngle();
		}
		if (timeSinceLastIdle < currentTimeToWalk)
		{
			timeSinceLastIdle += Time.deltaTime;
			Vector3 direction = base.transform.TransformDirection(Vector3.forward);
			controller.SimpleMove(moveSpeed * direction);
		}
		else
		{
			currentState = (int)enemyState.IDLE;
		}
	}

	public override void State_Idle()
	{
		if (lastState != currentState)
		{
			animationPlayIdle();
			timeSinceLastWalk = 0;
			// Idle time is randomized the same way as walk time, with the same fallback when the
			// result is zero or less.
			currentTimeToIdle = timeToIdle + UnityEngine.Random.Range(-timeToIdle_randomOffset, timeToIdle_randomOffset);
			if (currentTimeToIdle <= 0)
			{
				currentTimeToIdle = timeToIdle;
			}
			lastState = currentState;
		}
		if (timeSinceLastWalk < currentTimeToIdle)
		{
			timeSinceLastWalk += Time.deltaTime;
		}
		else
		{
			currentState = (int)enemyState.WALK;
		}
	}

	public virtual void PickMoveAngle()
	{
		// With no move targets the skitter keeps its current heading.
		if (moveTargets.Length > 0)
		{
			GameObject target = moveTargets[UnityEngine.Random.Range(0, moveTargets.Length)];
			StartCoroutine(LookAtTarget(target, 0.1f));
		}
	}
	
	public override void KnockBack_sub(float kTime, float kDistance)
	{
		base.transform.LookAt(mainloopScript.currentStageScript.spawnRotationTarget.transform.position);
		base.KnockBack_sub(kTime, kDistance);
	}

	public override void Fear_sub(float fearChance)
	{
		base.transform.LookAt(mainloopScript.currentStageScript.spawnRotationTarget.transform.position);
		base.Fear_sub(fearChance);
	}

	public override void animationPlayWalk()
	{
		string randomAnim = GetRandomAnim(anims_Walk);
		if (!string.IsNullOrEmpty(randomAnim))
		{
			animation[randomAnim].normalizedTime = UnityEngine.Random.Range(0f, 1f);
			animation[randomAnim].wrapMode = WrapMode.Loop;
			animation.CrossFade(randomAnim, 0.1f, PlayMode.StopSameLayer);
		}
	}

	public override void animationPlayIdle()
	{
		string randomAnim = GetRandomAnim(anims_Idle);
		if (!string.IsNullOrEmpty(randomAnim))
		{
			animation[randomAnim].wrapMode = WrapMode.Loop;
			animation.CrossFade(randomAnim, 0.1f, PlayMode.StopSameLayer);
		}
	}
}
