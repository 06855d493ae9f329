/*
 * Loads, on Awake, the saved progression stage and unlock level of six locations (jungle, robot
 * and monster, each in a normal and a hard form) from player prefs into fields, and answers
 * lookups by location from those fields. GetProgression and GetUnlockLevel read the highest stored
 * int for a key made of a level ID plus a suffix. Awake calls global.SetInitialPlayerPrefs before
 * any of these reads. GetCurrentProgression and GetCurrentLevel only return the cached fields, so
 * they show the prefs as they were at Awake. Awake also starts the music player by hand when it is
 * not set to play on its own.
 */
using UnityEngine;
using System;

[Serializable]
public class fc_mainmenu : MonoBehaviour {

	/// <summary>
	/// Defaults used until Awake overwrites them with stored values; of the six unlock levels, only
	/// the normal monster one starts as OWNED_UNLOCKED.
	/// </summary>
	internal locationProgression jungleProgression = locationProgression.STAGE01;
	internal locationUnlockLevel jungleUnlockLevel = locationUnlockLevel.STORE_LOCKED;
	internal locationProgression robotProgression = locationProgression.STAGE01;
	internal locationUnlockLevel robotUnlockLevel = locationUnlockLevel.STORE_LOCKED;
	internal locationProgression monsterProgression = locationProgression.STAGE01;
	internal locationUnlockLevel monsterUnlockLevel = locationUnlockLevel.OWNED_UNLOCKED;
	internal locationProgression jungleProgression_hard = locationProgression.STAGE01;
	internal locationUnlockLevel jungleUnlockLevel_hard = locationUnlockLevel.STORE_LOCKED;
	internal locationProgression robotProgression_hard = locationProgression.STAGE01;
	internal locationUnlockLevel robotUnlockLevel_hard = locationUnlockLevel.STORE_LOCKED;
	internal locationProgression monsterProgression_hard = locationProgression.STAGE01;
	internal locationUnlockLevel monsterUnlockLevel_hard = locationUnlockLevel.STORE_LOCKED;

	public fc_audioMusic musicPlayer;

	public virtual int GetProgression(string levelID) {
		// The key is levelID plus "_progression"; Awake casts the returned int straight to
		// locationProgression, so stored numbers must follow that enum's numbering.
		return global.GetHighestPrefInt(levelID + "_progression");
	}
	public virtual int GetUnlockLevel(string levelID) {
		return global.GetHighestPrefInt(levelID + "_level");
	}

	public virtual locationProgression GetCurrentProgression(location locationType) {
		// A location not named in the switch leaves this at the enum's default, the value numbered
		// zero.
		locationProgression levelProgress = default(locationProgression);
		switch(locationType) {
			case location.JUNGLE:
				levelProgress = jungleProgression;
				break;
			case location.ROBOT:
				levelProgress = robotProgression;
				break;
			case location.MONSTER:
				levelProgress = monsterProgression;
				break;
			case location.JUNGLE_HARD:
				levelProgress = jungleProgression_hard;
				break;
			case location.ROBOT_HARD:
				levelProgress = robotProgression_hard;
				break;
			case location.MONSTER_HARD:
				levelProgress = monsterProgression_hard;
				break;
		}
		return levelProgress;
	}
	public virtual locationUnlockLevel GetCurrentLevel(location locationType) {
		// As in GetCurrentProgression, an unlisted location returns the enum's zero value.
		locationUnlockLevel unlockLevel = default(locationUnlockLevel);
		switch(locationType) {
			case location.JUNGLE:
				unlockLevel = jungleUnlockLevel;
				break;
			case location.ROBOT:
				unlockLevel = robotUnlockLevel;
				break;
			case location.MONSTER:
				unlockLevel = monsterUnlockLevel;
				break;
			case location.JUNGLE_HARD:
				unlockLevel = jungleUnlockLevel_hard;
				break;
			case location.ROBOT_HARD:
				unlockLevel = robotUnlockLevel_hard;
				break;
			case location.MONSTER_HARD:
				unlockLevel = monsterUnlockLevel_hard;
				break;
		}
		return unlockLevel;
	}

	public virtual void Awake() {
		global.SetInitialPlayerPrefs();
		jungleProgression = (locationProgression)GetProgression(global.jungleID);
		jungleUnlockLevel = (locationUnlockLevel)GetUnlockLevel(global.jungleID);
		robotProgression = (locationProgression)GetProgression(global.robotID);
		robotUnlockLevel = (locationUnlockLevel)GetUnlockLevel(global.robotID);
		monsterProgression = (locationProgression)GetProgression(global.monsterID);
		monsterUnlockLevel = (locationUnlockLevel)GetUnlockLevel(global.monsterID);

		jungleProgression_hard = (locationProgression)GetProgression(global.jungleHardID);
		jungleUnlockLevel_hard = (locationUnlockLevel)GetUnlockLevel(global.jungleHardID);
		robotProgression_hard = (locationProgression)GetProgression(global.robotHardID);
		robotUnlockLevel_hard = (locationUnlockLevel)GetUnlockLevel(global.robotHardID);
		monsterProgression_hard = (locationProgression)GetProgression(global.monsterHardID);
		monsterUnlockLevel_hard = (locationUnlockLevel)GetUnlockLevel(global.monsterHardID);

		// ManualStart is called only when autoPlay is off; a player set to autoPlay is left alone,
		// and a missing player is skipped.
		if(musicPlayer != null && !musicPlayer.autoPlay)
			musicPlayer.ManualStart();
	}
}
