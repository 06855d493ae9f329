/*
 * Base for timed powerup pickups, whose subclasses fill four hooks: Setup on spawn, StartPowerup
 * on collection, EndPowerup after powerupDuration, and Cleanup when an uncollected powerup
 * expires. Update watches the lifetime and starts the expiry once. Collecting sets bPowerupActive,
 * which stops the expiry from destroying the object while the effect runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_pickup_powerup : fc_pickup
{
    public float powerupDuration;
    private float startTime;
    private bool bPowerupActive;
    public string prefID;
    public float[] upgradeSettings = new float[6];
	internal bool powerupDestroyStarted;

    public override void Awake()
    {
        base.Awake();
        Setup();
        startTime = Time.timeSinceLevelLoad;
    }

	public override void Update()
    {
        base.Update();
        // Starts expiry 0.5s before timeToLive, and powerupDestroyStarted keeps it from starting
        // again on later frames.
        if (!bPowerupActive && !powerupDestroyStarted && startTime + timeToLive - 0.5f <= Time.timeSinceLevelLoad)
        {
			powerupDestroyStarted = true;
			StartCoroutine( TimeoutDestroy( ) );
        }
    }
	
	public virtual IEnumerator TimeoutDestroy()
	{
		destroyFx = (GameObject)Instantiate( missedPickupFxGO, myTransform.position + fxOffset, gameObject.transform.rotation );
		destroyFx.transform.parent = myTransform;
		
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.POWERUP_MISSED);
		
		yield return new WaitForSeconds (0.5f);
		// If the powerup was collected during the half-second wait, Pickup handles destruction
		// instead.
		if (!bPowerupActive)
		{
			Cleanup();
			global.DebugLog("DESTROYED!", (int)debugLog.PICKUPS);
			destroyFx.transform.parent = null;
			Destroy(gameObject);
		}
	}
	
    public override IEnumerator Pickup()
    {
        bPowerupActive = true;
        StartCoroutine( base.Pickup() );

        if (destroyFx != null) Destroy( destroyFx );
		
        // StartPowerup runs before powerupDuration is read, so a subclass may set the duration
        // there; a duration of 0 ends the effect in the same step.
        StartPowerup();
        renderer.enabled = false;
        collider.enabled = false;
        if (powerupDuration > 0) yield return new WaitForSeconds ( powerupDuration );
        EndPowerup();
        Destroy ( gameObject );
    }

    public virtual void Setup()
    {
    }
	
	public virtual void Cleanup()
	{
	}
	
	public virtual void StartPowerup()
	{
	}
	
	public virtual void EndPowerup()
	{
	}
}
