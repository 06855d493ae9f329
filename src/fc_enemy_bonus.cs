/*
 * Runs a bonus enemy that alternates between walking forward and idling for randomized durations,
 * dropping gold each time it starts to idle, and keeps a star UI marker hovering above it on
 * screen. Awake creates the star under the UI camera, and Update moves it every frame until the
 * enemy reaches the NONE state. The state methods share a pattern: an entry block runs once when
 * currentState differs from lastState, then per-frame code counts time or checks animation.
 * Entering Transition plays an outro, removes the star and deletes the enemy once the outro stops;
 * DeathPickupDrop also removes the star after its gold drops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_enemy_bonus : fc_enemy
{
	public float timeToWalk = 1f;
	public float timeToWalk_randomOffset;
	public float timeToIdle = 0.5f;
	public float timeToIdle_randomOffset;

	private float timeSinceLastWalk;
	private float timeSinceLastIdle;

	private float currentTimeToWalk;
	private float currentTimeToIdle;

	public GameObject[] moveTargets;

	public GameObject		StarUIGO;
	internal GameObject     StarUIGOPointer;
    internal Vector3       interStarPosition = Vector3.zero;

    private GameObject uiCameraStar;
    private GameObject mainCameraStar;
	
	internal UIButton StarSprite;
    internal FadeSprite StarFadeSprite;
    public string animOutro;
    
	public override void Awake()
	{
		// Set before base.Awake so the base setup already sees the enemy as scripted.
		scriptedBehavior = true;
		
       	base.Awake();
		
		// The star starts 10 units in front of the UI camera; UpdateStarUIScreenPlacement
		// repositions it each frame.
		StarUIGOPointer = (GameObject)Instantiate(StarUIGO, uiCamera.gameObject.transform.position + Vector3.forward * 10,  uiCamera.gameObject.transform.rotation);
		
		StarSprite = StarUIGOPointer.GetComponent(typeof(UIButton)) as UIButton;
        StarFadeSprite = FadeSprite.Do(StarSprite, EZAnimation.ANIM_MODE.By, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1),
            EZAnimation.linear, 0.5f, 0, null, null);
        StarFadeSprite.pingPong = false;
	}
	
	public override void State_Walk()
	{
		if(lastState != currentState)
		{	
			animationPlayWalk();
			
			timeSinceLastIdle = 0;
			
			// Example: timeToWalk 1 and offset 1.5 gives a value from -0.5 to 2.5; any result at
			// or below zero falls back to plain timeToWalk. The walk timer is timeSinceLastIdle.
			currentTimeToWalk = timeToWalk + Random.Range(-timeToWalk_randomOffset, timeToWalk_randomOffset);
			
			if(currentTimeToWalk <= 0)
				currentTimeToWalk = timeToWalk;
			
            lastState = currentState; // MUST BE LAST
		}
		
		// Moves along the enemy's own facing until the chosen duration passes, then switches to
		// IDLE.
		if(timeSinceLastIdle < currentTimeToWalk)
		{
			timeSinceLastIdle += Time.deltaTime;
			
			Vector3 forwardEnemy = transform.TransformDirection(Vector3.forward);
        	controller.SimpleMove(moveSpeed * forwardEnemy);
		}
		else
			currentState = (int)enemyState.IDLE;
	}
	
	public override void State_Idle()
	{
		if(lastState != currentState)
		{
			animationPlayIdle();
			
			timeSinceLastWalk = 0;
			
			currentTimeToIdle = timeToIdle + Random.Range(-timeToIdle_randomOffset, timeToIdle_randomOffset);
			
			if(currentTimeToIdle <= 0)
				currentTimeToIdle = timeToIdle;
			
			
			// Runs once per idle entry, so each walk-idle cycle drops 4 gold.
			pickupManager.GiveGold(4, transform.position);
			
			lastState = currentState; // MUST BE LAST
		}
		
		if(timeSinceLastWalk < currentTimeToIdle)
			timeSinceLastWalk += Time.deltaTime;
		else
		{
			currentState = (int)enemyState.WALK;
		}
	}
	
	public override void State_Transition()
	{
		if(lastState != currentState)
		{
			// Collisions and the collider are turned off first so the enemy cannot be hit while
			// the outro plays.
			controller.detectCollisions = false;
			collider.enabled = false;
			animationPlayOutro();
			lastState = currentState; // MUST BE LAST
		}
		
		// Checked every frame after entry; once the outro stops, the state goes to NONE, which
		// also stops the star updates in Update.
		if(!animation.IsPlaying(animOutro))
		{
			currentState = (int)enemyState.NONE;
			DeleteMe();
		}
	}

    /// <summary>
    /// Drops three rounds of 4 gold, 0.2 seconds apart, then removes the star marker.
    /// </summary>
    public override IEnumerator DeathPickupDrop()
	{
		pickupManager.GiveGold(4, transform.position);
		yield return new WaitForSeconds(0.2f);
		pickupManager.GiveGold(4, transform.position);
        yield return new WaitForSeconds(0.2f);
		pickupManager.GiveGold(4, transform.position);
		
		Destroy(StarUIGOPointer);
    }
    
    public virtual void animationPlayOutro()
	{
		if (!string.IsNullOrEmpty(animOutro))
		{
			animation[animOutro].wrapMode = WrapMode.Once;
			animation.CrossFade(animOutro, 0.1f);
			Destroy(StarUIGOPointer);
		}
	}
	
	public override void animationPlayWalk()
	{
		string animName = GetRandomAnim(anims_Walk);
		
		if (!string.IsNullOrEmpty(animName))
		{
			// A random start point keeps several bonus enemies from walking in step.
			animation[animName].normalizedTime = Random.Range(0.0f,1.0f);
			animation[animName].wrapMode = WrapMode.Loop;
			animation.CrossFade(animName, 0.1f);
		}
	}
	
	public override void animationPlayIdle()
	{
		string animName = GetRandomAnim(anims_Idle);
		
		if (!string.IsNullOrEmpty(animName))
		{
			animation[animName].wrapMode = WrapMode.Loop;
			animation.CrossFade(animName, 0.1f);
		}
	}
	
	public override void Update()
	{
		base.Update();
        
        if(currentState != (int)enemyState.NONE)
        {
            UpdateStarUIScreenPlacement();
        }
	}
	
	public virtual void UpdateStarUIScreenPlacement()
	{
		if(StarUIGOPointer)
		{
		    // Projects a point 80 units above the enemy through the main camera to screen space,
		    // then back into world space through the UI camera; the screen z, the distance from
		    // the main camera, is reused as the UI depth.
		    interStarPosition = mainCamera.camera.WorldToScreenPoint(gameObject.transform.position + (Vector3.up * 80));
		    StarUIGOPointer.transform.position = uiCamera.camera.ScreenToWorldPoint(interStarPosition);	
		}
	}
}
