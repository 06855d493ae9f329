/*
 * Applies a configured hit to an enemy: status effects first, then damage of the set type, skipped
 * entirely for ground-area damage on enemies immune to ground effects.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class fc_damage : MonoBehaviour
{
	public float damageAmount;
	public damageClass damageType;
	public float slowTime;
	public float slowPercent;
	public float freezeTime;
	public float knockbackTime;
	public float knockbackDistance;
	public float fearChance;

	public fc_damage()
	{
		damageAmount = 1.0f;
		damageType = damageClass.DAMAGE_AOE_GROUND;
	}

	public virtual void ApplyDamage(GameObject target)
	{
		fc_enemy enemy;
		enemy = (fc_enemy)target.GetComponent(typeof(fc_enemy));
		if (!enemy)
		{
			return;
		}
		if (damageType != damageClass.DAMAGE_AOE_GROUND || !enemy.immuneToGroundEffects)
		{
			if (!(slowTime <= 0) && !(slowPercent <= 0))
			{
				enemy.Slow(slowTime, slowPercent);
			}
			// Slow combines with anything, but fear, knockback and freeze exclude each other in
			// that order: fearChance 0, knockback 0.5 over distance 2 and freeze 1 gives only the
			// knockback.
			if (!(fearChance <= 0))
			{
				enemy.Fear(fearChance);
			}
			else
			{
				if (!(knockbackTime <= 0) && !(knockbackDistance <= 0))
				{
					enemy.Knockback(knockbackTime, knockbackDistance);
				}
				else
				{
					if (!(freezeTime <= 0))
					{
						enemy.Freeze(freezeTime);
					}
				}
			}
			enemy.TakeDamage(damageAmount, (int)damageType);
		}
	}
}
