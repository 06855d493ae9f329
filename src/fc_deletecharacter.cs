/*
 * Cleans up whatever enters this trigger: enemies are returned from fear or deleted, pickups
 * destroyed, projectiles made to impact, and other tags ignored.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class fc_deletecharacter : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		fc_enemy enemy;
		fc_projectile proj;
		if ((bool)other)
		{
			if (other.gameObject.tag == "Enemy")
			{
				enemy = (fc_enemy)other.gameObject.GetComponent(typeof(fc_enemy));
				// The fearLock check means a captured enemy is returned only once, however often
				// it retriggers; other enemies are deleted only if bDetectDeleteDetection is set.
				if (enemy.GetState() == (int)enemyState.CAPTURE && !enemy.fearLock && !enemy.fearDelete)
				{
					enemy.fearLock = true;
					enemy.ReturnFromFear();
				}
				else
				{
					if (enemy.bDetectDeleteDetection)
					{
						enemy.DeleteMe();
					}
				}
			}
			else
			{
				if (other.gameObject.tag != "Pickup")
				{
					if (other.gameObject.tag == "Projectile")
					{
						proj = other.gameObject.GetComponent(typeof(fc_projectile)) as fc_projectile;
						// The projectile impacts against this trigger's own collider.
						proj.StartCoroutine_Auto(proj.ImpactCollider(gameObject.collider));
					}
				}
				else
				{
					UnityEngine.Object.Destroy(other.gameObject);
				}
			}
		}
	}
}
