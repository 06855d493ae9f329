/*
 * Makes an enemy start its transition once, with a delay, either on its first hit or when another
 * enemy calls TriggeredTransition, depending on triggeredTransition. hasTransitioned blocks any
 * second start, and neither path fires while dying or in the intro.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class fc_enemy_hitreact : fc_enemy
{
	public bool triggeredTransition = false;
	public float transitionDelay = 0f;
	
	public fc_enemy_hitreact()
	{
	}
	
	public override void TakeDamage(float damage, int damageType)
	{
		base.TakeDamage(damage, damageType);
		// A positive check is needed: the enemy must be below initial health after the base damage
		// is applied.
		if (!triggeredTransition && health < initialHealth && currentState != (int)enemyState.DYING && currentState != (int)enemyState.INTRO && !hasTransitioned)
		{
			hasTransitioned = true;
			StartCoroutine(QueueTransition());
		}
	}

	public override bool TriggeredTransition()
	{
		if (triggeredTransition && currentState != (int)enemyState.DYING && currentState != (int)enemyState.INTRO && !hasTransitioned)
		{
			hasTransitioned = true;
			// The external path also switches the enemy to its alternate move and attack; the
			// damage path does not.
			useAltMove = true;
			useAltAttack = true;
			StartCoroutine(QueueTransition());
			return true;
		}
		return false;
	}

	public override IEnumerator QueueTransition()
	{
		yield return new WaitForSeconds(transitionDelay);
		StartCoroutine(BaseQueueTransition());
	}

	/// <summary>
	/// Wraps base.QueueTransition so the delayed iterator can start the base behaviour as its own
	/// coroutine.
	/// </summary>
	internal IEnumerator BaseQueueTransition()
	{
		return base.QueueTransition();
	}
}
