using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class fc_pickup : MonoBehaviour {
	
	public int gold;				//total gold to give
	public float timeToLive;		//we want to destroy the coin after it has been sitting around to long.

	public float spin;
	protected fc_pickupManager pickupManager;		//called a lot from our coins
	protected fc_statTracker statTracker;
	
	public bool bPickedUp;			//bool check to make sure coin has been picked up
	
	internal GameObject destroyFx;
	
	internal Transform myTransform;
	
	public GameObject pickedFxGO;
	public GameObject missedPickupFxGO;
	
	public Vector3 fxOffset;
	
	public fc_pickup() {
		gold = 10;
		timeToLive = 5;

		spin = 720;
	}
	public virtual void Awake() {
		// Awake reads the main loop instance, so it must exist before any pickup awakes.
		pickupManager = fc_mainloop.InstanceScript.pickupManager;
		statTracker = fc_mainloop.InstanceScript.statTracker;
		myTransform = transform;
	}
	public virtual void AddGold() {
	}
	public virtual void Update() {
		// spin is degrees per second around Y; 720 gives two turns each second.
		transform.Rotate(0, spin*Time.deltaTime, 0);
	}

	/// <summary>
	/// Runs as a coroutine but finishes in its first step.
	/// </summary>
	public virtual IEnumerator Pickup() {
		if(pickedFxGO) {
			Instantiate(pickedFxGO, myTransform.position + fxOffset, Quaternion.identity);
		}
		bPickedUp = true;
		
		yield break;
	}
}
