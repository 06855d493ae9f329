/*
 * Manages two consumable one-shot abilities, a guardian and a defense, whose stock counts live in
 * player prefs under each ID plus "_quantity". UpdateStatus loads the counts; StartOneshot
 * dispatches to StartGuardian or StartDefense, which each spend one unit and write the new count
 * back. The guardian works in two steps: StartGuardian arms it and shows its UI, and the
 * ActivateGuardian coroutine later spawns it at the second fort piece and resets the fort half a
 * second afterwards. Cleanup disarms an unused guardian and, in a coroutine, destroys every object
 * still tagged "Defense Shield".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class fc_oneshotmanager : MonoBehaviour {

	internal bool guardianActive = false;
	internal bool defenseActive = false;

	/// <summary>
	/// Counts cached by UpdateStatus; OneshotsAvailible and both Start methods work from these, so
	/// UpdateStatus has to run before they reflect saved stock.
	/// </summary>
	internal int guardianAvailible;
	internal int defenseAvailible;

	public string guardianID;
	public GameObject guardianPrefab;
	
	public string defenseID;
	public GameObject[] defenseLocations;		//locations in worldspace for to spawn prefab 
	public GameObject defensePrefab;
	
	public fc_ui UIManagerScript;

	public virtual void Start() {
	}
	public virtual void Update() {
	}
	public virtual void UpdateStatus() {
		guardianAvailible = PlayerPrefs.GetInt(guardianID + "_quantity");
		defenseAvailible = PlayerPrefs.GetInt(defenseID + "_quantity");
	}
	public virtual bool OneshotsAvailible() {
		return guardianAvailible != 0 || defenseAvailible != 0;
	}
	
	public virtual void StartOneshot(int oneshot) {
		switch(oneshot) {
			case (int)oneshotType.DEFENSE:
				StartDefense();
				break;
			case (int)oneshotType.GUARDIAN:
				StartGuardian();
				break;
		}
	}
	public virtual void StartGuardian() {
		// While armed, a repeat call neither spends another unit nor replays the sound.
		if(!guardianActive) {
			guardianActive = true;
			// The count stops at zero, so starting with no stock still arms the guardian and
			// writes 0 back.
			if(guardianAvailible != 0) {
				guardianAvailible--;
			}
			else {
				guardianAvailible = 0;
			}
			global.SetAllPrefs(guardianID + "_quantity", guardianAvailible);

			UIManagerScript.FortGuardianUI_On();

			fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.ONESHOT_GUARDIAN_ON);
		}
	}
	public virtual IEnumerator ActivateGuardian() {
		if(guardianActive) {
			guardianActive = false;
			UIManagerScript.FortGuardianUI_Off();
			
	    	// guardian spawned at position of fort piece we clicked on...
	    	if(fc_mainloop.InstanceScript.fortpieces.Length > 1) {
				// Only index 1 of fortpieces is used; when it is null the spawn is skipped but the
				// triggered sound still plays.
				if(fc_mainloop.InstanceScript.fortpieces[1] != null) {
	    			Instantiate( guardianPrefab, fc_mainloop.InstanceScript.fortpieces[1].transform.position, Quaternion.identity );
				}
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.ONESHOT_GUARDIAN_TRIGGERED);
	    	}

	    	// The fort is reset half a second after triggering, even when nothing was spawned.
	    	yield return new WaitForSeconds(0.5f);
    		fc_mainloop.InstanceScript.ResetFort();
		}
	}
	/// <summary>
	/// Disarms without spawning anything, but plays the same triggered sound and resets the fort;
	/// the unit taken in StartGuardian stays spent.
	/// </summary>
	public virtual void CleanupGuardian() {
		if(guardianActive) {
			guardianActive = false;
			fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.ONESHOT_GUARDIAN_TRIGGERED);
			UIManagerScript.FortGuardianUI_Off();
			fc_mainloop.InstanceScript.ResetFort();
		}
	}

	public virtual void StartDefense() {
		// There is no armed check here: each call spends a unit and spawns a full new set of
		// prefabs.
		defenseActive = true;
		if(defenseAvailible != 0) {
			defenseAvailible--;
		}
		else {
			defenseAvailible = 0;
		}
		global.SetAllPrefs(defenseID + "_quantity", defenseAvailible);
		
    	// Instantiate defense prefab in each position. Prefab moves along path and is destroyed.
		fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.ONESHOT_DEFENSE_ON);
		// One prefab per entry in defenseLocations; an empty array spawns nothing.
		for(var i = 0; i < defenseLocations.Length; i++) {
			Instantiate(defensePrefab, defenseLocations[i].transform.position, Quaternion.identity);
		}
	}
	public virtual IEnumerator CleanupDefense() {
		if(defenseActive) {
			defenseActive = false;
			GameObject[] defenseShieldRemaining = GameObject.FindGameObjectsWithTag("Defense Shield");
			fc_fortpiece defenseShieldScript = null;  
			foreach(GameObject defenseShield in defenseShieldRemaining) {
				// Each shield takes 9999 damage through its own fc_fortpiece coroutine, with a
				// 0.15 s wait after each, so four shields take 0.6 s to get through.
				defenseShieldScript = (fc_fortpiece)defenseShield.GetComponent(typeof(fc_fortpiece));
				defenseShieldScript.StartCoroutine(defenseShieldScript.TakeSimpleDamage(9999));
				yield return new WaitForSeconds(0.15f);
			}
		}
	}
	public virtual void Cleanup() {
		CleanupGuardian();
		// CleanupDefense yields between shields, so it runs as a coroutine, while CleanupGuardian
		// finishes at once.
		StartCoroutine(CleanupDefense());
	}
}
