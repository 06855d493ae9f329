using UnityEngine;
using System.Collections;

// This is the SUPERCLASS. Don't use it directly on any GameObject.
[System.Serializable]
public class fc_enemy : MonoBehaviour {
	
	//*********************************************
	//******* PUBLIC VARIABLES ********************
	//*********************************************
	
	public enemyCatagory enemySoundCatagory;
	
	/// <summary>
	/// Copied to initialHealth in Awake; the health bar shows health as a fraction of that copy.
	/// </summary>
	public float health;   
	public bool isBonus = false;
	
	//* This is used to calculate the starting size of the enemy for the Health SpriteBar
	internal float initialHealth=0f;
	
	//* Capture and Fortpiece setup
	bool dragging=false;
	internal int hitBonusTrigger;
	GameObject fortPieceDragging;
	fc_fortpiece fortPieceToAttack;
	protected CharacterController controller;
	
	//* movement variables
	protected float moveSpeed;
	public float walkSpeed = 25;
	public float walkSync = 25;
	public float walkAltSpeed;
	public float walkAltSync;
	
	//* attack damage variables
	public float damageAmount=1f;
	public float delayBetweenHitsSec=5.0f;  // How long in seconds the enemy waits between each attack
	public float delayBetweenHitsSecAlt=5.0f;
	
	//* pickup drop variables
	public float dropChance=.5f; // How often the object will drop after dying
	public pickupSourceType enemyPickupClass = pickupSourceType.MOB;
	public int XP=1;
	
	//* Targetting UI variables
	public float targettingOffset=75;
	
	//* Ground Effects
	public bool immuneToGroundEffects=false;
	public bool immuneToFreezeEffect=false;
	
	// Resistances
	public float damagedByFreeze=1;
	/// <summary>
	/// Scales how much of a slow takes effect. At 1 slowPercent applies fully; at 0 or less slows
	/// are ignored (see Slow).
	/// </summary>
	public float slowedByAny=1;   // This is a percentage that the enemy is slowed
	/// <summary>
	/// Multiplier on walk speed; 1 means not slowed. UpdateMoveSpeed resets it to 1 once
	/// slowedUntil passes.
	/// </summary>
	internal float currentSlowValue=1;
	/// <summary>
	/// Both are compared against Time.fixedTime, not Time.time.
	/// </summary>
	protected float slowedUntil=0, frozenUntil=0;
	/// <summary>
	/// Scales both knockback time and distance; 0 or less disables knockback.
	/// </summary>
	public float knockbackByAny=1;
	public float affectedByFear=1;
	
	//* All damage affected variables with weakness data. ( <1 = immune; 1 = regular damage; >1 = critical. )
	public float damagedByDefault = 1;
	public float damagedByAoeGround = 1;
	public float damagedByAoeImpact = 1;
	public float damagedByLaser = 1;
	public float damagedBySpread = 1;
	public float damagedBySuperShot = 1;
	public float damagedByRocket = 1;
	public float damagedByTurret = 1;
	public float damagedBySuperPumpkin = 1;
	public float damagedByFear = 1;
	
	public bool fearDelete = false; // Removes the enemy from play after fleeing
	protected float queuedDamage = 0; //damage is queued during the intro anim, and applied once the intro is complete	
	
	//* Prop Attach Variables
	public Props[] props;
	
	//* mainloop variables
	protected GameObject mainloop;
	protected fc_mainloop mainloopScript;
	
	//* pickup manager variables
	protected fc_pickupManager pickupManager;
	
	protected fc_statTracker statTracker;
	
	//*********************************************
	//******* STATE VARIABLES *********************
	//*********************************************
	/*
	States:
	0 - fc_enemy::State_Walk
	1 - fc_enemy::State_Attack
	2 - fc_enemy::State_Idle
	3 - fc_enemy::State_Capture
	4 - fc_enemy::State_Capture_Exit
	5 - fc_enemy::State_Dying
	6 - fc_enemy::State_Intro
	7 - fc_enemy::State_Knockback
	*/
	internal int currentState = (int)enemyState.WALK;
	/// <summary>
	/// State handled on the previous frame. Each State_ function runs its setup while lastState
	/// differs from currentState, then catches it up. Update runs the old state's exit handler on
	/// that same frame.
	/// </summary>
	protected int lastState;
	/// <summary>
	/// State to resume after FREEZE, captured on the freeze's first frame.
	/// </summary>
	protected int returnToState = (int)enemyState.WALK;
	
	
	//*********************************************
	//******* ANIMATION VARIABLES *****************
	//*********************************************	
	
	protected float timeToNextAttack=0;
	/// <summary>
	/// Counts up to initialAttackDelay before the first hit on a fortpiece.
	/// </summary>
	protected float timeToInitialAttack=0;
	public float initialAttackDelay=0.75f;
	public float initialAttackDelayAlt;
	
	protected bool tookDamage=false;
	
	/// <summary>
	/// Set 0.1 seconds after the intro ends. Until then fc_deletecharacter does not delete this
	/// enemy.
	/// </summary>
	internal bool bDetectDeleteDetection;
	public bool useSyncedAttackSound = false;
	
	//* anims attack
	public string[] anims_Attack;
	protected string animAttack;
	public string[] anims_AttackAlt;
	
	//* anims walk
	public string[] anims_Walk;
	public string[] anims_WalkAlt;
	
	//* anims idle
	public string[] anims_Idle;
	
	//* anims pain: makes the character play a pain anim when not attacking.
	public Transform painJoint;
	public Transform painJointAlt;
	public string[] anims_Pain;
	public string[] anims_PainAlt;
	
	//* anims Knockback: makes the character play a knockback anim.
	public string[] anims_Knockback;
	public string[] anims_KnockbackAlt;
	
	//* anims Death
	public string[] anims_Death;
	public string[] anims_DeathWalking;
	
	//* anims Intro
	public string[] anims_Intro;
	public float introDelay=0f;
	public float intro_blendTime=0.3f;
	public GameObject introEffect;
	public Vector3 introEffectOffset;
	
	protected string animIntro;
	
	//* anims Transition
	public string[] anims_Transition; // anims_WalkAlt transition anims
	protected string animTransition;
	public GameObject transitionEffect;
	public Vector3 transitionEffectOffset;
	
	//*********************************************
	//******* UI VARIABLES ************************
	//*********************************************
	
	private GameObject targetUIHoldingGO;
	private GameObject targetUI01GO;
	private GameObject targetUI02GO;
	
	private bool usingTargetUI_1=false;
	private bool usingTargetUI_2=false;
	
	//* UI HealthBar GO
	public GameObject healthBarGO;
	
	//* UI HealthBar local variables
	internal GameObject healthBarGOPointer;
	internal fc_healthbar healthBarGoPointerScript;
	internal Transform healthBarBGTransformPointer;
	UIProgressBar healthBar;
	
	//* Health UI values
	internal GameObject uiCamera;
	internal Camera mainCamera;
	Vector3 interHealthPosition = Vector3.zero;
	public int uiHealthBarVerticalOffset;
	protected bool healthBarVisable = false;
	
	//* Feedback variables
	internal Transform healthBarHealthFeedbackTransformPointer;
	internal SpriteText healthBarHealthFeedbackSpriteText;
	internal FadeText healthBarHealthFeedbackFadeSprite;
	
	internal Transform healthBarBonusFeedbackTransformPointer;
	internal SpriteText healthBarBonusFeedbackSpriteText;
	internal FadeText healthBarBonusFeedbackFadeSprite;
	internal Transform healthBarBonusFeedbackBGTransformPointer;
	internal UIButton healthBarBonusFeedbackBGSprite;
	internal FadeSprite healthBarBonusFeedbackBGFadeSprite;
	internal Transform healthBarBonusFeedbackSlice01TransformPointer;
	internal UIButton healthBarBonusFeedbackSlice01Sprite;
	internal FadeSprite healthBarBonusFeedbackSlice01FadeSprite;
	internal Transform healthBarBonusFeedbackSlice02TransformPointer;
	internal UIButton healthBarBonusFeedbackSlice02Sprite;
	internal FadeSprite healthBarBonusFeedbackSlice02FadeSprite;
	internal Transform healthBarBonusFeedbackSlice03TransformPointer;
	internal UIButton healthBarBonusFeedbackSlice03Sprite;
	internal FadeSprite healthBarBonusFeedbackSlice03FadeSprite;
	internal Transform healthBarBonusFeedbackSlice04TransformPointer;
	internal UIButton healthBarBonusFeedbackSlice04Sprite;
	internal FadeSprite healthBarBonusFeedbackSlice04FadeSprite;
	internal Transform healthBarBonusFeedbackSlice05TransformPointer;
	internal UIButton healthBarBonusFeedbackSlice05Sprite;
	internal FadeSprite healthBarBonusFeedbackSlice05FadeSprite;
	
	//*********************************************
	//******* KNOCKBACK VARIABLES *****************
	//*********************************************
	
	protected float knockbackTime;
	protected float knockbackTimeElapsed;
	protected float knockbackSpeed;
	
	protected bool isFlying = false;
	
	protected bool useAltMove;  // Set to true to enable the anims_WalkAlt behavior
	protected bool useAltAttack;  // Set to true to enable the anims_AttackAlt behavior
	
	//*********************************************
	//******* SUPERBEHAVIOR VARIABLES *************
	//*********************************************	
	
	protected int returnState;  // after the state completes it returns the state it was originally in
	protected Vector3 initialPosition;
	
	//*********************************************
	//******* LEVELDATA VARIABLES *****************
	//*********************************************
	
	// General level script setup
	protected bool scriptedBehavior;  // This level behavior completely overrides the default enemy behavior and gives the stagescript full control
	
	// Stage 01 superbehaviors
	public bool overrideIntroAnim;  // This will allow the intro anims to be completely overridden with scripted behavior. This only works for anims_Intro behaviors.
	public bool overrideIntroAngles;  // This will allow the intro angles to be completely overridden with scripted behavior. This only works for anims_Intro behaviors.
	public GameObject overrideIntroEffect;  // This allows units to spawn different underground effects
	public string animOverride;  // This is the anim that will be overridden if you turn on the overrideAnim bool with the Intro ground FX behavior on.
	internal bool waitingForOverride=true;  // if this is set to true then the enemy will wait until overrideIntroAnim is false before ending the state.
	
	// Stage 03 Data
	internal int customIntroSound=0;  // 0 - random anims_Intro, 1 - during boss intro, 2 - mix, 3 - after transition
	/// <summary>
	/// While set, Fear has no effect. Update clears it once x is above -500.
	/// </summary>
	internal bool fearLock=false;
	/// <summary>
	/// While set, Fear has no effect, and pain uses anims_PainAlt when any exist.
	/// </summary>
	internal bool hasTransitioned=false;
	
	//*********************************************
	//******* FX VARIABLES ************************
	//*********************************************
	
	public GameObject freezeModel;
	public float freezeModelScale=1.0f;
	public GameObject freezeEffect;
	public float freezeEffectVertOffset=10;
	protected GameObject freezeModelInstance;

	//*********************************************
	//******* MASTERKILLCOUNT VARIABLES ***********
	//*********************************************
	
	protected string animFreezeCancel;
	
	/// <summary>
	/// Multiplier on the kill score, set from the multi-kill count when the health UI is torn down.
	/// </summary>
	internal int killCountNum=1;
	
	internal damageClass killedByDamage=damageClass.DAMAGE_DEFAULT;
	
	//*********************************************
	//******* PUBLIC FUNCTIONS ********************
	//*********************************************
	
	//AWAKE
	public virtual void Awake()
	{
		//* Used for the healthbar
		initialHealth = health;
		
		// Knockback never pushes the enemy back past this x.
		initialPosition = transform.position;		
		
		// Reference the position of the characterController
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		
		// IDLE differs from every start state, so the chosen state runs its setup on its first
		// frame.
		lastState = (int)enemyState.IDLE;
		
		// If the intro animation exists then let it play otherwise go straight to the run anim
		if(scriptedBehavior){ currentState = (int)enemyState.NONE; }
		else if(anims_Intro.Length==0 && introDelay==0){ currentState = (int)enemyState.WALK; }
		else
		{
			// The coroutine runs synchronously up to its first yield, using controller on the way.
			// controller must be set before this, while mainloopScript is only needed after that
			// yield.
			currentState = (int)enemyState.INTRO;
			StartCoroutine(State_Intro());
		}
		
		mainloop = fc_mainloop.Instance;
		mainloopScript = fc_mainloop.InstanceScript;
		
		//* pickup manager script reference
		pickupManager = mainloopScript.pickupManager;
		
		statTracker = mainloopScript.statTracker;
		
		AttachProps();
		
		targetUIHoldingGO = mainloopScript.targetUIHoldingGO;
		targetUI01GO = mainloopScript.targetUI01GO;
		targetUI02GO = mainloopScript.targetUI02GO;
		
		//* Checking if the healthbar exists before attempting to spawn it
		if(healthBarGO)
		{
			mainCamera = mainloopScript.gameCamera;
			uiCamera = mainloopScript.uiCamera;
			
			// Spawned 10 units in front of the UI camera, then parented to it below.
			healthBarGOPointer = Instantiate(healthBarGO, uiCamera.gameObject.transform.position + (Vector3.forward*(10)), uiCamera.gameObject.transform.rotation) as GameObject;
			healthBarGoPointerScript = healthBarGOPointer.GetComponent(typeof(fc_healthbar)) as fc_healthbar;
			
			healthBarBGTransformPointer = healthBarGoPointerScript.healthBarBGTransformPointer;
			// All bar parts start hidden. UpdateHealthUIValue reveals the background on the first
			// damage below full health.
			healthBarBGTransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			
			healthBarHealthFeedbackTransformPointer = healthBarGoPointerScript.healthBarHealthFeedbackTransformPointer;
			healthBarHealthFeedbackSpriteText = healthBarGoPointerScript.healthBarHealthFeedbackSpriteText;
			healthBarHealthFeedbackTransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			
			healthBarBonusFeedbackTransformPointer = healthBarGoPointerScript.healthBarBonusFeedbackTransformPointer;
			healthBarBonusFeedbackSpriteText = healthBarGoPointerScript.healthBarBonusFeedbackSpriteText;
			healthBarBonusFeedbackTransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			
			healthBarBonusFeedbackBGTransformPointer = healthBarGoPointerScript.healthBarBonusFeedbackBGTransformPointer;
			healthBarBonusFeedbackBGTransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			healthBarBonusFeedbackBGSprite = healthBarGoPointerScript.healthBarBonusFeedbackBGSprite;
			
			healthBarBonusFeedbackSlice01TransformPointer = healthBarGoPointerScript.healthBarBonusFeedbackSlice01TransformPointer;
			healthBarBonusFeedbackSlice01TransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			healthBarBonusFeedbackSlice01Sprite = healthBarGoPointerScript.healthBarBonusFeedbackSlice01Sprite;
			
			healthBarBonusFeedbackSlice02TransformPointer = healthBarGoPointerScript.healthBarBonusFeedbackSlice02TransformPointer;
			healthBarBonusFeedbackSlice02TransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			healthBarBonusFeedbackSlice02Sprite = healthBarGoPointerScript.healthBarBonusFeedbackSlice02Sprite;
			
			healthBarBonusFeedbackSlice03TransformPointer = healthBarGoPointerScript.healthBarBonusFeedbackSlice03TransformPointer;
			healthBarBonusFeedbackSlice03TransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			healthBarBonusFeedbackSlice03Sprite = healthBarGoPointerScript.healthBarBonusFeedbackSlice03Sprite;
			
			healthBarBonusFeedbackSlice04TransformPointer = healthBarGoPointerScript.healthBarBonusFeedbackSlice04TransformPointer;
			healthBarBonusFeedbackSlice04TransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			healthBarBonusFeedbackSlice04Sprite = healthBarGoPointerScript.healthBarBonusFeedbackSlice04Sprite;
			
			healthBarBonusFeedbackSlice05TransformPointer = healthBarGoPointerScript.healthBarBonusFeedbackSlice05TransformPointer;
			healthBarBonusFeedbackSlice05TransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			healthBarBonusFeedbackSlice05Sprite = healthBarGoPointerScript.healthBarBonusFeedbackSlice05Sprite;
			
			healthBarGOPointer.transform.parent = uiCamera.transform;
			healthBar = healthBarGoPointerScript.healthBarProgressBar;
			UpdateHealthUIScreenPlacement();
		}
		
		//* Layer 10 for pain override
		foreach(string anim in anims_Pain)
		{
			// Pain clips play once on layer 10, above the base clips. The mixing transform limits
			// them to painJoint and its children, so the base clip keeps driving the rest of the
			// body.
			GetComponent<Animation>()[anim].wrapMode = WrapMode.Once;
			GetComponent<Animation>()[anim].layer = 10;
			GetComponent<Animation>()[anim].AddMixingTransform(painJoint);
		}
		foreach(string anim in anims_PainAlt)
		{
			GetComponent<Animation>()[anim].wrapMode = WrapMode.Once;
			GetComponent<Animation>()[anim].layer = 10;
			// Falls back to painJoint when no alternate joint is set.
			if(painJointAlt != null)
			GetComponent<Animation>()[anim].AddMixingTransform(painJointAlt);
			else
			GetComponent<Animation>()[anim].AddMixingTransform(painJoint);
		}
		
		//* Layer 11 for thrusted override
		foreach(string anim in anims_Knockback)
		{
			GetComponent<Animation>()[anim].wrapMode = WrapMode.Once;
			// Layer 11 puts knockback above pain.
			GetComponent<Animation>()[anim].layer = 11;
		}
		foreach(string anim in anims_KnockbackAlt)
		{
			GetComponent<Animation>()[anim].wrapMode = WrapMode.Once;
			GetComponent<Animation>()[anim].layer = 11;
		}
		
		// Face sideways at once, before the intro plays.
		if(overrideIntroAngles) 
		{ 
			LookPerpendicular();
		}
		
	}
	
	//UPDATE
	public virtual void Update() {
		
		// Paused: no state logic, timers or UI placement this frame.
		if(fc_mainloop.pauseGame){ return; }
		
		if(currentState != (int)enemyState.DYING)
		{	
			UpdateHealthUIScreenPlacement();
			UpdateMoveSpeed();

		}

		// A fearLock set at the delete trigger lasts until the enemy is back above x -500.
		if(fearLock)
		{
			if(transform.position.x > -500)
			{
				fearLock = false;
			}
		}
		
		// Check if the state has changed
		if(lastState != currentState)
		{
			// Exit handlers run here while lastState still holds the old state. The new state's
			// function then catches lastState up later in this same frame.
			switch(lastState)
			{
				case (int)enemyState.ATTACK:
					State_Attack_Exit();
					break;
				
				case (int)enemyState.ATTACK_ALT:
					State_AttackAlt_Exit();
					break;
				
				case (int)enemyState.CAPTURE:
					State_Capture_Exit();
					break;
				
				case (int)enemyState.WALK:
				case (int)enemyState.WALK_ALT:
				case (int)enemyState.DYING:
				case (int)enemyState.IDLE:
				case (int)enemyState.INTRO:
				case (int)enemyState.KNOCKBACK:
				case (int)enemyState.TRANSITION:
				case (int)enemyState.TURN:
				case (int)enemyState.ATTACK_SPECIAL:
				break;
				
				case (int)enemyState.FREEZE:
					State_Freeze_Exit();
				break;
				
				
			}
		}
		
		//State switch statement
		switch(currentState)
		{
			case (int)enemyState.WALK: 
				State_Walk();
				break;
			case (int)enemyState.WALK_ALT: 
				State_WalkAlt(); 
				break;
			case (int)enemyState.CAPTURE: 
				State_Capture(); 
				break;
			// TURN has no handler; only lastState is caught up.
			case (int)enemyState.TURN: lastState = currentState; 
				break;
			case (int)enemyState.ATTACK: 
				State_Attack(); 
				break;
			case (int)enemyState.ATTACK_ALT: 
				State_AttackAlt();
				break;
			case (int)enemyState.DYING: 
				State_Dying();  
				break;
			case (int)enemyState.IDLE: 
				State_Idle();  
				break;
			// Restarted every frame while in INTRO. Each extra run skips setup and only subtracts
			// one frame from the intro timers.
			case (int)enemyState.INTRO: 
				StartCoroutine(State_Intro());  
				break;
			case (int)enemyState.KNOCKBACK: 
				State_Knockback();  
				break;		
			case (int)enemyState.TRANSITION: 
				State_Transition();  
				break;
			case (int)enemyState.FREEZE: 
				State_Freeze();  
				break;
			case (int)enemyState.ATTACK_SPECIAL: 
				State_AttackSpecial();  
				break;
			case (int)enemyState.NONE: 
				break; 
		}
		
		// Cooldown left over from an attack keeps running while the enemy does anything else.
		float dif = delayBetweenHitsSec;
		
		if(useAltAttack)
		{
			dif = delayBetweenHitsSecAlt;
		}

		if(timeToNextAttack > 0 && timeToNextAttack < dif && currentState != (int)enemyState.ATTACK && currentState != (int)enemyState.ATTACK_ALT)
		{
			timeToNextAttack += Time.deltaTime;
			
			// Once less than initialAttackDelay of the cooldown remains, both timers clear, so the
			// next fortpiece gets the full initial delay. Example: with dif 5 and delay 0.75,
			// leaving an attack at 2 s, the timer reaches 4.25 and resets to 0.
			if(timeToNextAttack >= dif || ((dif - timeToNextAttack) <= initialAttackDelay))
			{
				timeToNextAttack = 0;
				timeToInitialAttack = 0;
			}
		}	

	}
	
	//* This function checks whether or not the the enemy is slowed, and applies the percentage of the slow effect to its maxMoveSpeed
	public virtual void UpdateMoveSpeed()
	{
		float newMoveSpeed = 0;
		// The slow expires on fixed time.
		if(currentSlowValue != 1 && Time.fixedTime >= slowedUntil)
		{
			currentSlowValue = 1;
		}
		
		if(currentState == (int)enemyState.FREEZE)
		{
			newMoveSpeed = 0;
		}
		else if(useAltMove)
		{
			newMoveSpeed = currentSlowValue*(walkAltSpeed);
		}
		else
		{
			newMoveSpeed = currentSlowValue*(walkSpeed);
		}
		
		// Clip speeds change only when the move speed does. Playback rate is slow × walkSpeed /
		// walkSync, e.g. 0.5 × 25 / 25 = 0.5; capture's fourfold walkSpeed gives 4.
		if(newMoveSpeed != moveSpeed)
		{
			moveSpeed = newMoveSpeed;
			
			foreach(string anims in anims_Walk)
			{
				// Frozen: zero move speed and stopped walk clips.
				if(currentState == (int)enemyState.FREEZE){ animation[anims].speed = 0; }
				else{ animation[anims].speed = currentSlowValue*walkSpeed/walkSync; }
			}
			
			foreach(string anims in anims_WalkAlt)
			{
				if(currentState == (int)enemyState.FREEZE){ animation[anims].speed = 0; }
				else{ animation[anims].speed = currentSlowValue*walkAltSpeed/walkAltSync; }
			}
			
		}
	}
	
	//*********************************************
	//******* STATE FUNCTIONS *********************
	//*********************************************
	
	// Used to play the idle anim
	public virtual void State_Idle()
	{
		if(lastState != currentState)
		{
		
			// Animation
			animationPlayIdle();
			
			// Set the lastState to the currentState
			lastState = currentState;
		
		}
	}
	
	// Used to play the walk anim and move the enemy
	public virtual void State_Walk()
	{
		if(lastState != currentState)
		{
			
			// Damage taken during the intro was already resistance-adjusted, so it goes in as
			// PRECALCULATED to avoid scaling it twice. If it kills, the walk setup is skipped and
			// the dying state takes over.
			if(lastState == (int)enemyState.INTRO && queuedDamage > 0)
			{
				TakeDamage(queuedDamage,(int)damageClass.DAMAGE_PRECALCULATED);
				if(health <= 0){ return; }
			}
			// Make sure the walk anim is playing
			animationPlayWalk();
			
			// Set the lastState to the currentState
			lastState = currentState;
		
		}
		
		// Move forward at a speed that was setup in the Inspector
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// SimpleMove takes a speed per second and applies gravity.
		controller.SimpleMove(forward*moveSpeed);
		
	}
	
	public virtual void State_Transition()
	{
		// Checks the previous state and resets parameters to start this state

	
		if(lastState != currentState)
		{
		
			// Boss spawn and mob spawn
			spawnTransitionFX();
				
			// Used to cross fade to the idle anim from whatever the mob was doing
			animationPlayTransition();
			
			// Below, lastState still holds the state before the transition and is stored as the
			// one to resume.
			mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.TRANSITION);
			
			// Store the previous state for when this state completes to return to the previous state
			returnState = lastState;
			
			// Set the lastState to the currentState
			lastState = currentState;
		}		
		
		// Holds until the clip ends. With no transition clip IsPlaying is false, so the state is
		// left at once.
		if(animation.IsPlaying(animTransition))
		{
			
		}
		else
		{
			// Walk and attack resume in their alternate forms; any other state resumes as it was.
			if(useAltMove && returnState == (int)enemyState.WALK)
			{
				currentState = (int)enemyState.WALK_ALT;
			}
			else if(useAltAttack && returnState == (int)enemyState.ATTACK)
			{
				currentState = (int)enemyState.ATTACK_ALT;
			}
			else
			{
				currentState = returnState;
			}
		}
		
	}
	
	public virtual void State_WalkAlt()
	{
		if(lastState != currentState)
		{
		
			// Used to loop the walk anim
			animationPlayWalkAlt();
			
			// Set the lastState to the currentState
			lastState = currentState;
			
		}
		
		// Move forward at a speed that was setup in the Inspector
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		controller.SimpleMove(forward*moveSpeed);
		
	}

	// Used to cancel the attack/walk/intros animation and capture a fortpiece
	public virtual void State_Capture()
	{
		
		// Checks the previous state and resets parameters to start this state
		if(lastState != currentState)
		{
			
			// Used to flip the enemy around
			if(lastState != (int)enemyState.FREEZE)
			{
				// Turn around, unless coming out of a freeze. The exit handler skips its flip when
				// going into FREEZE, so after the freeze the enemy is still facing backwards.
				Vector3 localEulers = transform.eulerAngles;
				transform.eulerAngles = new Vector3(localEulers.x,EulerFlip180(localEulers.y),localEulers.z);
			}
			
			// Used to increase the walk speed and quickens the walk anim
			if(walkSpeed > 0 && walkSync > 0)
			{
				// Fourfold speed while captured. The exit handler divides it back under the same
				// condition, so the pair balances, also across a freeze in the middle.
				// UpdateMoveSpeed picks up the new value.
				walkSpeed *= 4;
				animationPlayWalk();
			}
			
			// Set the lastState to the currentState
			lastState = currentState;
		
		}
		
		// Move forward at a speed that was setup in the Inspector
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		controller.SimpleMove(forward*moveSpeed);
		
	}
	
	// Restores all the old default data to the public and private variables
	public virtual void State_Capture_Exit()
	{
		
		// The flip back is skipped when going into FREEZE and skipped again on re-entering capture
		// from it.
		if(currentState != (int)enemyState.FREEZE)
		{
			Vector3 localEulers = transform.eulerAngles;
			transform.eulerAngles = new Vector3(localEulers.x,EulerFlip180(localEulers.y),localEulers.z);
		}
		
		// Restores the old default data
		if(walkSpeed > 0 && walkSync > 0)
		{
			walkSpeed /= 4f;
		}
		
	}
	
	// used to attack the fortpiece
	public virtual void Attacking(float attackDelay)
	{
		// Requires fortPieceToAttack, which AttackMe sets.
		if(fortPieceToAttack.IsActive())
		{
			//* The first attack waits an extra second, so even if the animation starts with an attack it does not attack
			if(timeToNextAttack == 0 && timeToInitialAttack < initialAttackDelay)
			{
				timeToInitialAttack += Time.deltaTime;
				
				if(timeToInitialAttack >= initialAttackDelay)
				{
					if(!useSyncedAttackSound)
					{
						if(useAltAttack)
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_ALT);
						}
						else
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK);
						}
					}
					else
					{
						if(useAltAttack)
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_VOICE_ALT);
						}
						else
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_VOICE);
						}
					}
					
					// Takes the damage away from the current fortpiece
					fortPieceToAttack.TakeDamage(damageAmount);
					
					// Resets the counter to 0 restarts the count to the next attack
					timeToNextAttack = Time.deltaTime;
				}
			}
			else
			{
				// Check to see if it has waited the specified amount of time to deal damage 
				if(timeToNextAttack >= attackDelay)
				{
					// Plays the Attack sound
					if(!useSyncedAttackSound)
					{
						if(useAltAttack)
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_ALT);
						}
						else
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK);
						}
					}
					else
					{
						if(useAltAttack)
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_VOICE_ALT);
						}
						else
						{
							mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_VOICE);
						}
					}
					
					// Takes the damage away from the current fortpiece
					fortPieceToAttack.TakeDamage(damageAmount);
					
					// Resets the counter to 0 restarts the count to the next attack
					timeToNextAttack = Time.deltaTime;
				}
				else
				{
					timeToNextAttack += Time.deltaTime;
				}
			}
		}
		else
		{
			// Fortpiece gone: resume walking in the current walk form.
			@global.DebugLog("enemy "+gameObject.name+" knows the fortpiece is dead", (int)debugLog.ENEMIES);
			if(useAltMove){ currentState = (int)enemyState.WALK_ALT; }
			else{ currentState = (int)enemyState.WALK; }
		}
	}
	
	//this is the standard attacking state. this plays the normal attack animations
	public virtual void State_Attack()
	{
		
		// Check to see if the enemy is just entering this state and do these calculations
		if(lastState != currentState)
		{
			lastState = currentState;
		}
		
		if(fortPieceToAttack.IsActive())
		{
			//* checks if attack animation is playing
			if(animation != null)
			{
				// Attack clips play once, so a new random clip starts each time the last one ends
				// while the fortpiece stands.
				if(!animation.IsPlaying(animAttack))
				{
					// With synced sound, the attack sound plays as each clip starts, and Attacking
					// plays the voice at each hit instead.
					if(useSyncedAttackSound)
					{
						mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK);
					}
				
					animationPlayAttack();
				}
			}
		}
				
		//* runs the attacking function
		Attacking(delayBetweenHitsSec);
			
	}
	
	//this resets variables after the attack function
	public virtual void State_Attack_Exit()
	{
		
	}
	
	//this is the secondary attacking state. this plays the alt attack animations
	public virtual void State_AttackAlt()
	{
		if(lastState != currentState)
		{
			// Replaces initialAttackDelay permanently; a later ATTACK keeps the alternate delay.
			if(initialAttackDelayAlt > 0)
			{
				initialAttackDelay = initialAttackDelayAlt;
			}
		
			lastState = currentState;
		}
		//* checks if attack animation is playing
		if(fortPieceToAttack.IsActive())
		{
			if(animation != null)
			{
				if(!animation.IsPlaying(animAttack))
				{
					if(useSyncedAttackSound)
					{
						mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.ATTACK_ALT);
					}
				
					animationPlayAttackAlt();
				}
			}
		}
		
		//* runs the attacking function
		Attacking(delayBetweenHitsSecAlt);
			
	
	}
	
	//this resets variables after the attack function
	public virtual void State_AttackAlt_Exit()
	{
		
	}
	
	//special attack state for subclasses
	public virtual void State_AttackSpecial()
	{
		
	}
	
	/// <summary>
	/// Started 0.1 seconds before the enemy becomes deletable at the edge trigger.
	/// </summary>
	public virtual IEnumerator delayedEnableDeleteDetection()
	{
		yield return new WaitForSeconds(0.1f);
		
		bDetectDeleteDetection = true;
	}
	
	//this handles the intro animation
	public virtual IEnumerator State_Intro()
	{
		// Checks the previous state and resets parameters to start this state
		if(lastState != currentState)
		{
		
			// No collisions while emerging; both come back on when the intro ends.
			controller.detectCollisions = false;
			collider.enabled = false;
		
			lastState = currentState; // Set the lastState to the currentState
			
			if(overrideIntroAnim)
			{
				animationPlayOverrideIdle(); // Starts the scripted flow within this anim, then waits for waitingForOverride to be set to false
				// Stage scripting ends this wait through SpawnLocationIntro, which may also set
				// animIntro.
				while(waitingForOverride)
				yield return null;
			}
				
			spawnIntroFX();
			animationPlayIntro();
			
			// From here intro_blendTime is a countdown: clip length minus blend time, e.g. 2.0 s −
			// 0.3 s = 1.7 s, so WALK starts as the clip begins to fade.
			if(animation != null && !string.IsNullOrEmpty(animIntro))
			intro_blendTime = animation[animIntro].length - intro_blendTime;
		
			yield return null;
			
			if(!overrideIntroAnim)
			{
				mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.INTRO);
			}
			else //used for stage 3 boss intro sounds
			{
				if(customIntroSound == 0)
				{
					mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.INTRO_ALT);
				}
				else if(customIntroSound == 1)
				{
					mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.INTRO);
				}
				else if(customIntroSound == 2)
				{
					mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.INTRO_ALT);
				}
				else if(customIntroSound == 3)
				{
					mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.INTRO_ALT2);
				}
			}
		
		}
		
		
		// Extra runs do nothing until the override wait ends.
		if(overrideIntroAnim)
		if(waitingForOverride)
		yield break;
		
		intro_blendTime -= Time.deltaTime;
		introDelay -= Time.deltaTime;
		
		// Both the clip countdown and introDelay must run out.
		if(intro_blendTime <= 0 && introDelay <= 0)
		{
			currentState = (int)enemyState.WALK;
			
			collider.enabled = true;
			controller.detectCollisions = true;

			

			if(overrideIntroAngles)
			{
				LookAtSpawnTarget(0.2f);
			}


			
			StartCoroutine(delayedEnableDeleteDetection());
		}
	}
	
	//this handles the dying process
	public virtual void State_Dying()
	{
		if(lastState != currentState)			
		lastState = currentState; // Set the lastState to the currentState
			
	}

	
	//this is where the enemy return to whatever normal state they were in
	public virtual void KnockBackReturn()
	{
		if(useAltMove)
		{
			currentState = (int)enemyState.WALK_ALT;
		}
		else
		{
			currentState = (int)enemyState.WALK;
		}
	}
	
	//this handles the knockback up orcrossbow arrow bounce back effect
	public virtual void State_Knockback()
	{
		if(lastState != currentState)
		{
			lastState = currentState; // Set the lastState to the currentState
			
			mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.PAIN);
		}
		
		if(knockbackTimeElapsed < knockbackTime)
		{
			//get forward trajectory
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			
			if(controller)
			{
				// A step is taken only if it would not carry the enemy below its spawn x;
				// otherwise it holds still until the time runs out.
				if(transform.position.x + (knockbackSpeed*-forward).x * Time.deltaTime >= initialPosition.x)
				controller.SimpleMove(knockbackSpeed*-forward);
			}
			
			knockbackTimeElapsed += Time.deltaTime;
		}
		else
		{
			KnockBackReturn();
		}
	}
	
	//this handles character currently in freeze state
	public virtual void State_Freeze()
	{
		//store previous state
		if(lastState != currentState)
		{
			// lastState is the state being interrupted.
			returnToState = lastState;
			lastState = currentState;
		}
		
		if(Time.fixedTime >= frozenUntil)
		{
			currentState = returnToState;
		}
	}
	
	public virtual void State_Freeze_Exit()
	{
		if(freezeModelInstance)
		{
			Destroy(freezeModelInstance);
			fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FREEZE_FINISH);
		}
		
		if(freezeEffect)
		Instantiate(freezeEffect, gameObject.transform.position+new Vector3(0,freezeEffectVertOffset,0), gameObject.transform.rotation);
		
	}

	//*********************************************
	//******* ANIMATION FUNCTIONS *****************
	//*********************************************
	
	//this plays the walk anims
	public virtual void animationPlayWalk()
	{
		string anims = GetRandomAnim(anims_Walk);
		
		if(!string.IsNullOrEmpty(anims))
		{
		animation[anims].normalizedTime = Random.Range(0.0f, 1.0f); //random starting position so they arent all animating in sync
		animation[anims].wrapMode = WrapMode.Loop;
		animation.CrossFade(anims, 0.3f);
		}
	}
	
	public virtual void animationPlayWalkAlt()
	{
		string anims = GetRandomAnim(anims_WalkAlt);
		
		if(!string.IsNullOrEmpty(anims))
		{
		animation[anims].normalizedTime = Random.Range(0.0f, 1.0f); //random starting position so they arent all animating in sync
		animation[anims].wrapMode = WrapMode.Loop;
		animation.CrossFade(anims, 0.3f);
		}
	}
	
	//this plays the attack primary anim
	public virtual void animationPlayAttack()
	{
		
		animAttack = GetRandomAnim(anims_Attack);
		
		if(!string.IsNullOrEmpty(animAttack))
		{
		animation[ animAttack ].wrapMode = WrapMode.Once;
		animation.CrossFade( animAttack, 0.3f);
		}
	}
	
	//this plays the attack secondary anim
	public virtual void animationPlayAttackAlt()
	{
		
		animAttack = GetRandomAnim(anims_AttackAlt);
		
		if(!string.IsNullOrEmpty(animAttack))
		{
		animation[ animAttack ].wrapMode = WrapMode.Once;
		animation.CrossFade( animAttack, 0.3f);
		}
	}
	
	//this plays the pain primary anim
	public virtual void animationPlayPain()
	{
		string anims = GetRandomAnim(anims_Pain);
		if(!string.IsNullOrEmpty(anims))
		animation.CrossFade( anims, 0.05f);
	}
	
	//this plays the pain secondary anim
	public virtual void animationPlayPainAlt()
	{
		string anims = GetRandomAnim(anims_PainAlt);
		if(!string.IsNullOrEmpty(anims))
		animation.CrossFade( anims, 0.05f);
	}
	
	//this plays the idle anims
	public virtual void animationPlayIdle()
	{
		string anims = GetRandomAnim(anims_Idle);
		
		if(!string.IsNullOrEmpty(anims))
		{
		animation[ anims ].wrapMode = WrapMode.Loop;			
		animation.Play( anims );
		}
	}
	
	//this plays the intro anim
	public virtual void animationPlayIntro()
	{
		
		if(!overrideIntroAnim)
			animIntro = GetRandomAnim(anims_Intro);
		
		if(!string.IsNullOrEmpty(animIntro))
		{
			animation[ animIntro ].wrapMode = WrapMode.Once;
			animation.Play( animIntro );
		}
	}

	
	//this plays the idle anims before intro in cutscenes
	public virtual void animationPlayOverrideIdle()
	{
		if(!string.IsNullOrEmpty(animOverride))
		{
			animation[ animOverride ].wrapMode = WrapMode.Loop;			
			animation.Play( animOverride );
		}
	}
	
	//this plays the  knockup primary anim
	public virtual void animationPlayKnockback()
	{
		string anims = GetRandomAnim(anims_Knockback);
		
		if(!string.IsNullOrEmpty(anims))
		{
		animation[ anims ].wrapMode = WrapMode.Once;
		animation.CrossFade( anims, 0.05f, PlayMode.StopAll );
		}
	}
	
	//this plays the knockup secondary anim
	public virtual void animationPlayKnockbackAlt()
	{
		string anims = GetRandomAnim(anims_KnockbackAlt);
		
		if(!string.IsNullOrEmpty(anims))
		{
		animation[ anims ].wrapMode = WrapMode.Once;
		animation.CrossFade( anims, 0.05f, PlayMode.StopAll );
		}
	}
	
	//this plays the transition anim
	public virtual void animationPlayTransition()
	{
		animTransition = GetRandomAnim(anims_Transition);
		if(!string.IsNullOrEmpty(animTransition))
		{
		animation[ animTransition ].wrapMode = WrapMode.Once;
		animation.CrossFade( animTransition, 0.05f, PlayMode.StopAll );
		}
	}
	
	
	//*********************************************
	//******* MISC FUNCTIONS **********************
	//*********************************************
	
	//this returns the current state
	public virtual int GetState()
	{
		return currentState;
	}
	
	//this sets the state to a new one
	public virtual void SetState(int newState)
	{
		currentState = newState;
	}
	
	//this handles the death anims and timer
	public virtual IEnumerator Die(int deathState)
	{
		if(freezeModelInstance)
		{
			Destroy(freezeModelInstance);
			fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FREEZE_FINISH);
		}
		
		string animDeath = "";
		
		// Enemies killed while walking prefer walking death clips and fall back to the standard
		// set.
		if(deathState == (int)enemyState.WALK || deathState == (int)enemyState.WALK_ALT)
		{
			if(anims_DeathWalking.Length != 0)
			{
				animDeath = GetRandomAnim(anims_DeathWalking);
			}
			else
			{
				animDeath = GetRandomAnim(anims_Death);
			}
		}
		else
		{
			//get the random death anim
			animDeath = GetRandomAnim(anims_Death);
		}
		
		// With no death clip the object is destroyed at once and its collider stays on.
		if(!string.IsNullOrEmpty(animDeath))
		{
			collider.enabled = false;
		animation[ animDeath ].wrapMode = WrapMode.Once;			
		animation.CrossFade( animDeath, 0.1f, PlayMode.StopAll );
		
		while(animation.IsPlaying(animDeath)){
		yield return null;
		}
		}
		
		//Destroy the game object after death
		Destroy(gameObject);
	}
	
	//This instantiates the prefabs attached to the enemy at the location you input in the array parameter.
	public virtual void AttachProps()
	{
		if(props.Length != 0)
		{
			
			GameObject newProperty = null;
			foreach(Props prop in props)
			{
				if(prop.prop && prop.attachToTransform)
				{
					newProperty = Instantiate(prop.prop, prop.attachToTransform.position+prop.offset, prop.attachToTransform.rotation) as GameObject;
					newProperty.transform.parent = prop.attachToTransform;
				}
			}
			
		}
	}
	
	//This is used to randomly pick one of the animations in the list.
	public virtual string GetRandomAnim(string[] animList)
	{
		//random anim time
		if(animList.Length != 0)
		{
			// Integer Random.Range excludes the upper bound, so every index is reachable.
			int randomAnim = Random.Range(0, animList.Length);
			return animList[randomAnim];
		}
		else
		{
			// An empty list warns and returns an empty string, which the play helpers skip.
			Debug.LogWarning("GetRandomAnim FAILED for "+this.name);
			return string.Empty;
		}
	}
	
	//Used to determine which units are flying and will ignore raining effects that drown grounded units.
	public virtual bool IsFlying()
	{
		return isFlying;
	}
	
	//Used to spawn transition ground fx
	public virtual void spawnTransitionFX()
	{
		if(transitionEffect)
		{
			Instantiate( transitionEffect, transform.position + transitionEffectOffset, new Quaternion( 0, 0, 0, 0 ) );
		}
		
	}
	
	//Used to spawn intro ground fx or override the underground fx used for intro anims
	public virtual void spawnIntroFX()
	{
		if(!overrideIntroAnim)
		{
			// Used to show unique spawn ground FX other than intro anim
			if(introEffect)
			{
				Instantiate( introEffect, transform.position + introEffectOffset, new Quaternion( 0, 0, 0, 0 ) );
			}
		}
		else
		{
			//Used to spawn different effects for different levels
			if(overrideIntroEffect)
			{
				Instantiate(overrideIntroEffect, transform.position, Quaternion.identity);
			}
		}
	}
	
	//This function is used by the mainloop to turn the enemies around that are captured
	public virtual void ReverseDirection(GameObject fortPiece)
	{
		// Check to see if the player has captured this enemy already
		if(dragging != true)
		{
			
			// Set the state to captured so it will move back towards 0 X
			currentState = (int)enemyState.CAPTURE;
			
			// Store the enemy was just captured so it doesnt keep reforming the wall
			dragging = true;
		
		}
	}
	
	//This function is responsible for all the functions of playing the attack anim regularly or with scripted behavior overrides
	public virtual void AttackMe(fc_fortpiece fortPiece)
	{
		fortPieceToAttack = fortPiece;
		
		// A captured enemy reaching a fortpiece dies and scores instead of attacking.
		if(currentState == (int)enemyState.CAPTURE)
		{
			
			//play the death sound
			mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.DEATH);
			
			//* remember state before death begins so we can check what the previous state was for other effects
			int lookBackState = currentState;
			
			//GET TO THE CHOPPA!!!  Ouch, and release the dead
			currentState = (int)enemyState.DYING;
			
			//add chance to spawn a pickup from the captured enemy
			if(Random.Range(0.0f,1.0f) <= dropChance)
			{
				StartCoroutine(DeathPickupDrop());
			}
			
			DeTargeted();
			// Started before AddScore. The coroutine runs up to its first yield now, which sets
			// killCountNum for the score below.
			StartCoroutine(DeleteHealthUIValue());
			
			// Score is XP × killCountNum, doubled in hard mode: XP 3 at kill count 2 gives 6, or
			// 12.
			if(mainloopScript.hardModeActive)
			statTracker.AddScore(XP*2*killCountNum);
			else
			statTracker.AddScore(XP*killCountNum);
			
			StartCoroutine(Die(lookBackState));

		}
		//check which attack anim.
		else
		{
			
			if(useAltAttack)
			{
				currentState = (int)enemyState.ATTACK_ALT;
			}
			else
			{
				currentState = (int)enemyState.ATTACK;
			}
		}
	}
	
	//this function puts the enemy straight into the death state
	public virtual void EnterDeathState()
	{
		
		//* remember state before death begins so we can check what the previous state was for other effects
		int lookBackState = currentState;

		// Unlike a kill by damage, this gives no score and no pickup.
		currentState = (int)enemyState.DYING;
		DeTargeted();
		
		if(isBonus)
		mainloopScript.bonusEnemyActive = false;
		
		// The health bar goes at once instead of fading.
		Destroy(healthBarGOPointer);
		
		StartCoroutine(Die(lookBackState));
		
		//* Play the death sound
		mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.DEATH);
	}
	
	//* Which weakness index does this damagetype check
	public virtual damageKindEnum DamageKind(int damageType)
	{
		// Reads the same multiplier DamageByType uses: above 1 is CRITICAL, exactly 1 NONE, below
		// 1 IMMUNE. PRECALCULATED and unlisted types read NONE.
		damageKindEnum tempKind = damageKindEnum.NONE;
		
		switch(damageType)
		{
		
		case(int)damageClass.DAMAGE_DEFAULT:
			if(damagedByDefault > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByDefault == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByDefault < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
		
		case(int)damageClass.DAMAGE_AOE_GROUND:
			if(damagedByAoeGround > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByAoeGround == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByAoeGround < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_AOE_IMPACT:
			if(damagedByAoeImpact > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByAoeImpact == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByAoeImpact < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_LASER:
			if(damagedByLaser > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByLaser == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByLaser < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_SPREAD:
			if(damagedBySpread > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedBySpread == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedBySpread < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_SUPERSHOT:
			if(damagedBySuperShot > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedBySuperShot == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedBySuperShot < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_FREEZE:
			if(damagedByFreeze > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByFreeze == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByFreeze < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_PRECALCULATED:
			tempKind = damageKindEnum.NONE;
			break;
			
		case(int)damageClass.DAMAGE_ROCKET:
			if(damagedByRocket > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByRocket == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByRocket < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
		
		case(int)damageClass.DAMAGE_TURRET:
			if(damagedByTurret > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByTurret == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByTurret < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_SUPER_PUMPKIN:
			if(damagedBySuperPumpkin > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedBySuperPumpkin == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedBySuperPumpkin < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
			
		case(int)damageClass.DAMAGE_FEAR:
			if(damagedByFear > 1)
			tempKind = damageKindEnum.CRITICAL;
			else if(damagedByFear == 1)
			tempKind = damageKindEnum.NONE;
			else if(damagedByFear < 1)
			tempKind = damageKindEnum.IMMUNE;
			break;
		}
		
		return tempKind;
	}
	
	//This takes the enemies weak resistence data and returns the value after resistance is applied.
	public virtual float DamageByType(float damage, int damageType)
	{
		// Unlisted damage types return 0.
		float adjustedDamage=0;

		switch(damageType)
		{
		
		// Resistance damage: Default
		case (int)damageClass.DAMAGE_DEFAULT:
			adjustedDamage = damage*damagedByDefault*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
		
		// Resistance damage: AOE
		case (int)damageClass.DAMAGE_AOE_GROUND:
			adjustedDamage = (damage)*(damagedByAoeGround)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: Ground Impact
		case (int)damageClass.DAMAGE_AOE_IMPACT:
			adjustedDamage = (damage)*(damagedByAoeImpact)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: Laser
		case (int)damageClass.DAMAGE_LASER:
			adjustedDamage = (damage)*(damagedByLaser)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: Spread Shot
		case (int)damageClass.DAMAGE_SPREAD:
			adjustedDamage = (damage)*(damagedBySpread)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: Super Shot
		case (int)damageClass.DAMAGE_SUPERSHOT:
			adjustedDamage = (damage)*(damagedBySuperShot)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: Freeze
		case (int)damageClass.DAMAGE_FREEZE:
			adjustedDamage = (damage)*(damagedByFreeze)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: GodMode
		case (int)damageClass.DAMAGE_PRECALCULATED:
			// Passed through unscaled because it was already adjusted, e.g. damage queued during
			// the intro.
			adjustedDamage = (damage);
			break;
			
		// Resistance damage: Rocket
		case (int)damageClass.DAMAGE_ROCKET:
			adjustedDamage = (damage)*(damagedByRocket)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
		
		// Resistance damage: Turret
		case (int)damageClass.DAMAGE_TURRET:
			adjustedDamage = (damage)*(damagedByTurret)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: Super Pumpkin
		case (int)damageClass.DAMAGE_SUPER_PUMPKIN:
			adjustedDamage = (damage)*(damagedBySuperPumpkin)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
			
		// Resistance damage: Fear
		case (int)damageClass.DAMAGE_FEAR:
			adjustedDamage = (damage)*(damagedByFear)*mainloopScript.MASTER_DAMAGE_ENEMIES;
			break;
		}

		// The attack boost skips PRECALCULATED, so queued damage is not boosted twice. Example: 10
		// laser damage, damagedByLaser 1.5 and master 1 give 15; a boost of 2 gives 30.
		if(pickupManager.Powerups.attackBoost.active && damageType != (int)damageClass.DAMAGE_PRECALCULATED)
		{
			adjustedDamage *= pickupManager.Powerups.attackBoost.upgradeSettings[@global.GetUnlockLevelSlot((int)pickupManager.Powerups.attackBoost.upgradeLevel)];	
		}
		
		return adjustedDamage;
	}
	
	//This function handles the enemies pickup drop chances. They can drop an item or not, also they can drop a different item based on the enemies set pickup num class.
	public virtual IEnumerator DeathPickupDrop()
	{
		pickupManager.StartCoroutine(pickupManager.SelectPickup((int)enemyPickupClass, transform.position));
		yield break;
	}	
	
	//This function contains all the enemies damage resistance data in case there are any relative commands that need to be applied. This also controls all the implecations related to taking damage from the weapon calls such as knockback, etc.
	public virtual void TakeDamage(float damage, int damageType)
	{

		
		float adjustedDamage = damage;
		
		// During the intro, damage is only queued, already adjusted; State_Walk applies it.
		if(currentState == (int)enemyState.INTRO)
		{
			queuedDamage += DamageByType(damage,damageType);
		}
		else if(currentState != (int)enemyState.DYING)
		{
			adjustedDamage = DamageByType(damage,damageType);
			
			// Rounded up, so 2.3 costs 3 health and any positive amount costs at least 1.
			health -= Mathf.Ceil(adjustedDamage);   // Subtract the damage
			
			if(adjustedDamage > 0)
			{
				if(mainloopScript.hardModeActive)
				{
					// Hard mode shows a larger number without changing the health lost: 2.3 ×
					// 3.125 = 7.19, shown as 8.
					StartCoroutine(UpdateHealthUIValue(Mathf.Ceil(adjustedDamage*(3f+(1f/8f))), DamageKind(damageType)));
				}
				else
				{
					StartCoroutine(UpdateHealthUIValue(Mathf.Ceil(adjustedDamage), DamageKind(damageType)));
				}
			}
			
			// Do we play a pain anim
			if(health < initialHealth && health > 0 && currentState != (int)enemyState.FREEZE && currentState != (int)enemyState.KNOCKBACK && currentState != (int)enemyState.TRANSITION && damageType != (int)damageClass.DAMAGE_PRECALCULATED)
			{
				// Pain is skipped during freeze, knockback and transition, and for precalculated
				// damage.
				mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.PAIN);
				
				if(!hasTransitioned || anims_PainAlt.Length < 1)
				{
					animationPlayPain();
				}
				else
				{
					animationPlayPainAlt();
				}
			}
			// ... or do we play the death anim if their health has dropped to or below 0
			else if(health <= 0)
			{
				// Recorded before the health UI teardown, which skips the multi-kill display for
				// super-pumpkin kills.
				killedByDamage = (damageClass)damageType;
				
				mainloopScript.PlayEnemySound((int)enemySoundCatagory, enemySound.DEATH);
				
				//* remember state before death begins so we can check what the previous state was for other effects
				int lookBackState = currentState;
				
				//GET TO THE CHOPPA!!!  Ouch, and release the dead
				currentState = (int)enemyState.DYING;
				
				//add chance to spawn a pickup from the killed enemy
				if(Random.Range(0.0f,1.0f) <= dropChance)
				{
					StartCoroutine(DeathPickupDrop());
				}
				
				DeTargeted();
				
				// Must start before AddScore below, since it sets killCountNum.
				StartCoroutine(DeleteHealthUIValue());
				
				if(mainloopScript.hardModeActive)
				statTracker.AddScore(XP*2*killCountNum);
				else
				statTracker.AddScore(XP*killCountNum);

				StartCoroutine(Die(lookBackState));
				
			}
		}
	}
	
	//This function removes the enemy and its UI elements immediately.
	public virtual void DeleteMe()
	{
		// Markers are returned first, because a marker parented to this enemy would be destroyed
		// with it.
		DeTargeted();
		
		if(isBonus)
		mainloopScript.bonusEnemyActive = false;
		
		Destroy(healthBarGOPointer);
		Destroy(gameObject);
	}
	
	//This checks all the default transition conditions and sets it to start a transition state.
	public virtual IEnumerator QueueTransition()
	{
		if(currentState != (int)enemyState.DYING)
		{
			
		// Waits until the enemy is out of knockback, freeze and capture and that state's exit has
		// also been handled, i.e. lastState no longer names one of them.
		while(currentState == (int)enemyState.KNOCKBACK || currentState == (int)enemyState.FREEZE || currentState == (int)enemyState.CAPTURE || (currentState != (int)enemyState.KNOCKBACK && lastState == (int)enemyState.KNOCKBACK) || (currentState != (int)enemyState.FREEZE && lastState == (int)enemyState.FREEZE) || (currentState != (int)enemyState.CAPTURE && lastState == (int)enemyState.CAPTURE))
		{
			yield return null;
		}
		
		// Death may have come during the wait.
		if(currentState != (int)enemyState.DYING)
		{
			
		// Grant access to the Alternate State Behavior
		useAltMove = true;
		useAltAttack = true;

		currentState = (int)enemyState.TRANSITION;
		}
		
		}
	}
	
	//This is primarily called by the targetting manager, and places the target UI marker on this unit.
	public virtual void Targeted(Vector3 hitPoint, int useTarget)
	{
		if(currentState != (int)enemyState.DYING)
		{

			// useTarget picks marker 1 or 2; other values change nothing.
			if(useTarget == 1)
			{
				usingTargetUI_1 = true;
			}
			else if(useTarget == 2)
			{
				usingTargetUI_2 = true;
			}
			
			// A zero hit point means none was given. The marker then goes to the enemy's ground
			// position (y 0) and is parented so it follows.
			if(hitPoint != Vector3.zero)
			{
				if(useTarget == 1)
				{
					targetUI01GO.transform.position = hitPoint;
				}
				else if(useTarget == 2)
				{
					targetUI02GO.transform.position = hitPoint;
				}
			}
			else
			{
				if(useTarget == 1)
				{
					targetUI01GO.transform.position = transform.position;
					Vector3 groundPos = targetUI01GO.transform.position;
					groundPos.y = 0;
					targetUI01GO.transform.position = groundPos;
					targetUI01GO.transform.parent = gameObject.transform;
				}
				else if(useTarget == 2)
				{
					targetUI02GO.transform.position = transform.position;
					Vector3 groundPos = targetUI02GO.transform.position;
					groundPos.y = 0;
					targetUI02GO.transform.position = groundPos;
					targetUI02GO.transform.parent = gameObject.transform;
				}
			}
		}
	}
	
	public virtual void DeTargetSingle(int uiTarget)
	{
		// Releases a marker only if this enemy claimed it.
		if(usingTargetUI_1 && uiTarget == 1)
		{
			usingTargetUI_1 = false;
			targetUI01GO.transform.position = targetUIHoldingGO.transform.position;
			targetUI01GO.transform.parent = null;
		}
		else if(usingTargetUI_2 && uiTarget == 2)
		{
			usingTargetUI_2 = false;
			targetUI02GO.transform.position = targetUIHoldingGO.transform.position;
			targetUI02GO.transform.parent = null;
		}
	}
	
	public virtual void DeTargeted()
	{
		if(usingTargetUI_1)
		{
			targetUI01GO.transform.position = targetUIHoldingGO.transform.position;
			targetUI01GO.transform.parent = null;
		}
		
		if(usingTargetUI_2)
		{
			targetUI02GO.transform.position = targetUIHoldingGO.transform.position;
			targetUI02GO.transform.parent = null;
		}
	}
	
	//* This function changes the healthbar fill value based on the new health value minus damage from a projectile
	public virtual IEnumerator UpdateHealthUIValue(float intDamageAmount, damageKindEnum intDamageKind)
	{
		// No health bar, nothing to update.
		if(!healthBarGOPointer) yield break;
		
		// Fraction of starting health, e.g. 30 of 40 gives 0.75.
		healthBar.Value = (health+0)/(initialHealth+0);
		
		//* If the enemy is chosen to have a healthbar and the healthbar is hidden set it to visable after being damaged
		if(healthBar.Value < 1 && healthBarVisable == false)
		{
			// The bar stays hidden until health first drops below full.
			healthBarVisable = true;
			healthBarBGTransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
		}
		
		//* This updates the healthbar health is there are changes to be made
		if(healthBarVisable == true)
		{
			
			//* Changes the healthbar fill color based on levels of health left
			if(healthBar.Value > .66f)
				healthBar.Color = new Color(0,1,0,1);
			else if(healthBar.Value < .33f)
				healthBar.Color = new Color(1,0,0,1);
			else
				healthBar.Color = new Color(1,.5f,0,1);

			//* This spawns the number that fades out when an enemy is damaged
			if(!healthBarHealthFeedbackTransformPointer.gameObject.GetComponent<Renderer>().enabled)
			{ 
				// Reached only when no number is showing, so hits during a running number
				// animation add none of their own.
				healthBarHealthFeedbackSpriteText.Text = "-"+intDamageAmount.ToString();
		        
				
				switch(intDamageKind)
				{
				case damageKindEnum.IMMUNE:
					healthBarHealthFeedbackSpriteText.Color = Color.yellow;
					healthBarHealthFeedbackFadeSprite = FadeText.Do(healthBarHealthFeedbackSpriteText, EZAnimation.ANIM_MODE.To, new Color(1,1,0,1), new Color(1,1,0,0), EZAnimation.linear, healthBarHealthFeedbackTransformPointer.gameObject.animation["HealthBar_damage_anim"].length);
		        	break;
				
				case damageKindEnum.CRITICAL:
					healthBarHealthFeedbackSpriteText.Color = Color.red;
					healthBarHealthFeedbackFadeSprite = FadeText.Do(healthBarHealthFeedbackSpriteText, EZAnimation.ANIM_MODE.To, new Color(1,.5f,.5f,1), new Color(1,.5f,.5f,0), EZAnimation.linear, healthBarHealthFeedbackTransformPointer.gameObject.animation["HealthBar_damage_anim"].length);
					break;
					
				case damageKindEnum.NONE:
					healthBarHealthFeedbackSpriteText.Color = Color.white;
					healthBarHealthFeedbackFadeSprite = FadeText.Do(healthBarHealthFeedbackSpriteText, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), new Color(1,1,1,0), EZAnimation.linear, healthBarHealthFeedbackTransformPointer.gameObject.animation["HealthBar_damage_anim"].length);
					break;
				
				default:
					healthBarHealthFeedbackSpriteText.Color = Color.white;
					healthBarHealthFeedbackFadeSprite = FadeText.Do(healthBarHealthFeedbackSpriteText, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), new Color(1,1,1,0), EZAnimation.linear, healthBarHealthFeedbackTransformPointer.gameObject.animation["HealthBar_damage_anim"].length);
					break;
				}
				
				healthBarHealthFeedbackFadeSprite.pingPong = false;	
			
				healthBarHealthFeedbackTransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				
				healthBarHealthFeedbackTransformPointer.gameObject.animation["HealthBar_damage_anim"].time = 0;
				healthBarHealthFeedbackTransformPointer.gameObject.animation.Play("HealthBar_damage_anim");
				yield return StartCoroutine(WaitForAnimation(healthBarHealthFeedbackTransformPointer.gameObject, "HealthBar_damage_anim"));
				// The bar may have been destroyed during the wait.
				if(healthBarHealthFeedbackTransformPointer)
				healthBarHealthFeedbackTransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
		    }
		}
	}
	
	//This function fades out one slice of the killcount feedback
	public virtual void SpriteShowAndFadeOutButton(FadeSprite intFadeSprite, UIButton intSprite)
	{
		intFadeSprite = FadeSprite.Do((SpriteRoot)intSprite, EZAnimation.ANIM_MODE.To, new Color(.5f,.5f,.5f,1), new Color(.5f,.5f,.5f,0), EZAnimation.linear, healthBarBonusFeedbackBGTransformPointer.gameObject.animation["HealthBar_bonus_anim"].length);
		intFadeSprite.pingPong = false;
	}
	
	//This function destroys the healthbar and fader along with the character its attached to
	public virtual IEnumerator DeleteHealthUIValue()
	{
		//* seems safer to allow any bonus kill effect to die before reallowing bonus kill clean up code to run for another bonus enemy.
		if(isBonus)
		mainloopScript.bonusEnemyActive = false;

		// Snap the bar to the enemy once more, then hide it.
		if(healthBarGOPointer)
		{
			interHealthPosition = mainCamera.WorldToScreenPoint(gameObject.transform.position + (Vector3.up * uiHealthBarVerticalOffset));
			healthBarGOPointer.transform.position = uiCamera.camera.ScreenToWorldPoint(interHealthPosition);
			healthBarVisable = false;
			healthBarBGTransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			healthBarGOPointer.gameObject.GetComponent<Renderer>().enabled = false;
		}
		
		//gives a multikill count value to the UI knowing how many the player killed
		if(!isBonus && mainloopScript.bonusEnemyActive == false && killedByDamage != damageClass.DAMAGE_SUPER_PUMPKIN)
		{
			// Multi-kill display only for non-bonus kills while no bonus enemy is active and not
			// by super pumpkin. This also sets killCountNum, which the callers' score uses even
			// when there is no bar.
			killCountNum = mainloopScript.MultiKillCount();
			if(!healthBarGOPointer) yield break;
			// Slices are cumulative: a count of 3 shows slices 1 to 3. Counts outside 1 to 5 show
			// only the background.
			switch(killCountNum)
			{
			case 1:
				healthBarBonusFeedbackSlice01TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice01FadeSprite, healthBarBonusFeedbackSlice01Sprite);
				break;
			case 2:
				healthBarBonusFeedbackSlice01TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice01FadeSprite, healthBarBonusFeedbackSlice01Sprite);
				healthBarBonusFeedbackSlice02TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice02FadeSprite, healthBarBonusFeedbackSlice02Sprite);
				break;
			case 3:
				healthBarBonusFeedbackSlice01TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice01FadeSprite, healthBarBonusFeedbackSlice01Sprite);
				healthBarBonusFeedbackSlice02TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice02FadeSprite, healthBarBonusFeedbackSlice02Sprite);
				healthBarBonusFeedbackSlice03TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice03FadeSprite, healthBarBonusFeedbackSlice03Sprite);
				break;
			case 4:
				healthBarBonusFeedbackSlice01TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice01FadeSprite, healthBarBonusFeedbackSlice01Sprite);
				healthBarBonusFeedbackSlice02TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice02FadeSprite, healthBarBonusFeedbackSlice02Sprite);
				healthBarBonusFeedbackSlice03TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice03FadeSprite, healthBarBonusFeedbackSlice03Sprite);
				healthBarBonusFeedbackSlice04TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice04FadeSprite, healthBarBonusFeedbackSlice04Sprite);
				break;
			case 5:
				healthBarBonusFeedbackSlice01TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice01FadeSprite, healthBarBonusFeedbackSlice01Sprite);
				healthBarBonusFeedbackSlice02TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice02FadeSprite, healthBarBonusFeedbackSlice02Sprite);
				healthBarBonusFeedbackSlice03TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice03FadeSprite, healthBarBonusFeedbackSlice03Sprite);
				healthBarBonusFeedbackSlice04TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice04FadeSprite, healthBarBonusFeedbackSlice04Sprite);
				healthBarBonusFeedbackSlice05TransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
				SpriteShowAndFadeOutButton(healthBarBonusFeedbackSlice05FadeSprite, healthBarBonusFeedbackSlice05Sprite);
				break;
			}
			
			healthBarBonusFeedbackBGFadeSprite = FadeSprite.Do((SpriteRoot)healthBarBonusFeedbackBGSprite, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), new Color(1,1,1,0), EZAnimation.linear, healthBarBonusFeedbackBGTransformPointer.gameObject.animation["HealthBar_bonus_anim"].length);
			healthBarBonusFeedbackBGFadeSprite.pingPong = false;	
		
			healthBarBonusFeedbackBGTransformPointer.gameObject.GetComponent<Renderer>().enabled = true;
			
			healthBarBonusFeedbackBGTransformPointer.gameObject.animation["HealthBar_bonus_anim"].time = 0;
			healthBarBonusFeedbackBGTransformPointer.gameObject.animation.Play("HealthBar_bonus_anim");
			Destroy(healthBarGOPointer, healthBarBonusFeedbackBGTransformPointer.gameObject.animation["HealthBar_bonus_anim"].length); // goes even if the enemy is destroyed first
			
			yield return StartCoroutine(WaitForAnimation(healthBarBonusFeedbackBGTransformPointer.gameObject, "HealthBar_bonus_anim"));

			if(healthBarBonusFeedbackBGTransformPointer)
			healthBarBonusFeedbackBGTransformPointer.gameObject.GetComponent<Renderer>().enabled = false;
			Destroy(healthBarGOPointer);
		}
		else
		{
			// Without the multi-kill display, the bar goes after 0.75 seconds.
			Destroy(healthBarGOPointer, 0.75f);
		}
	}
	
	//This function updates the current healthUIs visual coordinates
	public virtual void UpdateHealthUIScreenPlacement()
	{
		if(healthBarVisable == true)
		{
			if(healthBarGOPointer)
			{
				// World point above the enemy, to a screen point on the game camera, to a world
				// point for the UI camera, so the bar tracks the enemy on screen.
				interHealthPosition = mainCamera.WorldToScreenPoint(gameObject.transform.position + (Vector3.up * uiHealthBarVerticalOffset));
				healthBarGOPointer.transform.position = uiCamera.camera.ScreenToWorldPoint(interHealthPosition);
			}
		}
		
	}
	
	//This function sets the KnockBack state settings
	public virtual void KnockBack_sub(float kTime, float kDistance)
	{
		currentState = (int)enemyState.KNOCKBACK;
		knockbackTimeElapsed = 0;
		knockbackTime = kTime*knockbackByAny;  // Sets the time the enemy is thrown
		// Equals kDistance / kTime, since knockbackByAny cancels; time and distance both scale by
		// it. kTime 0.5, kDistance 100 and knockbackByAny 0.5 give 0.25 s at 200 per second, 50
		// units.
		knockbackSpeed = kDistance*knockbackByAny/(kTime*knockbackByAny);  // Sets the distance the enemy is thrown and the speed it is thrown back with
		if(!useAltMove && !useAltAttack)
		{
			animationPlayKnockback();
		}
		else
		{
			animationPlayKnockbackAlt();
		}
	}
	
	//This controls the functionality around the KnockBack state settings
	public virtual void Knockback(float kTime, float kDistance)
	{
		// Requiring knockbackByAny above 0 also keeps that factor from zeroing the divisor in
		// KnockBack_sub.
		if(currentState != (int)enemyState.DYING && currentState != (int)enemyState.INTRO && currentState != (int)enemyState.FREEZE && currentState != (int)enemyState.CAPTURE && knockbackByAny > 0)
		{
			KnockBack_sub(kTime, kDistance);
		}
	}
	
	//This function freezes the enemy and applies the freeze effect
	public virtual void Freeze(float freezeTime)
	{
		if(currentState != (int)enemyState.DYING && !immuneToFreezeEffect)
		{
			// Each call replaces the end time.
			frozenUntil = Time.fixedTime + freezeTime;
			
			//immobilize the enemy and show the freeze model
			if(currentState != (int)enemyState.FREEZE)
			{
				// The freeze model is made only on entering the freeze, not on repeats.
				if(freezeModel && !freezeModelInstance)
				{
					freezeModelInstance = Instantiate(freezeModel, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				}
				if(freezeModelInstance)
				freezeModelInstance.gameObject.transform.localScale = new Vector3(freezeModelScale,freezeModelScale,freezeModelScale);
			}
			
			animFreezeCancel = GetRandomAnim(anims_Walk);
			animation[animFreezeCancel].wrapMode = WrapMode.Loop;			
			animation.CrossFade(animFreezeCancel, 0.2f, PlayMode.StopAll);
			animation.Stop();
			// State_Freeze stores the interrupted state on its first frame.
			currentState = (int)enemyState.FREEZE;
		}
	}

	//This function contains the instructions around the capture effect performed by enemies when they are set to that state. Such as setting them back to default states.
	public virtual void Fear_sub(float fearChance)
	{
		
		float rand = Random.Range(0.0f,1.0f);
		
		// The chance is scaled by affectedByFear: 0.4 × 0.5 succeeds on about 20% of calls.
		if(rand <= fearChance*affectedByFear)
		{
			currentState = (int)enemyState.CAPTURE;
		}
	}
	
	//This controls the capture effect functions
	public virtual void Fear(float fearChance)
	{
		if(currentState != (int)enemyState.DYING && currentState != (int)enemyState.FREEZE && !fearLock && !hasTransitioned)
		{
			Fear_sub(fearChance);
		}
	}
	
	public virtual void ReturnFromFear()
	{
		fearLock = true;
		if(!useAltMove){ currentState = (int)enemyState.WALK; }
		else{ currentState = (int)enemyState.WALK_ALT; }
	}
	
	//This flips an angle by 180 degrees
	public virtual float EulerFlip180(float degree)
	{
		// Input in 0..360 gives output in (0, 360]: 90 gives 270, 270 gives 90, 180 gives 360.
		degree += 180;
		
		if(degree > 360)
		{
			degree -= 360;
		}
		
		return degree;
	}
	
	//This function handles slowing the enemy down, it takes the percentage of slow and time of slow and controls the intensity
	public virtual void Slow(float slowTime, float slowPercent)
	{
		if(currentState != (int)enemyState.DYING && slowedByAny > 0)
		{
			// If they trigger slow again, it keeps the stronger slow
			float inter = ((1 - slowedByAny)*(1 - slowPercent)) + slowPercent;
			
			// The computed value is a speed multiplier, so slowPercent is the fraction of speed
			// kept. slowedByAny 0.5 and slowPercent 0.4 give 0.5 × 0.6 + 0.4 = 0.7. A lower value
			// is the stronger slow and wins.
			if(currentSlowValue == 1 || inter < currentSlowValue)
			{
				currentSlowValue = inter;
			}
			
			// The duration refreshes even when a weaker slow is ignored.
			slowedUntil = Time.fixedTime + slowTime;
		}
	}
	
	public virtual void SpawnLocationIntro(string spawnAnimation)
	{
			// Ends the override wait in State_Intro. animIntro is kept, since animationPlayIntro
			// does not replace it while overrideIntroAnim is set.
			animIntro = spawnAnimation;
			waitingForOverride = false;
	}
	
	//Used by some enemies to face the camera at a 90 degree angle during their intro anims
	public virtual void LookPerpendicular()
	{
		// The look point shares this enemy's z and sits at y 0, so the enemy turns toward the
		// target along x only.
		Vector3 target = fc_mainloop.InstanceScript.currentStageScript.spawnRotationTarget.transform.position;
		target.y = 0;
		target.z = transform.position.z;
				
		transform.LookAt( target );
	}
	
	//Call for the enemy to look at a pre-defined target
	public virtual void LookAtSpawnTarget(float timeToLook)
	{
		StartCoroutine(LookAtTarget(mainloopScript.currentStageScript.spawnRotationTarget, timeToLook));
	}
	
	//Lerp for the enemy to turn towards a target
	public virtual IEnumerator LookAtTarget(GameObject lookTarget, float timeToLook)
	{
		float currentTime = 0;
		
		Vector3 endPos = lookTarget.transform.position;
		endPos.y = 0;									
		Vector3 startingPos = endPos;
		startingPos.z = transform.position.z;			
		Vector3 currentTargetPos = startingPos;
		
		float totalDif = endPos.z - startingPos.z;
		
		while(currentTime < timeToLook)
		{
			currentTime += Time.deltaTime;
			// Slides the look point's z from the enemy's own z to the target's over timeToLook:
			// from 10 to 50 in 0.2 s, it is 30 at 0.1 s.
			currentTargetPos.z = ((currentTime/timeToLook) * totalDif) + startingPos.z;
			transform.LookAt(currentTargetPos);
			
			yield return null;
		}
		
		// Final exact aim, since the loop's last step can stop short of or pass timeToLook.
		transform.LookAt(endPos);
	}
	
	public virtual bool TriggeredTransition()
	{
		return false;
	}
	
	// This function waits for the animation to finish before finishing
	public virtual IEnumerator WaitForAnimation(GameObject animGO, string animName)
	{
		// Skip a frame so the Play call has taken effect. The wait stops early if the object is
		// destroyed.
		yield return null;
		
		if(animGO != null)
		while(animGO.animation.IsPlaying(animName))
		{
			yield return null;
			if( animGO == null ){ break; }
		}
	}
}
