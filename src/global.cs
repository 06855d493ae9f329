using UnityEngine;
using System;

public class global : MonoBehaviour
{
   

    [NonSerialized]
    public static bool		PREMIUM_MODE 		= false;    //tells game to lock the full version of content			
	
	[NonSerialized]
	public static bool		USE_GREE_PURCHASE	= false;	//use GREE for purchases	

	//VERSION
    [NonSerialized]
	public static string	VERSION_NUMBER		= "5.5";	//current version of game

    //AUDIO
    [NonSerialized]
    public static float AUDIO_SFX_DEFAULT   = 0.75f; //default sound effects volume

	//BONUS COINS
    [NonSerialized]
	public static int 		BONUS_FORT_PERFECT	= 250;			//coins rewarded for building a perfect fort	

    [NonSerialized]
	public static float 	BONUS_FORT_HEALTH	= .5f;			//percentage of fort destroyed to lose out on the bonus	
	
	[NonSerialized]
	public static int		BONUS_TIME			= 2;			//coins that can be earned per level complete based on total time	

    //LOCATION NAMES
    //location id's to use at the class level
    [NonSerialized]
    public static string jungleID               = "lr";         //id that goes with most jungle options
    [NonSerialized]
    public static string robotID                = "ga";         //id that goes with most robot options
    [NonSerialized]
    public static string monsterID              = "ml";         //id that goes with most monster options
                                                            
    //hard location id's to use at the class level
    [NonSerialized]           
    public static string jungleHardID           = "lr_hard";    //id that goes with most hard stuff     
                                                                
    [NonSerialized]                                             
    public static string robotHardID            = "ga_hard";    //id that goes with most hard stuff     
                                                                
    [NonSerialized]                                             
    public static string monsterHardID          = "ml_hard";    //id that goes with most hard stuff     
    

    //SETTINGS OPTIONS
    [NonSerialized]
    public static bool greeActive               = true;         //gree is turned on/off


    //COIN VALUES
    [NonSerialized]
    public static int coinValue_01             = 3000;     
    
    [NonSerialized]
    public static int coinValue_02             = 17000;    
   
    [NonSerialized]
    public static int coinValue_03             = 42000;    
    
    [NonSerialized]
    public static int coinValue_04             = 100000;   
                                                             
    [NonSerialized]
    public static int coinValue_05             = 165000;   
                                                            
    [NonSerialized]
    public static int coinValue_06             = 335000;   

    //GREE LEADERBOARD NAME
    [NonSerialized]
    public static string gree_leaderboards      = "YOUR_GREE_LEADERBOARD_ID";
    [NonSerialized]
    public static string gree_appId             = "YOUR_GREE_APP_ID";


    //SPEED UP THE PROTOTYPING
    //CONTROLS
    [NonSerialized]
    public static bool SKIP_TESTING_OPTIONS = true;     //skips the testing options

    //GREE
    [NonSerialized]
    public static bool SKIP_LEADERBOARDS = true;        //skip asking about posting scores to leaderboard

    //Debugging
    [NonSerialized]
    public static debugLog debugLogState = debugLog.OFF; //debug log filter, OFF suppresses filtered logging

    
    /// <summary>
    /// Maps a location to the ID that prefixes its saved keys (ID + "_progression", ID + "_level").
    /// A location with no case returns null. Changing an ID renames those keys, so saves made under
    /// the old one no longer match.
    /// </summary>
    public static string GetLocationID(location locationType){
		
		string locationTypeID = null;
		
		switch (locationType){
		case location.JUNGLE:
			locationTypeID = jungleID;
			break; 
		
		case location.ROBOT:
			locationTypeID = robotID;
			break;
		
		case location.MONSTER:
			locationTypeID = monsterID;
			break;	
		
		case location.JUNGLE_HARD:
			locationTypeID = jungleHardID;
			break; 
		
		case location.ROBOT_HARD:
			locationTypeID = robotHardID;
			break;
		
		case location.MONSTER_HARD:
			locationTypeID = monsterHardID;
			break;
		}
		
		return locationTypeID;
	}


    /// <summary>
    /// Maps an upgrade level to the slot that weapons use to index their per-level arrays. Levels 3
    /// to 7 give slots 1 to 5, so level 5 gives slot 3. Every other level gives 0, including 0 to 2
    /// and anything above 7.
    /// </summary>
    public static int GetUnlockLevelSlot(int level)
    {
        int slot_level = 0;

        switch (level)
        {
            case 3:
                slot_level = 1;
                break;
            case 4:
                slot_level = 2;
                break;
            case 5:
                slot_level = 3;
                break;
            case 6:
                slot_level = 4;
                break;
            case 7:
                slot_level = 5;
                break;
        }

        return slot_level;
    }


	
	/// <summary>
	/// Any positive stored value reads as true. Zero, negatives and a missing key read as false,
	/// since PlayerPrefs.GetInt returns 0 for a key it lacks.
	/// </summary>
	public static bool QueryServerBool(string serverPref){
		
		//would be used to return a boolean from a server (it's PlayerPrefs now) based on a string as a key to look up a value from. 
		
		int pref = PlayerPrefs.GetInt(serverPref);
		
		
		bool serverBool = false;
		if (pref > 0) 
			serverBool = true;
			
		return serverBool;
	}
	
	public static int QueryServerInt(string serverPref){ 
		
  				  //would be used to return an int from a server (it's PlayerPrefs now) based on a string as a key to look up a value from. 
				
		return (PlayerPrefs.GetInt(serverPref));
	}

	
	//returns highest value stored between server and local prefs
	public static int GetHighestPrefInt(string pref) {
		
		int serverValue = PlayerPrefs.GetInt(pref);
		// QueryServerInt reads the same PlayerPrefs key, so both values are equal and this returns
		// the stored value, or 0 when the key is missing.
		int localValue = QueryServerInt(pref);		
		
		if (serverValue > localValue)
			localValue = serverValue;
		
		return localValue;
		
	}


	/// <summary>
	/// Writes 1 when either side is positive and 0 otherwise, so a stored 5 is rewritten as 1 and a
	/// stored negative as 0.
	/// </summary>
	public static void SyncServerPref_Bool(string prefToUpdate) {
		//finds higher value between local and server pref and saves higher value into both prefs
			
		int pref = PlayerPrefs.GetInt(prefToUpdate);

		bool localBool = false;
		if (pref > 0) 
			localBool = true;
		
		bool serverBool = QueryServerBool(prefToUpdate);
							
		if ( localBool == true || serverBool == true) {
			PlayerPrefs.SetInt(prefToUpdate, 1);
			SetServerPref(prefToUpdate, true);
		} else {
			PlayerPrefs.SetInt(prefToUpdate, 0);
			SetServerPref(prefToUpdate, false);
		}
	}
	
	//used to see which one has the higher value, server or local, then toss the higher one to the one below
	public static void SyncServerPref_Int(string prefToUpdate) {
		//finds higher value between local and server pref and saves higher value into both prefs
		
		int localPref = PlayerPrefs.GetInt(prefToUpdate);		
		int serverPref = QueryServerInt(prefToUpdate);
		
		// Equal values write nothing. QueryServerInt reads PlayerPrefs too, so the two values
		// always match and neither branch runs.
		if (localPref > serverPref) 
			SetServerPref(prefToUpdate, localPref);
		else if (serverPref > localPref)
			PlayerPrefs.SetInt(prefToUpdate, serverPref);		
	}
	
	public static void SyncServerPref_UnlockedUpgrade(string prefToUpdate) {
		//finds higher value between local and server pref and saves higher value into both prefs
			
		string prefToUnlock = prefToUpdate + "_level";
		// Syncs the key with "_level" appended, so "weapon_cannon" syncs "weapon_cannon_level".
		SyncServerPref_Int(prefToUnlock);
		
	}
	
	public static void SetServerPref(string serverPref, bool newValue){
		//sets bool value in server prefs - values live in PlayerPrefs, so this is only a placeholder for a server-side store
	}
	
	public static void SetServerPref(string serverPref, int newValue){
		//sets int value in server prefs - values live in PlayerPrefs, so this is only a placeholder for a server-side store
	}
	
	/// <summary>
	/// PlayerPrefs is written first and holds the only copy. Nothing here calls PlayerPrefs.Save.
	/// </summary>
	public static void SetAllPrefs(string prefToUpdate, int newValue){
		//sets pref in playerprefs and server pref	
		PlayerPrefs.SetInt(prefToUpdate, newValue);
		SetServerPref(prefToUpdate, newValue);
	}
	
	//logs only when the filter matches the debug state, or the state is ALL
	public static void DebugLog(string debugMessage, int debugLogFilter){
		// The filter is compared with the enum's integer value, so callers pass (int)debugLog.X.
		// With the state ALL, every message is logged whatever its filter.
		if (debugLogFilter == (int) global.debugLogState || debugLogState == debugLog.ALL) 
			Debug.Log(debugMessage);
	}
	
	public static void DebugDrawLine(Vector3 startPos, Vector3 endPos, Color lineColor, float duration, int debugLogFilter){
		if (debugLogFilter == (int) global.debugLogState || debugLogState == debugLog.ALL) 
			Debug.DrawLine(startPos, endPos, lineColor, duration);
	}
	
	/// <summary>
	/// Seeds a save once. A startedNewGame below 1, including a missing key, runs the seeding and
	/// sets it to 1. Every later call sets it to 2 instead. The patches below run in either case,
	/// gated only by updatedPrefs, so a fresh save passes through them too.
	/// </summary>
	public static void SetInitialPlayerPrefs()
	{
		//set player prefs for upgrades
		if(PlayerPrefs.GetInt("startedNewGame") < 1) //make sure this doesn't happen more than once
        {
            SetAllPrefs("startedNewGame", 1);

            SetAllPrefs("new_store", 1);

			// Volumes go to PlayerPrefs only, not through SetAllPrefs, and differ from
			// AUDIO_SFX_DEFAULT.
			PlayerPrefs.SetFloat("Audio_SFX", .45f);
			PlayerPrefs.SetFloat("Audio_BGM", .45f);

            SetAllPrefs("total_gold", 0);
            SetAllPrefs("total_score", 0);
			
			SetAllPrefs("weapon_toss_level", 2);					
			SetAllPrefs("weapon_toss_level", 2);
			SetAllPrefs("weapon_toss_level", 2);
			
			SetAllPrefs("weapon_cannon_level", 1);
			SetAllPrefs("weapon_splashgun_level", 1);
			SetAllPrefs("weapon_supershot_level", 1);

			SetAllPrefs("utility_grenade_level", 2);
			SetAllPrefs("utility_fearbomb_level", 1);
			SetAllPrefs("utility_instashield_level", 1);
			
			//startup ammo
			SetAllPrefs("utility_grenade_ammo", 25);
			SetAllPrefs("utility_fearbomb_ammo", 15);
			SetAllPrefs("utility_instashield_ammo", 7);
			SetAllPrefs("utility_mine_ammo", 10);
			SetAllPrefs("utility_turret_ammo", 7);
			SetAllPrefs("utility_googrenade_ammo", 25);

            SetAllPrefs("powerup_attack_level", 2);
            SetAllPrefs("powerup_cooldown_level", 2);
            SetAllPrefs("powerup_coinboost_level", 2);
            SetAllPrefs("powerup_bonuscoins_level", 2);
						
			SetAllPrefs("fort_monster_level", 2);

            SetAllPrefs("oneshot_guardian_quantity", 2);           
            SetAllPrefs("oneshot_defense_quantity", 3);            
            SetAllPrefs("supercharges_quantity", 5);							
			
			SetAllPrefs("skin_originalp1_level", 2);
			SetAllPrefs("skin_originalp2_level", 2);
			
			SetAllPrefs("player1_skin", 1);
			SetAllPrefs("player2_skin", 2);
			
			//unlock ml
			SetAllPrefs(monsterID + "_progression", 1); 
			SetAllPrefs(monsterID + "_level", 2); 
			
			//level 0 of others
			SetAllPrefs(monsterHardID + "_progression", 1); 
			SetAllPrefs(monsterHardID + "_level", 0); 
			
			SetAllPrefs(jungleID + "_progression", 1); 
			SetAllPrefs(jungleID + "_level", 0); 
			
			SetAllPrefs(jungleHardID + "_progression", 1); 
			SetAllPrefs(jungleHardID + "_level", 0); 
			
			SetAllPrefs(robotID + "_progression", 1); 
			SetAllPrefs(robotID + "_level", 0); 
			
			SetAllPrefs(robotHardID + "_progression", 1); 
			SetAllPrefs(robotHardID + "_level", 0);
			
			SetAllPrefs("utility_mine_level", 0); 
			
			SetAllPrefs("fort_jungle_level", 0); 
			SetAllPrefs("fort_robot_level", 0);
			
			//reset so that every time you load, it will be on the correct menu item
			SetAllPrefs("storeMenuScrolllist01Position", 1);
			SetAllPrefs("storeMenuScrolllist02Position", 1);
			SetAllPrefs("storeMenuScrolllist03Position", 1);
			SetAllPrefs("storeMenuScrolllist04Position", 1);		
			
		}
		else
			SetAllPrefs("startedNewGame", 2);

        //PATCH
        int updatedPrefs = PlayerPrefs.GetInt("updatedPrefs");
        // updatedPrefs records which patches have run: 1 after the refund patch and 3 after the
        // skin patch. A new patch needs a higher number, its own check, and a place ahead of the
        // single write at the end.
        if (updatedPrefs < 1)
        {

            int refundValue = 0;
            // On a fresh save the seeding above has just set these to 1, so they rise to 2 with no
            // refund. A save already above 1 keeps its level and earns 1000 coins per weapon, so
            // both above 1 gives 2000.
            if (PlayerPrefs.GetInt("weapon_splashgun_level") <= 1)
                SetAllPrefs("weapon_splashgun_level", 2);
            else
                refundValue += 1000;

            if (PlayerPrefs.GetInt("weapon_supershot_level") <= 1)
                SetAllPrefs("weapon_supershot_level", 2);
            else
                refundValue += 1000;

            //refund
            if (refundValue > 0)
            {
                // goldRefund1 holds the refunded amount and is written only when something was
                // refunded.
                SetAllPrefs("total_gold", PlayerPrefs.GetInt("total_gold") + refundValue);
                SetAllPrefs("goldRefund1", refundValue);
            }

            //remember that we checked
            updatedPrefs = 1;
        }

        //PATCH
        if (updatedPrefs < 3)
        {
            // Runs for saves at 0, 1 or 2, so a save passing the first patch in this call also
            // gets this one. The device names are exact string matches.
            if (SystemInfo.graphicsDeviceName == "NVIDIA Tegra" || SystemInfo.graphicsDeviceName == "NVIDIA Tegra 3" || Application.isEditor)
            {
                SetAllPrefs("skin_originalp1_v3_level", 2);
            }
            //remember that we checked
            updatedPrefs = 3;
        }

        // Written once after both patches, so neither patch counts as done until this line is
        // reached.
        SetAllPrefs("updatedPrefs", updatedPrefs);
    }


    public static void UnlockAll() {
		// Seeds or updates the save first, so the values below overwrite those defaults instead of
		// being replaced by them.
		SetInitialPlayerPrefs();
		
		//GIVE A BUNCH OF GOLD SO THAT YOU CAN PAY FOR UPGRADES
		SetAllPrefs("total_gold", 500000);
		
		//HACK A LOT OF UPGRADES
		
		//MARK TRAINING AS LAUNCHED
		PlayerPrefs.SetInt("launchedTraining", 1); 
		
		//WEAPONS
		SetAllPrefs("weapon_lasergun_level", 1);
		SetAllPrefs("weapon_freeze_level", 1);
		SetAllPrefs("weapon_rocket_level", 1);
	
		//utility_weapons
		SetAllPrefs("utility_googrenade_level", 1);
		SetAllPrefs("utility_mine_level", 1);
		SetAllPrefs("utility_turret_level", 1);
	
		SetAllPrefs("fort_jungle_level", 2); 
		SetAllPrefs("fort_robot_level", 2);
	
		
		//set unlocked maps, and stage counters
		
		//jungle easy
		SetAllPrefs(jungleID + "_progression", 22); 
		SetAllPrefs(jungleID + "_level", 3); 
		
		//jungle hard
		SetAllPrefs(jungleHardID + "_progression", 22); 
		SetAllPrefs(jungleHardID + "_level", 3); 
		
		//robot easy
		SetAllPrefs(robotID + "_progression", 22); 
		SetAllPrefs(robotID + "_level", 3); 
		
		//robot hard
		SetAllPrefs(robotHardID + "_progression", 22); 
		SetAllPrefs(robotHardID + "_level", 3); 
		
		//monster easy
		SetAllPrefs(monsterID + "_progression", 22); 
		SetAllPrefs(monsterID + "_level", 3); 
		
		//monster hard
		SetAllPrefs(monsterHardID + "_progression", 22); 
		SetAllPrefs(monsterHardID + "_level", 3); 


		//set new best times
		SetAllPrefs("mlSTAGE01_bestTime", 360);
		SetAllPrefs("mlSTAGE02_bestTime", 360);
		SetAllPrefs("mlSTAGE03_bestTime", 360);
		SetAllPrefs("mlSTAGE04_bestTime", 360);
		SetAllPrefs("mlSTAGE05_bestTime", 360);
		SetAllPrefs("mlSTAGE06_bestTime", 360);
		SetAllPrefs("mlSTAGE07_bestTime", 360);
		SetAllPrefs("mlSTAGE08_bestTime", 360);
		SetAllPrefs("mlSTAGE09_bestTime", 360);
		SetAllPrefs("mlSTAGE10_bestTime", 360);
		SetAllPrefs("mlSTAGE11_bestTime", 360);
		SetAllPrefs("mlSTAGE12_bestTime", 360);
		SetAllPrefs("mlSTAGE13_bestTime", 360);
		SetAllPrefs("mlSTAGE14_bestTime", 360);
		SetAllPrefs("mlSTAGE15_bestTime", 360);
		SetAllPrefs("mlSTAGE16_bestTime", 360);
		SetAllPrefs("mlSTAGE17_bestTime", 360);
		SetAllPrefs("mlSTAGE18_bestTime", 360);
		SetAllPrefs("mlSTAGE19_bestTime", 360);
		SetAllPrefs("mlSTAGE20_bestTime", 360);
		SetAllPrefs("mlBOSS_bestTime", 360);
		SetAllPrefs("lrSTAGE01_bestTime", 360);
		SetAllPrefs("lrSTAGE02_bestTime", 360);
		SetAllPrefs("lrSTAGE03_bestTime", 360);
		SetAllPrefs("lrSTAGE04_bestTime", 360);
		SetAllPrefs("lrSTAGE05_bestTime", 360);
		SetAllPrefs("lrSTAGE06_bestTime", 360);
		SetAllPrefs("lrSTAGE07_bestTime", 360);
		SetAllPrefs("lrSTAGE08_bestTime", 360);
		SetAllPrefs("lrSTAGE09_bestTime", 360);
		SetAllPrefs("lrSTAGE10_bestTime", 360);
		SetAllPrefs("lrSTAGE11_bestTime", 360);
		SetAllPrefs("lrSTAGE12_bestTime", 360);
		SetAllPrefs("lrSTAGE13_bestTime", 360);
		SetAllPrefs("lrSTAGE14_bestTime", 360);
		SetAllPrefs("lrSTAGE15_bestTime", 360);
		SetAllPrefs("lrSTAGE16_bestTime", 360);
		SetAllPrefs("lrSTAGE17_bestTime", 360);
		SetAllPrefs("lrSTAGE18_bestTime", 360);
		SetAllPrefs("lrSTAGE19_bestTime", 360);
		SetAllPrefs("lrSTAGE20_bestTime", 360);
		SetAllPrefs("lrBOSS_bestTime", 360);
		SetAllPrefs("gaSTAGE01_bestTime", 360);
		SetAllPrefs("gaSTAGE02_bestTime", 360);
		SetAllPrefs("gaSTAGE03_bestTime", 360);
		SetAllPrefs("gaSTAGE04_bestTime", 360);
		SetAllPrefs("gaSTAGE05_bestTime", 360);
		SetAllPrefs("gaSTAGE06_bestTime", 360);
		SetAllPrefs("gaSTAGE07_bestTime", 360);
		SetAllPrefs("gaSTAGE08_bestTime", 360);
		SetAllPrefs("gaSTAGE09_bestTime", 360);
		SetAllPrefs("gaSTAGE10_bestTime", 360);
		SetAllPrefs("gaSTAGE11_bestTime", 360);
		SetAllPrefs("gaSTAGE12_bestTime", 360);
		SetAllPrefs("gaSTAGE13_bestTime", 360);
		SetAllPrefs("gaSTAGE14_bestTime", 360);
		SetAllPrefs("gaSTAGE15_bestTime", 360);
		SetAllPrefs("gaSTAGE16_bestTime", 360);
		SetAllPrefs("gaSTAGE17_bestTime", 360);
		SetAllPrefs("gaSTAGE18_bestTime", 360);
		SetAllPrefs("gaSTAGE19_bestTime", 360);
		SetAllPrefs("gaSTAGE20_bestTime", 360);
		SetAllPrefs("gaBOSS_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE01_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE02_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE03_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE04_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE05_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE06_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE07_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE08_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE09_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE10_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE11_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE12_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE13_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE14_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE15_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE16_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE17_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE18_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE19_bestTime", 360);
		SetAllPrefs("ml_hardSTAGE20_bestTime", 360);
		SetAllPrefs("ml_hardBOSS_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE01_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE02_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE03_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE04_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE05_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE06_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE07_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE08_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE09_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE10_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE11_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE12_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE13_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE14_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE15_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE16_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE17_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE18_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE19_bestTime", 360);
		SetAllPrefs("lr_hardSTAGE20_bestTime", 360);
		SetAllPrefs("lr_hardBOSS_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE01_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE02_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE03_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE04_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE05_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE06_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE07_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE08_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE09_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE10_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE11_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE12_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE13_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE14_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE15_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE16_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE17_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE18_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE19_bestTime", 360);
		SetAllPrefs("ga_hardSTAGE20_bestTime", 360);
		SetAllPrefs("ga_hardBOSS_bestTime", 360);
	}
}
