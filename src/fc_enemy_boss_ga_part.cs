/*
 * A piece of the ga boss that passes hits it takes on to its owning boss and acts as a trigger
 * volume against other enemies. Damage goes through DamageByType and is forwarded as a coroutine
 * started on the boss, so the boss owns health and effects. Two flags set from outside change what
 * the trigger does: while bSmashing, it kills any living non-part enemy that enters; while
 * bExtended, it freezes enemies that are walking and records them. Deactivated reverses that,
 * sending every recorded survivor back to walking and clearing the record.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class fc_enemy_boss_ga_part : fc_enemy
{
	public fc_enemy_boss_ga boss;
	public gaboss_spawnInfo[] spawnInfo;
	public Transform spawnJoint;
	public Transform damageFxJoint;
	public GameObject damageFxGO;
	public float damageFxDelay = 0f;
	public Transform enterFxJoint;
	public GameObject enterFxGO;
	public float enterFxDelay = 0f;
	public Transform exitFxJoint;
	public GameObject exitFxGO;
	public float exitFxDelay = 0f;
	public Transform spawnFxJoint;
	public GameObject spawnFxGO;
	public float spawnFxDelay = 0f;
	internal bool bSmashing;
	internal bool bExtended;
	/// <summary>
	/// Enemies this part has switched from WALK to IDLE; Deactivated reads it to release them and
	/// then replaces it with an empty array.
	/// </summary>
	private UnityScript.Lang.Array enemiesBeingBlocked;

	public fc_enemy_boss_ga_part()
	{
		enemiesBeingBlocked = new UnityScript.Lang.Array();
	}

	public override void Awake()
	{
		scriptedBehavior = true;
		base.Awake();
	}

	public override void TakeDamage(float damage, int damageType)
	{
		// The hit effect plays on the boss even when the boss has no health left; only the damage
		// itself is gated.
		boss.StartCoroutine(boss.spawnFx(damageFxJoint, damageFxGO, damageFxDelay));
		if (!(boss.health <= 0))
		{
			boss.StartCoroutine(boss.TakeDamage(DamageByType(damage, damageType), base.gameObject));
		}
	}

	public override void AttackMe(fc_fortpiece fortPiece)
	{
		if (fortPiece.simpleBlocker)
		{
			// Passing the piece's full health destroys a simple blocker in one hit; other fort
			// pieces are left alone.
			fortPiece.TakeDamage(fortPiece.health);
		}
	}

	public virtual void Deactivated()
	{
		DeTargeted();
		if (enemiesBeingBlocked.length > 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(enemiesBeingBlocked);
			while (enumerator.MoveNext())
			{
				fc_enemy enemy = (fc_enemy)RuntimeServices.Coerce(enumerator.Current, typeof(fc_enemy));
				if (enemy && !(enemy.health <= 0))
				{
					enemy.SetState((int)enemyState.WALK);
					// Writes the coerced enemy back into the array position for the UnityScript
					// enumerator.
					UnityRuntimeServices.Update(enumerator, enemy);
				}
			}
			enemiesBeingBlocked = new UnityScript.Lang.Array();
		}
	}

	public override void State_Walk()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if ((bool)other)
		{
			fc_enemy enemy = (fc_enemy)other.gameObject.GetComponent(typeof(fc_enemy));
			// Other boss parts are skipped, so overlapping parts never smash or block one another.
			if (enemy && !(enemy.health <= 0) && !other.gameObject.GetComponent(typeof(fc_enemy_boss_ga_part)))
			{
				if (bSmashing)
				{
					// Damage equal to current health, flagged as precalculated, kills the enemy
					// outright.
					enemy.TakeDamage(enemy.health, (int)damageClass.DAMAGE_PRECALCULATED);
				}
				else if (bExtended && enemy.currentState == (int)enemyState.WALK)
				{
					enemiesBeingBlocked.Push(enemy);
					enemy.SetState((int)enemyState.IDLE);
				}
			}
		}
	}
}
