/*
 * Drives a platform boss that rises into view, steps down as it loses health, and drops away when
 * killed, while a separate madDoctor object plays the rider's animations. Each State_ method runs
 * its entry code once, detected by lastState differing from currentState, and then moves the
 * controller along moveDirection at customMoveSpeed until the height target is crossed.
 * MoveToStart, DamageMoveDown and DamageFall set direction, speed and distanceTarget before
 * switching state, so they must run before the state that moves. Angry and LaunchWaves switch into
 * states that return to IDLE once the doctor's animation ends.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class fc_enemy_boss_ml : fc_enemy
{
	public GameObject madDoctor;
	public float totalVerticalDistance = 0f;
	public float totalDamageDistance = 0f;
	/// <summary>
	/// Height above initialPosition.y that the current move stops at.
	/// </summary>
	internal float distanceTarget;
	public float moveSpeedUp = 0f;
	public float moveSpeedDown = 0f;
	public float moveSpeedFall = 0f;
	public int damageLevels = 0;
	/// <summary>
	/// Die waits deathDoorDelay and then deathPostFallDelay before destroying the boss, 2 + 3 = 5
	/// seconds by default.
	/// </summary>
	public float deathDoorDelay;
	public float deathPostFallDelay;
	public string animLaugh;
	public string animAngry;
	public string animLaunchWaves;
	public string animDamaged;
	public string animWatching;
	public string animFall;
	public string animPlatStopUp;
	public string animPlatStopDown;
	public fc_audioclip docSound;
	public fc_audioclip consoleSound;
	public fc_audioclip trapdoorSound;
	internal float customMoveSpeed;
	internal Vector3 moveDirection;
	
	public fc_enemy_boss_ml()
	{
		deathDoorDelay = 2f;
		deathPostFallDelay = 3f;
	}
	
	public override void Awake()
	{
		scriptedBehavior = true;
		base.Awake();
		animationLaugh();
	}
	
	/// <summary>
	/// Runs to completion in one call and hands back an empty enumerator, so it does no waiting.
	/// </summary>
	public override IEnumerator State_Intro()
	{
		if (lastState != currentState)
		{
			animationLaugh();
			fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot((int)soundDoc.LAUGH));
			fc_mainloop.InstanceScript.audioManager.PlaySound(consoleSound.GetSoundPlayerSlot((int)soundConsole.MOVE_START));
			lastState = currentState;
		}
		controller.Move(customMoveSpeed * moveDirection);
		// Rising continues until the platform passes initialPosition.y + distanceTarget, after
		// which the boss idles.
		if (!(base.transform.position.y <= initialPosition.y + distanceTarget))
		{
			animationPlatStopUp();
			fc_mainloop.InstanceScript.audioManager.PlaySound(consoleSound.GetSoundPlayerSlot((int)soundConsole.MOVE_STOP));
			currentState = (int)enemyState.IDLE;
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public override void State_Walk()
	{
		if (lastState != currentState)
		{
			lastState = currentState;
		}
		controller.Move(customMoveSpeed * moveDirection);
		// Descending stops once the height is at or below the target; DamageMoveDown has already
		// lowered that target.
		if (!(base.transform.position.y > initialPosition.y + distanceTarget))
		{
			animationPlatStopDown();
			fc_mainloop.InstanceScript.audioManager.PlaySound(consoleSound.GetSoundPlayerSlot((int)soundConsole.SLIP));
			currentState = (int)enemyState.IDLE;
		}
	}

	public override void State_Dying()
	{
		if (lastState != currentState)
		{
			lastState = currentState;
			mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.DEATH);
			// DamageFall sets a target of -100 below the start height, so the platform keeps
			// falling well out of view before the state becomes NONE.
			DamageFall();
			mainloopScript.CompleteCurrentStage(true);
		}
		controller.Move(customMoveSpeed * moveDirection);
		if (!(base.transform.position.y > initialPosition.y + distanceTarget))
		{
			currentState = (int)enemyState.NONE;
		}
	}

	public override void State_AttackSpecial()
	{
		if (lastState != currentState)
		{
			// Records the state that was active before the attack, captured before lastState is
			// overwritten.
			returnToState = lastState;
			animationPlaySpecialAttack();
			fc_mainloop.InstanceScript.audioManager.PlaySound(consoleSound.GetSoundPlayerSlot((int)soundConsole.BLOOPS));
			lastState = currentState;
		}
		// Leaves the attack once the doctor's wave animation stops; if animLaunchWaves was empty
		// and nothing played, this happens on the first frame.
		if (!madDoctor.animation.IsPlaying(animLaunchWaves))
		{
			currentState = (int)enemyState.IDLE;
		}
	}

	public override void State_Transition()
	{
		if (lastState != currentState)
		{
			animationPlayAngry();
			lastState = currentState;
		}
		if (!madDoctor.animation.IsPlaying(animAngry))
		{
			currentState = (int)enemyState.IDLE;
		}
	}

	public virtual  void animationPlaySpecialAttack()
	{
		if (!string.IsNullOrEmpty(animLaunchWaves))
		{
			madDoctor.animation[animLaunchWaves].wrapMode = WrapMode.Once;
			madDoctor.animation.CrossFade(animLaunchWaves, 0.3f);
		}
	}

	public virtual void animationPlayAngry()
	{
		if (!string.IsNullOrEmpty(animAngry))
		{
			madDoctor.animation[animAngry].wrapMode = WrapMode.Once;
			madDoctor.animation.CrossFade(animAngry, 0.3f);
		}
	}

	public virtual void animationLaugh()
	{
		if (!string.IsNullOrEmpty(animLaugh))
		{
			madDoctor.animation[animLaugh].wrapMode = WrapMode.Loop;
			madDoctor.animation.CrossFade(animLaugh, 0.3f);
		}
	}

	public override void animationPlayIdle()
	{
		// The IsPlaying check keeps repeated calls from restarting the crossfade.
		if (!string.IsNullOrEmpty(animWatching) && !madDoctor.animation.IsPlaying(animWatching))
		{
			madDoctor.animation[animWatching].wrapMode = WrapMode.Loop;
			madDoctor.animation.CrossFade(animWatching, 0.3f);
		}
	}

	public virtual IEnumerator animationDamaged()
	{
		if (!string.IsNullOrEmpty(animDamaged))
		{
			madDoctor.animation[animDamaged].wrapMode = WrapMode.Once;
			madDoctor.animation.CrossFade(animDamaged, 0.3f);
			while (madDoctor.animation.IsPlaying(animDamaged))
			{
				yield return null;
			}
			// Returns to the watching loop only if the platform is still descending; other states
			// choose their own animation.
			if (currentState == (int)enemyState.WALK)
			{
				animationPlayIdle();
			}
		}
	}

	public virtual IEnumerator animationFall()
	{
		if (!string.IsNullOrEmpty(animFall))
		{
			// Detaching the doctor lets him play his fall independently of the platform's movement
			// and destruction.
			madDoctor.transform.parent = null;
			madDoctor.animation[animFall].wrapMode = WrapMode.Once;
			madDoctor.animation.CrossFade(animFall, 0.3f);
			while (madDoctor.animation.IsPlaying(animFall))
			{
				yield return null;
			}
			UnityEngine.Object.Destroy(madDoctor);
		}
	}

	public virtual void animationPlatStopUp()
	{
		if (!string.IsNullOrEmpty(animPlatStopUp))
		{
			base.animation[animPlatStopUp].wrapMode = WrapMode.Once;
			base.animation.Play(animPlatStopUp);
		}
	}

	public virtual void animationPlatStopDown()
	{
		if (!string.IsNullOrEmpty(animPlatStopDown))
		{
			base.animation[animPlatStopDown].wrapMode = WrapMode.Once;
			base.animation.Play(animPlatStopDown);
		}
	}

	public override IEnumerator Die(int deathState)
	{
		if (freezeModelInstance)
		{
			UnityEngine.Object.Destroy(freezeModelInstance);
			fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FREEZE_FINISH);
		}
		// If no death animation is found, the collider stays enabled and only the timed
		// destruction follows.
		string animDeath = GetRandomAnim(anims_Death);
		if (!string.IsNullOrEmpty(animDeath))
		{
			base.collider.enabled = false;
			base.animation[animDeath].wrapMode = WrapMode.Once;
			base.animation.CrossFade(animDeath, 0.1f, PlayMode.StopAll);
		}
		yield return new WaitForSeconds(deathDoorDelay);
		yield return new WaitForSeconds(deathPostFallDelay);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public override void TakeDamage(float damage, int damageType)
	{
		base.TakeDamage(damage, damageType);
		// A hit during a descent does not change the target; because the target comes from current
		// health, the next hit taken while idle catches up any missed steps.
		if (currentState != (int)enemyState.WALK && currentState != (int)enemyState.DYING)
		{
			DamageMoveDown();
		}
	}

	public virtual void MoveToStart()
	{
		moveDirection = base.transform.TransformDirection(Vector3.up);
		customMoveSpeed = moveSpeedUp;
		distanceTarget = totalVerticalDistance;
		currentState = (int)enemyState.INTRO;
	}

	public virtual void DamageMoveDown()
	{
		if (!(health <= 0) && currentState != (int)enemyState.DYING)
		{
			// Example: total 10, damage distance 6, 3 levels, initial health 300, health 150, so
			// floor(150/100)=1, (3-1)*6/3=4 and the target becomes 10-4=6.
			float newDistanceTarget = totalVerticalDistance - totalDamageDistance / damageLevels * (damageLevels
				- Mathf.FloorToInt(health / (initialHealth / damageLevels)));
			// Damage that stays inside the current health band gives the same target and leaves
			// the boss where it is.
			if (newDistanceTarget != distanceTarget)
			{
				distanceTarget = newDistanceTarget;
				moveDirection = base.transform.TransformDirection(Vector3.down);
				customMoveSpeed = moveSpeedDown;
				fc_mainloop.InstanceScript.audioManager.PlaySound(consoleSound.GetSoundPlayerSlot((int)soundConsole.MOVE_LOOP));
				fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot((int)soundDoc.SLIP));
				currentState = (int)enemyState.WALK;
			}
		}
	}

	public virtual void DamageFall()
	{
		distanceTarget = -100;
		moveDirection = base.transform.TransformDirection(Vector3.down);
		customMoveSpeed = moveSpeedFall;
		fc_mainloop.InstanceScript.audioManager.PlaySound(consoleSound.GetSoundPlayerSlot((int)soundConsole.FALL));
		fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot((int)soundDoc.FALL));
		StartCoroutine(animationFall());
	}

	public virtual bool BossAtIdle()
	{
		return currentState == (int)enemyState.IDLE;
	}

	public virtual void Angry()
	{
		if (currentState != (int)enemyState.DYING)
		{
			fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot((int)soundDoc.ANGRY));
			currentState = (int)enemyState.TRANSITION;
		}
	}

	public virtual void LaunchWaves()
	{
		fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot((int)soundDoc.LAUNCH_WAVES));
		currentState = (int)enemyState.ATTACK_SPECIAL;
	}

	public virtual IEnumerator DocGiggle()
	{
		// Waits a random 5.1 to 9 seconds, then giggles only if the boss is idle or launching
		// waves.
		yield return new WaitForSeconds(UnityEngine.Random.Range(5.1f, 9f));
		if (currentState == (int)enemyState.IDLE || currentState == (int)enemyState.ATTACK_SPECIAL)
		{
			fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot((int)soundDoc.GIGGLE));
		}
	}

	/// <summary>
	/// Slot indices passed to consoleSound.GetSoundPlayerSlot.
	/// </summary>
	[Serializable]
	public enum soundConsole
	{
		BLOOPS = 0,
		FALL = 1,
		MOVE_START = 2,
		MOVE_LOOP = 3,
		MOVE_STOP = 4,
		SLIP = 5,
	}

	/// <summary>
	/// Slot indices passed to docSound.GetSoundPlayerSlot.
	/// </summary>
	[Serializable]
	public enum soundDoc
	{
		LAUGH = 0,
		LAUNCH_WAVES = 1,
		SLIP = 2,
		FALL = 3,
		GIGGLE = 4,
		ANGRY = 5,
	}
}
