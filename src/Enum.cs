/*
 * Declares the named value sets shared across the game: entity lifecycle phases, pickup and weapon
 * categories, sound cue identifiers, unlock and progression levels, and store and loading
 * outcomes. Every enum is marked System.Serializable and numbered implicitly, so each member's
 * integer equals its position counted from zero. Unity stores enum fields by that integer, so
 * inserting or reordering members shifts the value of every later member and changes what already
 * serialized data maps to.
 */
using UnityEngine;

[System.Serializable]
public enum state 
{ 
	/// <summary>
	/// GROW is 0, so a field of this type that is never assigned reads as GROW.
	/// </summary>
	GROW, 
	HOLD, 
	SHRINK, 
	DIE,
}

[System.Serializable]
public enum pickupSourceType
{
	MOB,
	TOUGH,
	HEAVY,
	BOSS,
	BONUS,
}

[System.Serializable]
public enum pickupSound 
{
	GOLD_SMALL,
	GOLD_MEDIUM,
	GOLD_LARGE,
	GOLD_MISSED,
	POWERUP_START,
	POWERUP_END,
	POWERUP_BONUSCOIN,
	ATTACK_START,
	ATTACK_END,
	COOLDOWN_START,
	COOLDOWN_END,
	POWERUP_DROPPED,
	COIN_DROPPED,
	POWERUP_MISSED,
}

[System.Serializable]
public enum iconType
{
	ICON_NONE,
	ICON_AOE,
	ICON_ATTACK,
	ICON_ATTACKMULTI,
	ICON_FEAR,
	ICON_FREEZE,
	ICON_HEALTH,
	ICON_KNOCKBACK,
	ICON_RELOADSPEED,
	ICON_SLOW,
}

[System.Serializable]
public enum projectileSound 
{
	/// <summary>
	/// NULL is 0, the default for any field of this type.
	/// </summary>
	NULL,
	HIT,
	FLYING,
}

[System.Serializable]
public enum superState
{
	OFF,
	READY,
	PRECHARGE,
	CHARGING,
	ACTIVE,
}

[System.Serializable]
public enum weaponSound
{
	WEAPONFIRE,
	SUPER_PART1,
	SUPER_PART2,
	SUPER_PART3,
	SUPER_PART4,
}

[System.Serializable]
public enum inGameWeaponSlotSuperEnum
{
	READY,
	USED,
	FLASH,
	FLASHOUT,
	OUT,
}

[System.Serializable]
public enum soundRobotArmVertical
{
	IMPACT,
	IDLE,
	AWAY,
	DEATH,
	GOO_IDLE,
	GOO_END,
}

[System.Serializable]
public enum soundRobotArmHorizontal
{
	IMPACT,
	IDLE,
	AWAY,
	DEATH,
}

[System.Serializable]
public enum soundRobotEye
{
	DESCEND,
	ASCEND,
	IDLE,
	CHARGE,
	SHOOT,
	PAIN,
	DEATH,
	MOVE_CTOL,
	MOVE_CTOR,
	MOVE_LTOC,
	MOVE_RTOC,
}

[System.Serializable]
public enum soundRobotBoss
{
	RAMBLE,
	DESTROYED,
}

[System.Serializable]
public enum oneshotType
{
	DEFENSE,
	GUARDIAN,
}

[System.Serializable]
public enum miscGameSound
{
	NULL,
	MINE,
	MINE_TRIPPED,
	BLOCKER_CREATED,
	BLOCKER_HIT,
	BLOCKER_DESTROYED,
	GOO_TRIGGERED,
	GOO_DESTROYED,
	FORT_HIT,
	FORT_DESTROY,
	FORT_TRAP,
	FORT_HIT_GA,
	FORT_DESTROY_GA,
	ONESHOT_GUARDIAN_ON,
	ONESHOT_GUARDIAN_TRIGGERED,
	ONESHOT_DEFENSE_ON,
	TURRET_DEATH,
	TURRET_FIRE,
	TURRET_IMPACT,
	TURRET_SPAWN,
	FREEZE_FINISH,
}

[System.Serializable]
public enum uiSound 
{
	CHANGE_TAB,
	PURCHASE,
	MENU_POPUP,
	SELECT,
	COOLDOWN_OVER,
	EQUIP,
	STAGE_WIN,
	STAGE_LOSE,
	STAGE_PERFECT,
	STAGE_TALLY,
	STAGE_KCHING,
	STAGE_START,
	STAGE_FLYINGSTAR,
	STAGE_STARIMPACT,
	PREVIEW_START,
	PREVIEW_END,
	STAGE_DEFEND,
}

[System.Serializable]
public enum kidSound
{
	INTRO_STEPS,
	INTRO_SLIDE,
	SUPER_CHARGE,
	SUPER_CANCEL,
	STAGE_SUCCESS,
	STAGE_FAIL,
	SUPER_YAY,
	STAGE_PERFECT,
}

[System.Serializable]
public enum unlocklevel{
	/// <summary>
	/// Values run from STORE_LOCKED at 0 to OWNED_LEVEL_5 at 7, so OWNED_LEVEL_n equals n plus 2.
	/// </summary>
	STORE_LOCKED,
	STORE_UNLOCKED,
	OWNED_LEVEL_0,
	OWNED_LEVEL_1,
	OWNED_LEVEL_2,
	OWNED_LEVEL_3,
	OWNED_LEVEL_4,
	OWNED_LEVEL_5,
};

[System.Serializable]
public enum loadState
{	NULL,
	LOADING,
	COMPLETE,
};

[System.Serializable]
public enum location
{
	/// <summary>
	/// Each HARD member sits three places after its base member, e.g. JUNGLE is 0 and JUNGLE_HARD
	/// is 3.
	/// </summary>
	JUNGLE,    
	ROBOT,    
	MONSTER,  	  
	JUNGLE_HARD,	 
	ROBOT_HARD,	  
	MONSTER_HARD,
};

[System.Serializable]
public enum locationProgression
{
	/// <summary>
	/// NULL takes 0, so STAGE01 through STAGE20 equal their stage numbers, BOSS is 21 and CLEARED
	/// is 22.
	/// </summary>
	NULL,
	STAGE01,
	STAGE02,
	STAGE03,
	STAGE04,
	STAGE05,
	STAGE06,
	STAGE07,
	STAGE08,
	STAGE09,
	STAGE10,
	STAGE11,
	STAGE12,
	STAGE13,
	STAGE14,
	STAGE15,
	STAGE16,
	STAGE17,
	STAGE18,
	STAGE19,
	STAGE20,
	BOSS,
	CLEARED,
};



[System.Serializable]
public enum locationUnlockLevel
{
	STORE_LOCKED,
	STORE_UNLOCKED,
	OWNED_UNLOCKED,
	CLEARED,
};

[System.Serializable]
public enum purchaseResponse
{
	CANCEL,
	FAIL,
	SUCCESS,
	RESTORED,
	RESTOREFAILED,
};

[System.Serializable]
public enum levelLoadType
{
	GAME,
	STORE,
	TRAINING,
}

[System.Serializable]
public enum p1Weapons
{
	/// <summary>
	/// Unlike the enums that open with NULL, the default 0 here is TOSS, and NULL is last at 7.
	/// </summary>
	TOSS,
	SUPER,
	SPREAD,
	RAYGUN,
	LASER,
	FREEZE,
	ROCKETS,
	NULL
}

[System.Serializable]
public enum p2Weapons
{
	/// <summary>
	/// Here too the default 0 is GRENADE, and NULL sits last at 6.
	/// </summary>
	GRENADE,
	SHIELD,
	FEAR,
	MINES,
	TURRET,
	GOO,
	NULL
}


[System.Serializable]
public enum soundSlots_doc
{
	LAUGH,
	LAUNCH_WAVES,
	SLIP,
	FALL,
	GIGGLE,
	ANGRY,
	STAGEINTRO1,
	STAGEINTRO2,
	STAGEINTRO3,
}

[System.Serializable]
public enum skinType
{
	/// <summary>
	/// NULL is 0, so an unset skin field reads as NULL.
	/// </summary>
	NULL,
	ORIGINALP1,
	ORIGINALP2,
	BIG_V1,
	BIG_V2,
	GIRL_V1,
	GIRL_V2,
	ROBOT,
	MUMMY,
	ORIGINALP1_V2,
	ORIGINALP2_V2,
	ORIGINALP1_V3,
	ORIGINALP2_V3,
	
};

[System.Serializable]
public enum soIconType
{
	NOTWON,
	WON,
	WONOLD,
}

[System.Serializable]
public enum weaponFireType
{
	/// <summary>
	/// NULL at 0 keeps an unset fire type distinct from TOSS at 1.
	/// </summary>
	NULL,
	TOSS,
	LOB,
	SHOOT,
}
