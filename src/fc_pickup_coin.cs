/*
 * Coin pickup that pays gold when collected, or removes itself once its lifetime runs out. Awake
 * starts the expiry timer; Pickup adds gold, scaled by the coin boost when that boost is active,
 * then destroys the coin.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_pickup_coin : fc_pickup
{
	public override void Awake()
	{
		base.Awake ();
		StartCoroutine( TimeoutDestroy() );
	}
	
	public virtual IEnumerator TimeoutDestroy()
	{
		// The missed effect and sound start 0.5s before timeToLive ends: with a timeToLive of 10,
		// they start at 9.5s and the coin is destroyed at 10s.
		yield return new WaitForSeconds (timeToLive - 0.5f);
		destroyFx = (GameObject)Instantiate( missedPickupFxGO, myTransform.position + fxOffset, gameObject.transform.rotation );
		destroyFx.transform.parent = myTransform;
		
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.GOLD_MISSED);
		
		yield return new WaitForSeconds (0.5f);
		// Unparented so that destroying the coin does not take the effect with it.
		destroyFx.transform.parent = null;
		
		Destroy(gameObject);
	}

	public override IEnumerator Pickup()
	{
        if( pickupManager.Powerups.CoinBoost.active ) gold = (int)( gold * pickupManager.Powerups.CoinBoost.upgradeSettings[ global.GetUnlockLevelSlot((int)pickupManager.Powerups.CoinBoost.upgradeLevel) ] );
        statTracker.AddGold( gold );
        StartCoroutine ( base.Pickup() );
        global.DebugLog("picked up "+this.name+" and got "+gold+" gold", (int)debugLog.PICKUPS);
		
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.COIN_DROPPED);
		
		Destroy( gameObject );
		return new object[0].GetEnumerator();
	}
}
