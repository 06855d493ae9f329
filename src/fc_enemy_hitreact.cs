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
		if (!triggeredTransition && health < initialHealth && currentState != 5 && currentState != 6 && !hasTransitioned)
		{
			hasTransitioned = true;
			StartCoroutine(QueueTranstion());
		}
	}

	public override bool TriggeredTransition()
	{
		if (triggeredTransition && currentState != 5 && currentState != 6 && !hasTransitioned)
		{
			hasTransitioned = true;
			useAltMove = true;
			useAltAttack = true;
			StartCoroutine(QueueTranstion());
			return true;
		}
		return false;
	}

	public override IEnumerator QueueTranstion()
	{
		yield return new WaitForSeconds(transitionDelay);
		StartCoroutine(BaseQueueTranstion());
	}

	internal IEnumerator BaseQueueTranstion()
	{
		return base.QueueTranstion();
	}
}
