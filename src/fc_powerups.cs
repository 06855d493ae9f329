/*
 * Drives the drops left behind by kills: gold coins or one of four powerups. Powerup wraps one
 * powerup prefab; it copies the prefab's pref ID and upgradeSettings and keeps its upgrade level
 * in player prefs under that ID plus "_level". Powerups groups the four kinds, picks one with a
 * weighted roll and reports whether any is usable. fc_pickupManager is the entry point:
 * SelectPickup runs as a coroutine with a source type and a spawn point, and chooses between
 * GiveGold, GivePowerup or nothing, based on source type, a tutorial override and powerupChance.
 * Start calls Powerups.Init, which has to happen before any roll so each Powerup has its prefID
 * and level.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Powerup {
	public GameObject powerup;
	public bool ready = true;
	public bool active;
	public float weight = 1;
	
	private string prefID;
	public PowerupType type;
	public unlocklevel upgradeLevel;
	public int upgradeCap = 5;
	
	/// <summary>
	/// Six slots, filled by Init from indexes 0 to 5 of the prefab's fc_pickup_powerup array.
	/// </summary>
	internal float[] upgradeSettings = new float[6];
	public virtual void Init() {
		fc_pickup_powerup powerupScript = (fc_pickup_powerup)powerup.GetComponent(typeof(fc_pickup_powerup));
		prefID = powerupScript.prefID;
		// copy prefs to array
  		for(var i = 0; i < 6; i++) {
  			upgradeSettings[i] = powerupScript.upgradeSettings[i];
     	}
		// The inspector level is written only when no saved level exists, so on the following
		// UpdateStatus a saved level always takes precedence over the serialized upgradeLevel.
		if(!PlayerPrefs.HasKey(prefID + "_level")) {
			global.SetAllPrefs(prefID + "_level", (int)upgradeLevel);
		}
		UpdateStatus();
	}
	public virtual void UpdateStatus() {
		upgradeLevel = (unlocklevel)(PlayerPrefs.GetInt(prefID + "_level"));
	}
	public virtual void Upgrade(int level) {
		// Applies only when the current level is above STORE_UNLOCKED and
		// global.GetUnlockLevelSlot of it is below upgradeCap; otherwise the call does nothing.
		// The level argument is stored as given.
		if(upgradeLevel > unlocklevel.STORE_UNLOCKED && global.GetUnlockLevelSlot((int)upgradeLevel) < upgradeCap ) {
			upgradeLevel = (unlocklevel)level;
			global.SetAllPrefs(prefID + "_level", (int)upgradeLevel);
		}
	}
	public virtual void Unlock() {
		// Raises any level below OWNED_LEVEL_0 to it and saves; a level at or above it is left
		// unchanged.
		if(upgradeLevel < unlocklevel.OWNED_LEVEL_0) {
			upgradeLevel = unlocklevel.OWNED_LEVEL_0;
			global.SetAllPrefs(prefID + "_level", (int)upgradeLevel);
		}
	}
}

[Serializable]
public class Powerups {
	public Powerup CoinBoost;
	public Powerup BonusCoins;
	public Powerup cooldownBoost;
	public Powerup attackBoost;
	
	private float TotalWeight;
	
	public virtual void Init() {
		CoinBoost.Init();
		BonusCoins.Init();
		attackBoost.Init();
		cooldownBoost.Init();
	}
	
	/// <summary>
	/// One step of the weighted walk: this powerup's band runs from currentWeight up to
	/// currentWeight + weight. If randomWeight is at or below the band's top, this powerup is the
	/// pick, yet NULL comes back instead of its type when it is not ready or its level is not above
	/// STORE_UNLOCKED. NEXT tells the caller to try the next band.
	/// </summary>
	public virtual PowerupType CheckForPowerUpSpawn(Powerup currentPowerup, float currentWeight, float randomWeight) {
		PowerupType roll;
		if(currentWeight + currentPowerup.weight >= randomWeight) {
			if(currentPowerup.ready && currentPowerup.upgradeLevel > unlocklevel.STORE_UNLOCKED) {
				roll = currentPowerup.type;
			}
			else {
				global.DebugLog("Skipped locked or busy spawn for powerup: "+currentPowerup.powerup.name, (int)debugLog.PICKUPS);
				roll = PowerupType.NULL;
			}
		}
		else {
			roll = PowerupType.NEXT;
		}
		return roll;
	}
	
	public virtual PowerupType GetWeightedRandom () {
	   TotalWeight = (CoinBoost.weight + BonusCoins.weight + cooldownBoost.weight + attackBoost.weight);
	   float currentWeight = 0f;

	   // Example with weights 1, 1, 2, 1: the total is 5, and a roll of 2.5 passes CoinBoost (top
	   // 1) and BonusCoins (top 2) and lands on cooldownBoost (top 4). Bands are checked in the
	   // order CoinBoost, BonusCoins, cooldownBoost, attackBoost, and an unusable pick makes this
	   // method return NULL.
	   float randomWeight = UnityEngine.Random.Range(0f, TotalWeight);
		PowerupType roll;
		
		// check each powerup for success --> roll again if fail.
	   roll = CheckForPowerUpSpawn (CoinBoost, currentWeight, randomWeight);
	   if(roll != PowerupType.NEXT) { return roll; }
	 	currentWeight += CoinBoost.weight;

	   roll = CheckForPowerUpSpawn (BonusCoins, currentWeight, randomWeight);
	   if(roll != PowerupType.NEXT) { return roll; }
		currentWeight += BonusCoins.weight;
		
	   roll = CheckForPowerUpSpawn (cooldownBoost, currentWeight, randomWeight);
	   if(roll != PowerupType.NEXT) { return roll; }
		currentWeight += cooldownBoost.weight;
		
	   roll = CheckForPowerUpSpawn (attackBoost, currentWeight, randomWeight);
	   if(roll != PowerupType.NEXT) { return roll; }
		
		// Reached only if randomWeight lies above the top of the last band.
		global.DebugLog("ERROR: GetWeightedRandom tried to return NEXT", (int)debugLog.PICKUPS);
		return PowerupType.NULL;
	}
	
	public virtual bool IsReady() {
		// && binds tighter than ||, so this is true when at least one of the four is both ready
		// and above STORE_UNLOCKED.
		return CoinBoost.ready && CoinBoost.upgradeLevel > unlocklevel.STORE_UNLOCKED || BonusCoins.ready && BonusCoins.upgradeLevel > unlocklevel.STORE_UNLOCKED || cooldownBoost.ready && cooldownBoost.upgradeLevel > unlocklevel.STORE_UNLOCKED || attackBoost.ready && attackBoost.upgradeLevel > unlocklevel.STORE_UNLOCKED; 
	}
	
	public virtual void UpdatePowerupStatus() {
		CoinBoost.UpdateStatus();
		BonusCoins.UpdateStatus();
		cooldownBoost.UpdateStatus();
		attackBoost.UpdateStatus();
	}
}

[Serializable]
public class fc_pickupManager : MonoBehaviour {
	
	public int gold_bonus = 5;		//gold from a bonus pickup placed in a level
	public int gold_mob = 10;		//gold from individual mobs
	public int gold_tough = 25;		//gold from tough enemy kill
	public int gold_heavy = 50;		//gold from heavy enemy kill
	public int gold_boss = 200;		//gold from boss killed

	public GameObject pickup_coin;	//holds our coin prefab
	
	/// <summary>
	/// MONSTER locations use no location multiplier; the hard locations apply goldMult_hard on top
	/// of their location's multiplier.
	/// </summary>
	internal float goldMult_jungle = 1.2f;		//multipliers for each location.
	internal float goldMult_robot = 1.4f;
	internal float goldMult_hard = 1.5f;
	
	public float powerupChance = 0.2f;
	private bool bPowerups_Ready = true;

	public Powerups Powerups;
	
	public int tutorialOverride = 0;

	internal fc_mainloop mainloopScript;
	[NonSerialized]
	public static int POWERUP_COINBOOST;
	
	public virtual void Awake() {
		// mainloopScript is taken from this same GameObject, so this manager has to sit beside
		// fc_mainloop; GiveGold and GivePowerup depend on it.
		this.mainloopScript = (fc_mainloop)this.gameObject.GetComponent(typeof(fc_mainloop));
	}
	public virtual void Start() {
		Powerups.Init();
	}
	
	public virtual void Update () {
	}
	
	//first check the source of the death
	public virtual IEnumerator SelectPickup(int sourceType, Vector3 spawnLocation) {

		// A random wait of up to 0.25 s spreads out drops from kills that happen in the same
		// frame.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.25f));
		// The spawn height is forced to 60 whatever height the caller passed.
		spawnLocation.y = 60; //helps test fx... in stage
		
		//since mobs and enemies can all give powerups, we must check if we have any in the level already
		//if no powerups are availible do not perform this function
		// to stop against power up spam
		if(sourceType == (int)pickupSourceType.MOB || sourceType == (int)pickupSourceType.TOUGH || sourceType == (int)pickupSourceType.HEAVY) {
			// Recomputed on each call from Powerups.IsReady, so it follows changes in ready state
			// and upgrade level.
			bPowerups_Ready = false;
			if(Powerups.IsReady()) {
				bPowerups_Ready = true;
			}
			
			// Any value above 0 replaces the random roll; values above 5 match no branch and drop
			// nothing.
			if(tutorialOverride > 0) {		//spawns override powerup.
				if(tutorialOverride == 1) {
					GiveGold( sourceType, spawnLocation );
				}

				else if(tutorialOverride == 2) {
					GivePowerup( PowerupType.BONUSCOINS, spawnLocation );
				}
				
				else if(tutorialOverride == 3) {
					if(Powerups.CoinBoost.ready) {
						GivePowerup( PowerupType.COINBOOST, spawnLocation );
					} 
					else {
						GiveGold( sourceType, spawnLocation );
					}
				}
				
				else if(tutorialOverride == 4) {
					GivePowerup( PowerupType.ATTACKBOOST, spawnLocation );
				}
				
				else if(tutorialOverride == 5) {
					GivePowerup( PowerupType.COOLDOWNBOOST, spawnLocation );
				}
				
			}
			else if(UnityEngine.Random.Range(0.0f, 1.0f) <= powerupChance){
				PowerupType roll = bPowerups_Ready ? Powerups.GetWeightedRandom() : PowerupType.NULL;
				if(roll != PowerupType.NULL)
					GivePowerup( roll, spawnLocation );
				else if(bPowerups_Ready)
					GiveGold( sourceType, spawnLocation );
				else
					global.DebugLog("no powerup ready", (int)debugLog.PICKUPS);
			} else {
				GiveGold( sourceType, spawnLocation ); 
			}
		} else if(sourceType == (int)pickupSourceType.BOSS) { 
			// Boss kills always drop gold; any other source, such as BONUS, drops nothing through
			// this method.
			GiveGold( sourceType, spawnLocation );
		}
	}
	
	//this is our default behavior and the default gold settings
	public virtual void GiveGold(int sourceType, Vector3 spawnLocation) {
		int gold = 0;
		switch(sourceType) {
			case (int)pickupSourceType.MOB:
				gold = gold_mob;
				mainloopScript.PlayPickupSound(pickupSound.GOLD_SMALL);
				break;
			case (int)pickupSourceType.TOUGH:
				mainloopScript.PlayPickupSound(pickupSound.GOLD_MEDIUM);
				gold = gold_tough;
				break;
			case (int)pickupSourceType.HEAVY:
				mainloopScript.PlayPickupSound(pickupSound.GOLD_LARGE);
				gold = gold_heavy;
				break;
			case (int)pickupSourceType.BOSS:
				mainloopScript.PlayPickupSound(pickupSound.GOLD_LARGE);
				gold = gold_boss;
				break;
			case (int)pickupSourceType.BONUS:
				gold = gold_bonus;
				mainloopScript.PlayPickupSound(pickupSound.GOLD_SMALL);
				break;
			default:
				break;
		}
		
		//multiplies gold by difficulty multiplier.
		switch(mainloopScript.currentStageScript.locationType) {
		case location.JUNGLE:
			gold = Mathf.CeilToInt(gold * goldMult_jungle);
			break;
		case location.ROBOT:
			gold = Mathf.CeilToInt(gold * goldMult_robot);
			break;
		case location.MONSTER:
			break;
		case location.JUNGLE_HARD:
			// CeilToInt rounds fractions up: a BONUS coin (5) in MONSTER_HARD gives ceil(5 × 1.5)
			// = 8, and a MOB coin (10) there gives 15, which PREMIUM_MODE then doubles to 30.
			gold = Mathf.CeilToInt((gold * goldMult_jungle) * goldMult_hard);
			break;
		case location.ROBOT_HARD:
			gold = Mathf.CeilToInt((gold * goldMult_robot) * goldMult_hard);
			break;
		case location.MONSTER_HARD:
			gold = Mathf.CeilToInt(gold * goldMult_hard);
			break;
		}
		if(global.PREMIUM_MODE) {
			gold *= 2;
		}
		
		if(pickup_coin != null) {
			GameObject coin_go = (GameObject)Instantiate(pickup_coin, spawnLocation, Quaternion.identity);
			// Overwrites the gold value the coin prefab carries with the amount computed above.
			fc_pickup coinScript = (fc_pickup)coin_go.GetComponent("fc_pickup"); //sets global gold value for the coin prefab
			coinScript.gold = gold;
			//now the script is set we can launch the coin.
			//with ForceMode.Impulse we get instant force applied in a particular direction
			coin_go.rigidbody.AddForce(transform.up*200, ForceMode.Impulse);
		}
	}
	
   public virtual void GivePowerup(PowerupType powerupType, Vector3 spawnLocation) {
   	mainloopScript.PlayPickupSound( pickupSound.POWERUP_DROPPED);
      GameObject powerup = null;
		switch(powerupType) {
			case PowerupType.COINBOOST:
        			powerup = (GameObject)Instantiate(Powerups.CoinBoost.powerup, spawnLocation, Quaternion.identity);
				break;
			case PowerupType.BONUSCOINS:
					global.DebugLog("BONUS COINS", (int)debugLog.PICKUPS);
        			powerup = (GameObject)Instantiate(Powerups.BonusCoins.powerup, spawnLocation, Quaternion.identity);
				break;
			case PowerupType.ATTACKBOOST:
					global.DebugLog("Attack Boost", (int)debugLog.PICKUPS);
					powerup = (GameObject)Instantiate(Powerups.attackBoost.powerup, spawnLocation, Quaternion.identity);
				break;
			case PowerupType.COOLDOWNBOOST:
					global.DebugLog("Cooldown Boost", (int)debugLog.PICKUPS);
					powerup = (GameObject)Instantiate(Powerups.cooldownBoost.powerup, spawnLocation, Quaternion.identity);
				break;
		}
		// this same physics code is used for the gold coin spawn
		if(powerup != null) {
			// Powerups get half the coin's impulse (100 against 200) along this object's up axis;
			// an unlisted type spawns nothing, but the drop sound has already played.
			powerup.rigidbody.AddForce(transform.up*100, ForceMode.Impulse);
		}
	}
	
	public virtual void UpdatePowerupStatus() {
		//update all offline upgrades that were upgraded while playing online
		global.SyncServerPref_UnlockedUpgrade("powerup_coinboost");
		global.SyncServerPref_UnlockedUpgrade("powerup_bonuscoins");
		global.SyncServerPref_UnlockedUpgrade("powerup_attack");
		global.SyncServerPref_UnlockedUpgrade("powerup_cooldown");
		
		// The server sync runs first, so UpdateStatus reads whatever levels the sync left in
		// player prefs.
		Powerups.UpdatePowerupStatus();
	}
		
	public virtual void CancelPlayerCooldowns() {
		mainloopScript.character1Script.CancelCooldowns();
		mainloopScript.character2Script.CancelCooldowns();
	}
	
	/// <summary>
	/// Ends with all four powerups ready and inactive.
	/// </summary>
	public virtual void ResetPowerups() {
		Powerups.BonusCoins.active = false;
		Powerups.BonusCoins.ready = true;
		mainloopScript.UIScriptManager.HudPowerup_Off(PowerupType.COINBOOST);
		
		Powerups.CoinBoost.active = false;
		Powerups.CoinBoost.ready = true;
		mainloopScript.UIScriptManager.HudPowerup_Off(PowerupType.ATTACKBOOST);
		
		Powerups.attackBoost.active = false;
		Powerups.attackBoost.ready = true;
		mainloopScript.UIScriptManager.HudPowerup_Off(PowerupType.COOLDOWNBOOST);
		
		Powerups.cooldownBoost.active = false;
		Powerups.cooldownBoost.ready = true;
		
	}	
}
