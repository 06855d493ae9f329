/*
 * Sets up one entry on the stage selection menu from the unlock level and progression that
 * fc_mainmenu reports for its location. An entry with myStage set to NULL acts as a whole
 * location; any other value makes it one stage within that location. Awake locates the menu
 * through the object tagged "MainLoop", and Start queries it, so the lookup must come first.
 * Selecting a stage writes the hard-mode and training flags to PlayerPrefs before launching the
 * scene through loadButton.
 */
using UnityEngine;

public class fc_ui_stage_select : MonoBehaviour {
	internal fc_mainmenu mainmenu;
	internal locationUnlockLevel level;
	internal locationProgression progression;
	internal bool locked;
	internal bool newItem;
	public location locationType;
	public locationProgression myStage;
	public bool trainingLevel;
	public fc_ui_loadscene_button loadButton;
	public GameObject lockedGO;
	public GameObject newGO;
	public string stageName = string.Empty;
	public string description = string.Empty;
	public GameObject bossIconGO;
	public GameObject bossTextGO;
	public GameObject starIconGO;
	public GameObject starIconEmptyGO;
	public SpriteText timeText;
	public GameObject enemyIconGO;
	public fc_ui_stage_select() {
		locked = true;
	}
	public virtual void Awake() {
		var mainmenuGO = GameObject.FindGameObjectWithTag("MainLoop");
		mainmenu = mainmenuGO.GetComponent(typeof(fc_mainmenu)) as fc_mainmenu;
	}
	public virtual void Start() {
		level = mainmenu.GetCurrentLevel(locationType);
		progression = mainmenu.GetCurrentProgression(locationType);
		// The else at the next level binds to the inner if. A location entry is locked when it is
		// below OWNED_UNLOCKED and is not a training level. Otherwise it is unlocked, and it is
		// marked new only when owned-unlocked with progression still at STAGE01.
		if(myStage == locationProgression.NULL) if(level < locationUnlockLevel.OWNED_UNLOCKED && !trainingLevel) {
			lockedGO.active = true;
			newGO.active = false;
			locked = true;
			newItem = false;
		} else {
			lockedGO.active = false;
			locked = false;
			if(level == locationUnlockLevel.OWNED_UNLOCKED && progression == locationProgression.STAGE01 && !trainingLevel) {
				newGO.active = true;
				newItem = true;
			} else {
				newGO.active = false;
				newItem = false;
			}
		} else if(myStage <= progression) {
			lockedGO.active = false;
			if(progression == myStage) {
				newGO.active = true;
				bossTextGO.active = false;
			} else {
				newGO.active = false;
				bossTextGO.active = false;
			}
			// The PlayerPrefs key is location ID, then stage, then "_bestTime". A stored 0 or a
			// missing key means no recorded time, which shows the enemy icon instead of the time.
			var time = PlayerPrefs.GetInt(@global.GetLocationID(locationType) + myStage + "_bestTime");
			if(time != 0) {
				timeText.gameObject.SetActiveRecursively(true);
				timeText.Text = GetTimeString(time);
				if((bool) enemyIconGO) enemyIconGO.active = false;
			} else {
				timeText.gameObject.active = false;
				timeText.gameObject.SetActiveRecursively(false);
				if((bool) enemyIconGO) enemyIconGO.active = true;
			}
			if(PlayerPrefs.GetInt(@global.GetLocationID(locationType) + myStage + "_perfectFort") == 1) {
				starIconGO.active = true;
				starIconEmptyGO.active = false;
			} else {
				starIconGO.active = false;
				starIconEmptyGO.active = true;
			}
			// This branch already requires myStage <= progression. Adding myStage >= progression
			// means the boss icon shows only while progression equals BOSS.
			if(myStage == locationProgression.BOSS && myStage >= progression) bossIconGO.active = true;
			else bossIconGO.active = false;
		} else {
			// The stage is not yet reached, so it shows as locked with every indicator hidden.
			lockedGO.active = true;
			newGO.active = false;
			bossIconGO.active = false;
			bossTextGO.active = false;
			starIconGO.active = false;
			starIconEmptyGO.active = false;
			timeText.gameObject.active = false;
			timeText.gameObject.SetActiveRecursively(false);
			if((bool) enemyIconGO) enemyIconGO.active = true;
		}
	}
	/// <summary>
	/// Only reached stages can launch. The three _HARD locations store hardmode 1 and every other
	/// location stores 0, and trainingMode mirrors trainingLevel. Both flags are written before
	/// StoreSceneAndLaunch.
	/// </summary>
	public virtual void StageSelect() {
		bool trainingFlag = true;
		if(myStage <= progression) {
			if(locationType == location.JUNGLE_HARD || locationType == location.ROBOT_HARD || locationType == location.MONSTER_HARD) PlayerPrefs.SetInt("hardmode",1);
			else PlayerPrefs.SetInt("hardmode",0);
			if(trainingLevel == trainingFlag) PlayerPrefs.SetInt("trainingMode",1);
			else PlayerPrefs.SetInt("trainingMode",0);
			loadButton.StoreSceneAndLaunch();
		}
	}
	public virtual void LocationSelect() {
		// level is filled in by Start, so this gate reflects the unlock state at the time the menu
		// started.
		if(level >= locationUnlockLevel.OWNED_UNLOCKED) loadButton.QuickLaunch();
	}
	/// <summary>
	/// Formats a count of seconds as minutes:seconds with two-digit seconds. The division is
	/// integer division, so 125 gives 2 and 5, returned as "2:05", and 600 gives "10:00".
	/// </summary>
	public virtual string GetTimeString(int timeInt) {
		var minutes = Mathf.FloorToInt(timeInt/60);
		var seconds = (timeInt % 60);
		if(seconds >= 10) return minutes + ":" + seconds;
		else return minutes + ":0" + seconds;
	}
}
