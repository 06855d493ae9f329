/*
 * Runs a boss enemy through intro, roaring idle, short walks and death, with extra voice sounds
 * from a separate clip set. Intro counts down animation time and a delay before switching to IDLE;
 * IDLE roars once on entry, then keeps chaining random one-shot idle animations. WALK moves the
 * boss forward until it is stepDistance away from where it left idle, then returns to IDLE. Damage
 * is ignored while a roar is playing, and dying completes the current stage. Helper coroutines
 * play delayed voice clips and shake the camera found by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_enemy_boss : fc_enemy
{
	public string[] anims_Roar;
	
	public fc_audioclip docSounds;
	
	protected string animRoar;
	protected string animIdle;
	
	public float stepDistance = 75;
    protected Vector3 startLocation;
        
	public override void State_Idle()
	{
		if(lastState != currentState)
		{
			animationPlayRoar();
			lastState = currentState; // MUST BE LAST
		}
		
		// Idle clips use WrapMode.Once, so a new random idle is picked each time the roar and
		// previous idle have both finished.
		if(!animation.IsPlaying(animRoar) && !animation.IsPlaying(animIdle))
			animationPlayIdle();
	}
	
	public override void State_Walk()
	{
		if(lastState != currentState)
		{
            // The start point is only reset when coming from IDLE, so re-entering WALK from
            // another state keeps measuring from the earlier point.
            if (lastState == (int)enemyState.IDLE)
                startLocation = transform.position;
            
			animationPlayWalk();
			
			mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.TRANSITION);
			
				lastState = currentState; // MUST BE LAST
				
				if (Random.value < 0.5f)
					StartCoroutine(playDocSound((int)soundSlots_doc.LAUGH, 0.3f));
					else
					StartCoroutine(playDocSound((int)soundSlots_doc.GIGGLE, 0.3f));
		}

        // Example: with stepDistance 75 the boss walks until it is 75 units from startLocation,
        // then goes back to IDLE.
        if (Vector3.Distance(startLocation, transform.position) < stepDistance)
        {
            Vector3 forwardEnemy = transform.TransformDirection(Vector3.forward);
            controller.SimpleMove(moveSpeed * forwardEnemy);
        }
        else
            currentState = (int)enemyState.IDLE;
	}
	
	public override IEnumerator State_Intro()
	{
		if(lastState != currentState)
		{
			animationPlayIntro();
			// Turns the configured blend time into a countdown: a 3 second intro with blend 0.5
			// gives 2.5 seconds before IDLE is allowed.
			intro_blendTime = animation[animIntro].length - intro_blendTime;
			lastState = currentState; // MUST BE LAST
			yield return null; //Allow Animation to play once!
			mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.INTRO);
			StartCoroutine(playDocSound((int)soundSlots_doc.LAUGH, 2.5f));
		}
		
		intro_blendTime -= Time.deltaTime;
		introDelay -= Time.deltaTime;

		// Both countdowns must run out, so the longer of the two decides when the intro ends.
		if(intro_blendTime <= 0 && introDelay <= 0)
			currentState = (int)enemyState.IDLE;
	}
	
	public override void State_Dying()
	{
		if(lastState != currentState)
		{
			lastState = currentState; // MUST BE LAST
			
			mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.DEATH);
			
			mainloopScript.CompleteCurrentStage(true);
			
			StartCoroutine(playDocSound((int)soundSlots_doc.ANGRY, 0.5f));
		}
	}

	public override void TakeDamage(float damage, int damageType)
	{
		// The roar acts as a short invulnerable window.
		if(animation.IsPlaying(animRoar))
			return;
		
		base.TakeDamage(damage, damageType);
	}

	public virtual void animationPlayRoar()
	{
		animRoar = GetRandomAnim(anims_Roar);
		
		if (!string.IsNullOrEmpty(animRoar))
		{
			animation[animRoar].wrapMode = WrapMode.Once;
			animation.CrossFade(animRoar, 0.3f);
		}
	}
	
	public override void animationPlayIdle()
	{
		animIdle = GetRandomAnim(anims_Idle);
		
		if (!string.IsNullOrEmpty(animIdle))
		{
			animation[animIdle].wrapMode = WrapMode.Once;
			animation.CrossFade(animIdle, 0.3f);
		}
	}	
	
	public override void animationPlayWalk()
	{
		string animName = GetRandomAnim(anims_Walk);
		
		if (!string.IsNullOrEmpty(animName))
		{
			animation[animName].wrapMode = WrapMode.Loop;
			animation.CrossFade(animName, 1.5f);
		}
	}

	public override void animationPlayAttack()
	{
		animAttack = GetRandomAnim(anims_Attack);
		
		if (!string.IsNullOrEmpty(animAttack))
		{
			animation[animAttack].wrapMode = WrapMode.Once;
			animation.CrossFade(animAttack, 1.5f);
		}
	}
	
	public virtual IEnumerator playDocSound(int nSlot, float delay)
	{
		// A delay of zero or less plays the clip at once, without waiting a frame.
		if(delay > 0) yield return new WaitForSeconds(delay);
		fc_mainloop.InstanceScript.audioManager.PlaySound(docSounds.GetSoundPlayerSlot(nSlot));
	}
	
	public virtual void playDocSound(int nSlot)
	{
		fc_mainloop.InstanceScript.audioManager.PlaySound(docSounds.GetSoundPlayerSlot(nSlot));
	}

    public virtual void CallCameraShake()
    {
        // The camera is looked up by its object name on each call.
        GameObject tmpCamera = GameObject.Find("Camera Main");
		
		mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.DEATH_ALT);
        iTween.ShakePosition(tmpCamera, new Vector3(0, 5, 0), 0.5f);
    }

    public virtual IEnumerator CallCameraShakeRoar()
    {
        GameObject tmpCamera = GameObject.Find("Camera Main");
		mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_ALT);
		
		// The roar sound starts first; the stronger, longer shake follows 0.85 seconds later.
		yield return new WaitForSeconds(0.85f);
        iTween.ShakePosition(tmpCamera, new Vector3(0, 10, 0), 1.5f);
    }
}
