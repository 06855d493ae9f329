/*
 * Drives one player character: it keeps a current target (an enemy, ground or ground fort), turns
 * toward it, fires the active weapon, holds two weapon slots loaded from Resources, switches
 * between them with coroutines and swaps skins saved in PlayerPrefs. Awake finds the object tagged
 * MainLoop, whose fc_mainloop script supplies the super state, the cooldown-boost powerup, the UI
 * and the audio that most methods read. Targets arrive through CheckTarget, which also calls
 * characterFireHandler; UpdatePlayer calls the handler with fireNow false on each unpaused frame
 * that has a target, so only auto-fire weapons fire from there. The flags nextShotAllowed,
 * switchingWeapons, cancelSwitchAnims and startedSuper are shared by the coroutines and gate
 * firing, switching and super animations. A weapon must be added with AddWeapon and activated
 * through SetWeaponSlot before anything fires, because characterFireHandler returns while
 * activeWeaponScript is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles character actions: targeting, firing, weapon switching, skins and supers
/// </summary>
[System.Serializable]
public class fc_character : MonoBehaviour {
    /// <summary>
    /// When 1, Awake binds the player-one weapon-select UI and UpdatePlayer runs the super
    /// handling; any other value binds the player-two UI. The number is also passed to targets in
    /// Targeted and DeTargetSingle calls.
    /// </summary>
    public int	characterNumber;
    /// <summary>
    /// Prefix of the PlayerPrefs key characterID + "_skin" that Start and EnabledIntro read to pick
    /// the skin.
    /// </summary>
    public string characterID;
    /// <summary>
    /// Set by CheckTarget on each ray hit: false while the hit is tagged GroundFort, which makes
    /// characterFireHandler return before any shot.
    /// </summary>
    internal bool			allowShot    = true;						
    /// <summary>
    /// Minimum gap in seconds between shots, compared against the weapon's last shot time.
    /// ActivateWeapon overwrites it only when the weapon's own value is above 0; UpdateWeaponStatus
    /// overwrites it unconditionally.
    /// </summary>
    internal float 			secondsPerShot     = 0.2f;				
    /// <summary>
    /// World point passed to FireAtPos. Only the TOSS and LOB branches of characterFire update it,
    /// so other fire types reuse whatever value it last held.
    /// </summary>
    internal Vector3		enemyToShootAt = new Vector3(0,0,0);		
    /// <summary>
    /// Copied from the active weapon in ActivateWeapon unless the weapon reports NULL; it selects
    /// the TOSS or LOB branch in CheckTarget and characterFire.
    /// </summary>
    internal weaponFireType	firetype;                                   
    private float			distance;									
    /// <summary>
    /// These clip names are indexed directly on the Animation component by the intro and fanfare
    /// methods, so each must exist as a clip there.
    /// </summary>
    public string			animIntro       = "intro1";					
    public string			animIntroIdle   = "intro_idle";				
    public string			animSuccess     = "level_success";			
    public string			animFail        = "level_fail";				
    /// <summary>
    /// While true, Update skips UpdatePlayer, so no turning or auto-firing happens; EnabledIntro
    /// resets it to false.
    /// </summary>
    public bool             tutorialMode;                              
    /// <summary>
    /// Renderer whose material and sharedMesh SetLoadedSkin replaces; Awake also reads its
    /// sharedMesh name for logging, so it must be assigned.
    /// </summary>
    public SkinnedMeshRenderer              myMesh;
    /// <summary>
    /// Skin last applied by SetLoadedSkin.
    /// </summary>
    internal skinType                       currentSkin;
    /// <summary>
    /// Object currently aimed at. Its tag (Enemy, Ground or GroundFort) decides how UpdatePlayer
    /// turns toward it and which component ClearWeaponTargets de-targets.
    /// </summary>
    private GameObject						target;						
    /// <summary>
    /// Hit point on a ground or fort collider; CheckTarget sets it to zero for enemy targets.
    /// </summary>
    private Vector3							targetPoint     = Vector3.zero; 
    private bool							useTargetPoint;				
    /// <summary>
    /// Enemy position captured by the TOSS branch of characterFire; when that enemy is dying,
    /// characterFireHandler re-aims the ground at this point.
    /// </summary>
    private Vector3							enemyGroundPosition = Vector3.zero;
    /// <summary>
    /// Slerp rate used by UpdatePlayer. With damping 6 and a 60 fps frame (deltaTime about 0.0167)
    /// the fraction is 0.1, so each frame covers about a tenth of the remaining angle.
    /// </summary>
    public float							damping       = 6.0f;		
    public bool								smooth        = true;		
    private RaycastHit						hit;						
    public Camera							gameCamera;					
    private CharacterController				controller;					
    /// <summary>
    /// False from the start of characterFire until one of its exits; characterFireHandler fires
    /// only while true and SetWeaponSlot waits for it before deselecting.
    /// </summary>
    private bool							nextShotAllowed = true;		
    private GameObject						mainloop;					
    /// <summary>
    /// Shared game state: superStatus, pickupManager powerups, UIScriptManager, audioManager,
    /// levelType and selectedCharacter are all read through it.
    /// </summary>
    private fc_mainloop						mainloopScript;				
    /// <summary>
    /// Two slots sized in Awake, indexed 0 and 1; an entry is null when its slot is empty.
    /// </summary>
    internal GameObject[]					slottedWeapons;
    /// <summary>
    /// Parallel to slottedWeapons: AddWeapon and ClearWeapon set and clear both arrays at the same
    /// index together.
    /// </summary>
    internal fc_weapon[]					slottedWeaponScripts;
    /// <summary>
    /// Defaults to 0 and changes only in ActivateWeapon.
    /// </summary>
    private int								activeWeaponSlot;
    /// <summary>
    /// Null until the first ActivateWeapon. The animation helpers dereference it without checks, so
    /// they need a weapon to have been activated.
    /// </summary>
    private fc_weapon						activeWeaponScript;
    /// <summary>
    /// True from the start of a real switch in SetWeaponSlot until its select clip ends or is
    /// cancelled; firing is refused while it is set.
    /// </summary>
    private bool							switchingWeapons;
    /// <summary>
    /// Slot a switch is heading to; the LOB branch of CheckTarget judges readiness from this slot's
    /// weapon during a switch.
    /// </summary>
    private int								switchingToSlot;
    /// <summary>
    /// When unassigned, AddWeapon instantiates nothing and the slot stays null.
    /// </summary>
    public Transform						weaponAttachBone;           
    /// <summary>
    /// Two UI slot objects; their children are the weapon icons that ClearWeapon destroys.
    /// </summary>
    internal GameObject[] 					weaponSlotsUI;              
    /// <summary>
    /// Cooldown-bar script for slot 0; the next field serves slot 1.
    /// </summary>
    private fc_ui_slotomatic 				weaponSlotsUIScript00;
    private fc_ui_slotomatic 				weaponSlotsUIScript01;
    /// <summary>
    /// Prefabs that AttachProps spawns and parents to bones in Awake.
    /// </summary>
    public Props[]							props;						
    /// <summary>
    /// When set, WaitForAnimation_CheckCancel stops waiting early. CheckCancelSwitch and
    /// PlayFanfare set it; SetWeaponSlot and EnabledIntro clear it.
    /// </summary>
    internal bool                           cancelSwitchAnims;
    /// <summary>
    /// Set once by UpdatePlayer when a super starts so StartCharge is launched only once;
    /// SuperCompleted clears it. characterFire bails while it is set.
    /// </summary>
    internal bool                           startedSuper;
    /// <summary>
    /// Particle object spawned by StartSuperChargeFx and parented to the weapon; StopSuperChargeFx
    /// only stops its emission.
    /// </summary>
    internal GameObject                     superChargeFX;
    /// <summary>
    /// Set by CancelCooldowns. The next LOB ground hit with slot 0 active consumes it once and
    /// clears that weapon's last-shot time; the next field does the same for slot 1.
    /// </summary>
    internal bool                           cooldownMissedResetForW1;
    internal bool                           cooldownMissedResetForW2;
    //Animation Returns
    public bool returnFromFanfareSuccess;

    /// <summary>
	/// Awake this instance. Sets weapon scripts, main loop scripts
	/// 
	/// </summary>
	public virtual void Awake () {
        // Both arrays are fixed at two entries, so every slot index passed to AddWeapon,
        // ClearWeapon or SetWeaponSlot must be 0 or 1.
        slottedWeapons = new GameObject[2];
        slottedWeaponScripts = new fc_weapon[2];
        controller = (CharacterController)GetComponent(typeof(CharacterController));
		// FindGameObjectWithTag returns null when nothing carries the tag, so the scene must
		// contain an object tagged MainLoop with an fc_mainloop component for the next line to
		// work.
		mainloop = GameObject.FindGameObjectWithTag("MainLoop");
		mainloopScript = (fc_mainloop)mainloop.GetComponent("fc_mainloop");

        weaponSlotsUI = new GameObject[2];
		// characterNumber 1 takes the player-one select objects; every other number falls through
		// to the player-two objects.
		if (characterNumber == 1)
        {
            weaponSlotsUI[0] = mainloopScript.UIScriptManager.weaponSelectInP101GO;
            weaponSlotsUI[1] = mainloopScript.UIScriptManager.weaponSelectInP102GO;
        }
        else
        {
            weaponSlotsUI[0] = mainloopScript.UIScriptManager.weaponSelectInP201GO;
            weaponSlotsUI[1] = mainloopScript.UIScriptManager.weaponSelectInP202GO;
        }

        // Cached so that firing and cooldown code can start, cancel and highlight the slot bars
        // without looking them up again.
        weaponSlotsUIScript00 = weaponSlotsUI[0].GetComponent("fc_ui_slotomatic") as fc_ui_slotomatic;
        weaponSlotsUIScript01 = weaponSlotsUI[1].GetComponent("fc_ui_slotomatic") as fc_ui_slotomatic;

        // Awake ends by attaching props and starting the looping intro idle; the skin is applied
        // later, in OnEnable and Start.
        AttachProps();
        animationPlayIntroIdle();

		@global.DebugLog(this.name + " : " + myMesh.sharedMesh.name, (int)debugLog.CHARACTERS);
	}

    public virtual void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a character with no saved skin gets
        // the skinType whose value is 0.
        SetLoadedSkin((skinType)PlayerPrefs.GetInt(characterID + "_skin"));
    }

    /// <summary>
	/// Enabled this instance
	/// </summary>
    /// 
    public virtual void EnabledIntro()
    {
        // Resets the per-session flags so a re-enabled character can fire and switch again, and
        // reapplies the saved skin.
        SetLoadedSkin((skinType)PlayerPrefs.GetInt(characterID + "_skin"));
        tutorialMode = false;
        nextShotAllowed = true;
        switchingWeapons = false;
        cancelSwitchAnims = false;
    }

    /// <summary>
    /// Unity calls OnEnable on every enable, including once before Start on first activation, so
    /// the skin is loaded both here and in Start at first.
    /// </summary>
    public virtual void OnEnable()
    {
        EnabledIntro();
    }

    /// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// 
	/// </summary>
	public virtual void Update () {
        // Static pause flag on fc_mainloop; while it is set nothing in UpdatePlayer runs.
        if (fc_mainloop.pauseGame == true)
            return;

        if (!tutorialMode)        
            UpdatePlayer();					
	}

    /// <summary>
	/// Updates the player.
	/// 
	/// </summary>
	public virtual void UpdatePlayer () {
        //SUPER HANDLING
        if (characterNumber == 1)
        {
            // For player one, while the super is charging or active, normal turning and firing
            // stop on each frame; startedSuper makes the charge coroutine start only on the first
            // such frame.
            if (mainloopScript.superStatus == superState.CHARGING || mainloopScript.superStatus == superState.ACTIVE)
            {
                if (!startedSuper)
                {
                    startedSuper = true;

                    // Setting cancelSwitchAnims ends the switch's animation waits early;
                    // StartCharge itself waits until IsSwitching returns false.
                    if (switchingWeapons == true)
                        CheckCancelSwitch();

                    StartCoroutine(StartCharge());
                }

                // Returning on every super frame keeps the character from turning or firing until
                // SuperCompleted clears startedSuper and the state changes.
                return;
            }
        }

        //NON-SUPER HANDLING
        if (target)
        {      
            // Ground targets are faced at the stored hit point because the collider's own position
            // is not the aimed spot; enemies are faced at their transform; for GroundFort the
            // rotation keeps its default-constructed value.
            if (smooth)
            {
                Quaternion rotation = new Quaternion();
                if (target.transform.tag == "Ground")
                {
                    rotation = Quaternion.LookRotation(targetPoint - transform.position);
                                        
                }
                else if (target.transform.tag != "GroundFort")
                {
                    rotation = Quaternion.LookRotation(target.transform.position - transform.position);
                }
                // Slerp with fraction deltaTime * damping eases toward the target instead of
                // snapping; the LookAt branch below snaps in one frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
                transform.LookAt(target.transform);

            // fireNow is false here, so only auto-fire weapons shoot from the per-frame update;
            // manual weapons shoot through CheckTarget's calls.
            characterFireHandler(false);
        }
	}

    /// <summary>
	/// Attaches the props.
    /// <example> This example would attach procedural bone 'eyes' to 'eyes_bone_attach' </example>
	/// </summary>
	public virtual void AttachProps () {
        // Items missing either a prefab or an attach transform are skipped. The offset is added in
        // world space to the attach point, and the spawned prop is then parented so it follows the
        // bone.
        if (props.Length != 0)
        {
            GameObject prop = null;
            foreach (Props item in props)
            {
                if (item.prop && item.attachToTransform)
                {
                    prop = (GameObject)Instantiate(item.prop, item.attachToTransform.position + item.offset, item.attachToTransform.rotation);
                    prop.transform.parent = item.attachToTransform;	//bind prop to source
                }
            }
        }
    }


    
    /// <summary>
    /// Is the character in the process of switching weapons.
    /// </summary>
    /// <returns>
    /// A <see cref="System.Boolean"/>
    /// </returns>
    public virtual bool IsSwitching () {
    	// Read by StartCharge, which waits while it returns true.
    	return (switchingWeapons);
    }
    
    /// <summary>
	/// Clears the target.
	/// </summary>
	public virtual void ClearTarget () {
		// Only drops the reference; unlike ClearWeaponTargets it sends no DeTargetSingle to the
		// old target.
		target = null;
	}

    public virtual void SetTargetToGround()
    {
    }

    /// <summary>
    /// Cancels both cooldown bars whose objects are active. Unlike CancelCooldowns it ignores
    /// showCoolDownBar and leaves the missed-shot reset flags alone.
    /// </summary>
    public virtual void CancelUICoolDowns()
    {
        if (weaponSlotsUIScript00.gameObject.active == true)
            weaponSlotsUIScript00.StartCoroutine(weaponSlotsUIScript00.CancelCooldown());
        if (weaponSlotsUIScript01.gameObject.active == true)
            weaponSlotsUIScript01.StartCoroutine(weaponSlotsUIScript01.CancelCooldown());
    }

    /// <summary>
    /// The first yield waits one frame before testing IsPlaying; the loop then polls once per frame
    /// until the clip stops.
    /// </summary>
    public virtual IEnumerator WaitForAnimation (string anim) {
        yield return null;
        while (animation.IsPlaying(anim))
            yield return null;
    }

    /// <summary>
	/// Character fire main handler.
	/// </summary>
	public virtual void characterFireHandler(bool fireNow) {
		//only valid if we are not super
        if (mainloopScript.superStatus > superState.READY && characterNumber == 1)
            return;

        //character can't shoot this target!
        if (allowShot == false)
        {
            // allowShot is false only after CheckTarget's last hit was tagged GroundFort.
            return;
        }
        
        //Tread Carefully!
        //This is to help prevent firing when the character has not received a weapon!
		if (slottedWeapons[activeWeaponSlot] == null || activeWeaponScript == null)
		{
            // Returning here keeps the later activeWeaponScript calls from running before a weapon
            // has been added and activated.
            return;
        }
        
        //Currently out of ammo - hold fire.
        if (activeWeaponScript.maxAmmo > 0 && activeWeaponScript.currentAmmo <= 0)
        {
            // maxAmmo of 0 never stops firing here; only limited-ammo weapons hold fire at zero.
            return;
        }

        //Change target if ground was pushed back by high slam
		fc_enemy enemyHitGround = target.GetComponent(typeof(fc_enemy)) as fc_enemy;
		// If the current target is an enemy in the DYING state, aim moves to the object named
		// GroundCollision at the enemy's last captured ground position and the handler returns
		// without shooting.
		if (enemyHitGround != null && enemyHitGround.GetState() == (int)enemyState.DYING) //state flying = 5
		{
			@global.DebugLog("Switched target to ground",(int)debugLog.ENEMIES);
			//target groundCollision
			target = GameObject.Find("GroundCollision");
			// enemyGroundPosition is only refreshed by the TOSS branch of characterFire, so with
			// other fire types it keeps an older value.
			targetPoint = enemyGroundPosition;
			
			// This component is used unchecked, so the GroundCollision object must carry
			// fc_ground.
			fc_ground groundHandler = target.gameObject.GetComponent(typeof(fc_ground)) as fc_ground;
            
            // Ready when more than secondsPerShot has passed since the weapon's last shot, or
            // while the cooldown boost is on. Example: last shot at 10.0 s with secondsPerShot 0.2
            // reads ready only after 10.2 s.
            if (Time.timeSinceLevelLoad > activeWeaponScript.GetLastTimeShot() + secondsPerShot || mainloopScript.pickupManager.Powerups.cooldownBoost.active == true)
            {
				groundHandler.Targeted(targetPoint,characterNumber,(int)firetype, this.gameObject.transform.position, true);
			}
			else
			{
				groundHandler.Targeted(targetPoint,characterNumber,(int)firetype, this.gameObject.transform.position, false);
			}
			
			// The dying-enemy case never fires; it only updates the ground marker.
			return;
		}

		//normal process
		if (nextShotAllowed == true && !switchingWeapons && !activeWeaponScript.IsFiring()) //Whoops wait for it!
		{
            //In Auto Fire we ignore fireNow
            if (activeWeaponScript.autoFire == true || (activeWeaponScript.autoFire == false && fireNow == true))
            {
                //Aha! Greedy fire detect????
                if (Time.timeSinceLevelLoad > activeWeaponScript.GetLastTimeShot() + secondsPerShot
                    || mainloopScript.pickupManager.Powerups.cooldownBoost.active == true)
                {
                    // Reaching here needs the previous characterFire to have finished, no switch
                    // in progress, the weapon not already firing, auto-fire or fireNow, and an
                    // elapsed cooldown or the boost. The last-shot time is stamped before the shot
                    // starts.
                    if (mainloopScript.pickupManager.Powerups.cooldownBoost.active == false)
                        activeWeaponScript.SetLastTimeShot(); //Set time and prevent another shot
                    else
                        activeWeaponScript.SetLastTimeShotOff(); //Set time but don't prevent another shot

                    // StartCoroutine runs characterFire synchronously up to its first yield, so
                    // nextShotAllowed is already false when this call returns, and a second call
                    // in the same frame is refused.
                    StartCoroutine(characterFire());

                    // Without boost only the active slot's bar starts counting secondsPerShot;
                    // with boost any bar still showing is cancelled, since the time gate is
                    // bypassed.
                    if (mainloopScript.pickupManager.Powerups.cooldownBoost.active == false)
                    {
                        if (activeWeaponSlot == 0)
                            weaponSlotsUIScript00.StartCooldown(secondsPerShot);
                        else
                            weaponSlotsUIScript01.StartCooldown(secondsPerShot);
                    }
                    else
                    {
                        if (weaponSlotsUIScript00.showCoolDownBar == true)
                            weaponSlotsUIScript00.StartCoroutine(weaponSlotsUIScript00.CancelCooldown());
                        if (weaponSlotsUIScript01.showCoolDownBar == true)
                            weaponSlotsUIScript01.StartCoroutine(weaponSlotsUIScript01.CancelCooldown());
                    }
                }
            }            
		}
	}

    /// <summary>
	/// Character fire.
	/// </summary>
	/// <description>
	/// function that with direct one call create a new weaponprojectile
	/// each function fires as many projectiles as defined in the weapon settings
	/// direction and position spread settings are applied here
	/// </description>
	public virtual IEnumerator characterFire
        () {		
        // Blocks re-entry; every exit path below sets the flag back to true.
        nextShotAllowed = false;
        // The attack clip starts at once; the projectile launch below waits for fireDelay scaled
        // by the clip speed.
        string attackAnim = animationPlayAttack();

        //Hold back firing until fireDelay is hit
        if (activeWeaponScript.fireDelay > 0 && activeWeaponScript.animationAttackSpeed > 0)
        {
            // Example: fireDelay 0.4 and animationAttackSpeed 2 wait 0.2 s; with boost and
            // minimumCooldown 0 the speed doubles to 4, giving 0.1 s, matching the doubled clip
            // speed set in animationPlayAttack.
            if (mainloopScript.pickupManager.Powerups.cooldownBoost.active == true && activeWeaponScript.minimumCooldown == 0)
                yield return new WaitForSeconds(activeWeaponScript.fireDelay / (activeWeaponScript.animationAttackSpeed * 2));
            else
                yield return new WaitForSeconds(activeWeaponScript.fireDelay / activeWeaponScript.animationAttackSpeed);
        }

        /*Wierd check here in case of destroyed weapon, after animation*/
        if (switchingWeapons == true || slottedWeapons[activeWeaponSlot] == null || startedSuper)
        {
            // During the delay the weapon may have been switched away, cleared from its slot, or a
            // super may have begun; the shot is dropped and firing released.
            nextShotAllowed = true;
            yield break;
        }

       
       //CORRECTS and adds an offest for bomb drops
        //Avoids bomb always lagging behind the target
        //Finds in toss
        if (firetype == weaponFireType.TOSS)
        {
            //Ensure target is an enemy
            if (target)
                if (target.transform.tag != "Ground" && target.transform.tag != "GroundFort")
                {
                    // Records the enemy's position for the dying-enemy retarget and aims above it
                    // by targettingOffset. Example: an enemy at y 0 with offset 1.5 gives an aim
                    // point at y 1.5.
                    fc_enemy targetEnemyScript = (fc_enemy)target.GetComponent(typeof(fc_enemy));
                    enemyGroundPosition = target.transform.position;
                    enemyToShootAt = enemyGroundPosition + (Vector3.up * targetEnemyScript.targettingOffset);
                }
                else //Ensure target is ground
                {
                    // The else pairs with the tag test, so ground and fort targets aim at the hit
                    // point raised by the weapon's groundOffset; with no target the aim point
                    // keeps its old value.
                    enemyToShootAt = targetPoint + (Vector3.up * activeWeaponScript.groundOffset);
                }
        }
        else if (firetype == weaponFireType.LOB) //Finds in lob
        {
            // LOB aims at the raw hit point with no added height.
            enemyToShootAt = targetPoint;
        }

        if (activeWeaponScript.hideOnLaunch == true)
            activeWeaponScript.HideWeapon();

        // FireAtPos runs on the weapon's own MonoBehaviour, so the launch continues apart from
        // this coroutine.
        activeWeaponScript.StartCoroutine(activeWeaponScript.FireAtPos(enemyToShootAt));

        // Only limited-ammo weapons refresh the counter; the same UI method is called for either
        // character number.
        if (activeWeaponScript.maxAmmo > 0)
            mainloopScript.UIScriptManager.UpdateAmmoCountP2(activeWeaponSlot, activeWeaponScript.currentAmmo);

        //Hide weapon?
        if (activeWeaponScript.hideOnLaunch == true && activeWeaponScript.unhideDelay > 0)
        {
            // The unhide delay is scaled the same way as fireDelay, including the doubled speed
            // under boost with minimumCooldown 0.
            if (mainloopScript.pickupManager.Powerups.cooldownBoost.active == true && activeWeaponScript.minimumCooldown == 0)
                yield return new WaitForSeconds(activeWeaponScript.unhideDelay / (activeWeaponScript.animationAttackSpeed * 2));
            else
                yield return new WaitForSeconds(activeWeaponScript.unhideDelay / activeWeaponScript.animationAttackSpeed);

            // If a switch began during the wait, the weapon stays hidden and the coroutine ends,
            // leaving display to the switch's own ShowWeapon.
            if (switchingWeapons == false && activeWeaponScript != null)
                activeWeaponScript.ShowWeapon();
            else
            {
                nextShotAllowed = true;
                yield break;
            }
        }
        
        //Avoid invoking IDLE when firing fast, local weapon switching
        while (animation.IsPlaying(attackAnim) && switchingWeapons == false)
            yield return null;

        // Weapons that hide on launch with no unhide delay reappear here, only after the attack
        // clip has ended or a switch has begun.
        if (activeWeaponScript.hideOnLaunch == true && activeWeaponScript.unhideDelay <= 0 && activeWeaponScript != null)
            activeWeaponScript.ShowWeapon();

        //Bail on next shot if no weapon
        if (switchingWeapons == true || activeWeaponScript == null || startedSuper)
        {
            // Any switch, cleared weapon or started super ends the shot without playing idle, so
            // those flows own the animation.
            nextShotAllowed = true;
            yield break;
        }

        //Make sure is still active after animation
        if (startedSuper == false)
            animationPlayAttackIdle();

        //allow next shot to be fired
        if (mainloopScript.pickupManager.Powerups.cooldownBoost.active == true)
            yield return new WaitForSeconds(activeWeaponScript.minimumCooldown);
		// Without boost firing is released right after the attack clip and the time gate in
		// characterFireHandler spaces the shots; with boost the minimumCooldown wait is the only
		// spacing.
		nextShotAllowed = true;
	}
        
    /// <summary>
    /// The select and deselect helpers play once and return the clip name so SetWeaponSlot and
    /// ReturnFromFanfare can wait on it; both read the names from the current activeWeaponScript.
    /// </summary>
    public virtual string animationPlayWeapon_Deselect()
    {
        //Play deselect animation
        animation[activeWeaponScript.characterAnim_deselect].wrapMode = WrapMode.Once;
        animation.Play(activeWeaponScript.characterAnim_deselect);
        return (activeWeaponScript.characterAnim_deselect);
    }

    public virtual string animationPlayWeapon_Select()
    {
        //Play select animation
        animation[activeWeaponScript.characterAnim_select].wrapMode = WrapMode.Once;
        animation.Play(activeWeaponScript.characterAnim_select);
        return (activeWeaponScript.characterAnim_select);
    }

    /// <summary>
    /// Cross-fades into the weapon's looping idle over 0.2 s; the _Fast variant below uses Play to
    /// switch at once and is used after a cancelled switch.
    /// </summary>
    public virtual string animationPlayAttackIdle()
    {
        animation[activeWeaponScript.characterAnim_idle].wrapMode = WrapMode.Loop;
        animation.CrossFade(activeWeaponScript.characterAnim_idle, 0.2f); //For non-looping fan rotate
        return (activeWeaponScript.characterAnim_idle);
    }

    public virtual string animationPlayAttackIdle_Fast()
    {
        animation[activeWeaponScript.characterAnim_idle].wrapMode = WrapMode.Loop;
        animation.Play(activeWeaponScript.characterAnim_idle);
        return (activeWeaponScript.characterAnim_idle);
    }

	/// <summary>
	/// Clip speed doubles under boost only when minimumCooldown is 0. Example: animationAttackSpeed
	/// 1.5 plays at 3, keeping the clip in step with the halved delays in characterFire.
	/// </summary>
	public virtual string animationPlayAttack () {
        animation[activeWeaponScript.characterAnim_attack].wrapMode = WrapMode.Once;
        if (mainloopScript.pickupManager.Powerups.cooldownBoost.active == true && activeWeaponScript.minimumCooldown == 0)
            animation[activeWeaponScript.characterAnim_attack].speed = activeWeaponScript.animationAttackSpeed * 2;
        else
            animation[activeWeaponScript.characterAnim_attack].speed = activeWeaponScript.animationAttackSpeed;
        animation.CrossFade(activeWeaponScript.characterAnim_attack,0.1f);
		return (activeWeaponScript.characterAnim_attack);
	}

    /// <summary>
    /// StopAll halts every other clip while fading into the charge; the super clip below fades
    /// without stopping others.
    /// </summary>
    public virtual string animationPlayCharge () {
        animation[activeWeaponScript.characterAnim_charge].wrapMode = WrapMode.Once;
        //cross fade
        animation.CrossFade(activeWeaponScript.characterAnim_charge,0.3f,PlayMode.StopAll);
        return (activeWeaponScript.characterAnim_charge);
    }

    /// <summary>
    /// Looping charge idle, played by StartCharge only while the super is still charging.
    /// </summary>
    public virtual void animationPlayChargeIdle () {
        animation[activeWeaponScript.characterAnim_chargeIdle].wrapMode = WrapMode.Loop;
        //cross fade
        animation.CrossFade(activeWeaponScript.characterAnim_chargeIdle, 0.3f, PlayMode.StopAll);
    }

    /// <summary>
    /// The returned name lets LaunchActiveSuper poll the clip while the super stays ACTIVE.
    /// </summary>
    public virtual string animationPlaySuper()
    {
        animation[activeWeaponScript.characterAnim_super].wrapMode = WrapMode.Once;
        //cross fade
        animation.CrossFade(activeWeaponScript.characterAnim_super, 0.3f);
        return (activeWeaponScript.characterAnim_super);
    }

    /// <summary>
    /// Looping super idle used by LaunchActiveSuper when the weapon defines one.
    /// </summary>
    public virtual void animationPlaySuperIdle()
    {
        animation[activeWeaponScript.characterAnim_superIdle].wrapMode = WrapMode.Loop;
        //cross fade
        animation.CrossFade(activeWeaponScript.characterAnim_superIdle, 0.3f, PlayMode.StopAll);
    }

	/// <summary>
	/// Plays the intro once, polls until it stops, then loops the clip named "idle".
	/// </summary>
	public virtual IEnumerator animationPlayIntro()
    {
        animation[animIntro].wrapMode = WrapMode.Once;
        animation.Play(animIntro);
        while (animation.IsPlaying(animIntro))
            yield return null;
        
		animationPlayIdle();
	}

	/// <summary>
	/// Looping intro idle started by Awake.
	/// </summary>
	public virtual void animationPlayIntroIdle()
    {
        animation[animIntroIdle].wrapMode = WrapMode.Loop;
        animation.Play(animIntroIdle);
    }
	
	/// <summary>
	/// Needs a clip literally named "idle" on the Animation component.
	/// </summary>
	public virtual string animationPlayIdle () {
		animation["idle"].wrapMode = WrapMode.Loop;
		animation.Play("idle");	//play idle
		return("idle");
	} 
	
	/// <summary>
	/// Hides the weapon, plays the success clip once, then loops level_success_idle;
	/// ReturnFromFanfare later shows the weapon again.
	/// </summary>
	public virtual IEnumerator animationPlayFanfareSuccess () {
        activeWeaponScript.HideWeapon();
        animation[animSuccess].wrapMode = WrapMode.Once;
        animation.CrossFade(animSuccess,0.2f);

        while (animation.IsPlaying(animSuccess))
            yield return null;

        animation["level_success_idle"].wrapMode = WrapMode.Loop;
        animation.CrossFade("level_success_idle", 0.1f);
    }
	
	/// <summary>
	/// Hides the weapon and plays the fail clip once, with no follow-up idle.
	/// </summary>
	public virtual IEnumerator animationPlayFanfareFail () {
        activeWeaponScript.HideWeapon();
        animation[animFail].wrapMode = WrapMode.Once;
        animation.CrossFade(animFail,0.2f);
        while (animation.IsPlaying(animFail))
            yield return null;
    }

    /// <summary>
    /// Handles a raycast hit on the character's behalf. It returns true when the hit became, or
    /// already was, the target, and false for dying or scriptless enemies and for tags the current
    /// fire type does not handle. holdFire only matters for LOB.
    /// </summary>
    public virtual bool CheckTarget(RaycastHit hitTarget, bool holdFire)
    {
        // allowShot is set before every other branch, so a GroundFort hit blocks firing even when
        // this method returns false.
        if (hitTarget.transform.gameObject.tag == "GroundFort")
            allowShot = false;
        else
            allowShot = true;

        fc_enemy targettedEnemy = null; //Target script pointers
        fc_ground targettedGround = null;
        fc_ground_fort targettedGroundFort = null;

        //BOMB TARGET
        if (firetype == weaponFireType.TOSS)
        {
            // The TOSS branches test the hit tag in order: any non-ground object first, then
            // Enemy, Ground and GroundFort.
            @global.DebugLog("hitTarget.transform.tag " + hitTarget.transform.tag, (int)debugLog.CHARACTERS);
            // Anything not ground is treated as an enemy: it must carry fc_enemy and must not be
            // dying. A repeat hit on the current target fires again with fireNow true and returns.
            if (hitTarget.transform.tag != "Ground" && hitTarget.transform.tag != "GroundFort")	//IF Enemy is under Cursor
            {
                //It must be an Enemy - check state, is it flying?
                fc_enemy targetEnemyScript = (fc_enemy) hitTarget.transform.gameObject.GetComponent(typeof(fc_enemy));

                if (targetEnemyScript == null)
                    return (false);
                
                if (targetEnemyScript.GetState() == (int)enemyState.DYING)
                    return (false);

                //process if we're already targeting it
                if (target == hitTarget.collider.gameObject)
                {
                    characterFireHandler(true); //Re-apply last target (friendly fire only)
                    return (true);
                }
            }

            // Switching to an enemy de-targets the old object through each of the three components
            // it carries, sets the new target, fires, then tells the enemy it is targeted.
            if (hitTarget.transform.tag == "Enemy") 	//IF Enemy is under Cursor
            {
                //DeTarget old one
                if (target != null)
                {
                    targettedGround = target.GetComponent(typeof(fc_ground)) as fc_ground;                    
                    targettedGroundFort = target.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;
                    targettedEnemy = target.GetComponent(typeof(fc_enemy)) as fc_enemy;

                    //Clear the one we are currently targetting
                    if (targettedGround != null)
                        targettedGround.DeTargetSingle(characterNumber);

                    if (targettedGroundFort != null)
                        targettedGroundFort.DeTargetSingle(characterNumber);

                    if (targettedEnemy != null)
                        targettedEnemy.DeTargetSingle(characterNumber);
                }

                //set new one
                target = hitTarget.collider.gameObject;
                targetPoint = Vector3.zero; //is not used in this case

                @global.DebugLog("Selected Enemy " + hitTarget.collider.gameObject.name, (int)debugLog.CHARACTERS);

                // fireNow true, so manual weapons fire on the hit that selects the enemy.
                characterFireHandler(true);

                //tell enemy we're targetted
                targettedEnemy = hitTarget.transform.gameObject.GetComponent(typeof(fc_enemy)) as fc_enemy;
                targettedEnemy.Targeted(Vector3.zero,characterNumber);

                return (true);
            }

            // Ground under TOSS: same de-target pattern, then the hit point becomes targetPoint
            // and the ground marker is told whether a shot is ready.
            if (hitTarget.transform.tag == "Ground")
            {                    
                //DeTarget last guy
                if (target != null)
                {
                    targettedGround = target.GetComponent(typeof(fc_ground)) as fc_ground;
                    targettedGroundFort = target.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;
                    targettedEnemy = target.GetComponent(typeof(fc_enemy)) as fc_enemy;
                    
                    //Clear the one we are currently targetting
                    if (targettedGround != null)
                        targettedGround.DeTargetSingle(characterNumber);

                    if (targettedGroundFort != null)
                        targettedGroundFort.DeTargetSingle(characterNumber);

                    if (targettedEnemy != null)
                        targettedEnemy.DeTargetSingle(characterNumber);
                }                    
                
                //set new one
                target = hitTarget.collider.gameObject;
                targetPoint = hitTarget.point;
                
                @global.DebugLog("Selected Ground " + hitTarget.collider.gameObject.name, (int)debugLog.CHARACTERS);
                    
                // Debug line from the world origin to the chosen point.
                @global.DebugDrawLine(Vector3.zero, targetPoint, Color.white, 2, 3);
                
                characterFireHandler(true);
                
                //tell ground we're targetted
                targettedGround = hitTarget.transform.gameObject.GetComponent(typeof(fc_ground)) as fc_ground;
                // Readiness here uses the character's secondsPerShot and ignores ammo; the LOB
                // branch below uses the weapon's own value and also needs ammo.
                if (Time.timeSinceLevelLoad > activeWeaponScript.GetLastTimeShot() + secondsPerShot || mainloopScript.pickupManager.Powerups.cooldownBoost.active == true)
                {
                    targettedGround.Targeted(targetPoint, characterNumber, (int)firetype, this.gameObject.transform.position, true);
                }
                else
                {
                    targettedGround.Targeted(targetPoint, characterNumber, (int)firetype, this.gameObject.transform.position, false);
                }
                
                return (true);
            }

            // GroundFort under TOSS: allowShot was set false above, so the characterFireHandler
            // call below returns without shooting and only the fort is marked.
            if (hitTarget.transform.tag == "GroundFort")
            {
                //DeTarget last guy
                if (target != null)
                {
                    targettedGround = target.GetComponent(typeof(fc_ground)) as fc_ground;
                    targettedGroundFort = target.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;
                    targettedEnemy = target.GetComponent(typeof(fc_enemy)) as fc_enemy;

                    //Clear the one we are currently targetting
                    if (targettedGround != null)
                        targettedGround.DeTargetSingle(characterNumber);

                    if (targettedGroundFort != null)
                        targettedGroundFort.DeTargetSingle(characterNumber);

                    if (targettedEnemy != null)
                        targettedEnemy.DeTargetSingle(characterNumber);
                }

                //set new one
                target = hitTarget.collider.gameObject;
                targetPoint = hitTarget.point;

                @global.DebugLog("Selected Ground " + hitTarget.collider.gameObject.name, (int)debugLog.CHARACTERS);
                                    
                @global.DebugDrawLine(Vector3.zero, targetPoint, Color.white, 2, 3);
                
                characterFireHandler(true);

                //tell ground fort we're targetted
                targettedGroundFort = hitTarget.transform.gameObject.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;

                // The fort's Targeted call takes no readiness argument.
                targettedGroundFort.Targeted(targetPoint,characterNumber, (int)firetype, this.gameObject.transform.position);

                return (true);
            }

        }
        else if (firetype == weaponFireType.LOB) //No friendly fire, but trace for blockers with raycast check
        {
            // LOB on ground: the old target is de-targeted through the first component found, in
            // the order ground, fort, enemy.
            if (hitTarget.transform.tag == "Ground")
            {
                //DeTarget last guy
                if (target != null)
                {
                    targettedGround = target.GetComponent(typeof(fc_ground)) as fc_ground;
                    targettedGroundFort = target.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;

                    if (targettedGround != null)
                        targettedGround.DeTargetSingle(characterNumber);
                    else if (targettedGroundFort != null)
                        targettedGroundFort.DeTargetSingle(characterNumber);
                    else
                    {
                        targettedEnemy = target.GetComponent(typeof(fc_enemy)) as fc_enemy;
                        if (targettedEnemy != null)
                            targettedEnemy.DeTargetSingle(characterNumber);
                    }
                }

                //To fail the first big, and then hit ground will reawaken the timer
                if (cooldownMissedResetForW1 == true && activeWeaponSlot == 0)
                {
                    // After CancelCooldowns the first ground hit with slot 0 active clears the
                    // weapon's last-shot time once, so a cooldown left by a missed shot does not
                    // block the next one; slot 1 follows the same rule below.
                    cooldownMissedResetForW1 = false;
                    activeWeaponScript.SetLastTimeShotOff();
                }
                if (cooldownMissedResetForW2 == true && activeWeaponSlot == 1)
                {
                    cooldownMissedResetForW2 = false;
                    activeWeaponScript.SetLastTimeShotOff();
                }

                //set new one
                target = hitTarget.collider.gameObject;
                targetPoint = hitTarget.point;

                @global.DebugLog("Selected Enemy " + hitTarget.collider.gameObject.name,(int)debugLog.CHARACTERS);
                    
                @global.DebugDrawLine(Vector3.zero, targetPoint, Color.white, 2, 3);
                
                // holdFire true passes fireNow false, so only auto-fire weapons shoot on this hit.
                if (holdFire == false)
                    characterFireHandler(true);
                else
                    characterFireHandler(false);

                //tell ground we're targetted
                targettedGround = hitTarget.transform.gameObject.GetComponent(typeof(fc_ground)) as fc_ground;

                //Confirm can shoot  either weapon even if not active!
                fc_weapon testScript = null;
                // During a switch readiness is judged from the incoming weapon, so the marker
                // reflects the weapon about to be active.
                if (switchingWeapons == true)
                    testScript = slottedWeaponScripts[switchingToSlot];
                else
                    testScript = activeWeaponScript;

                //Ready target only when this gun has ammo and its cooldown is over
                if (testScript.currentAmmo > 0 && (Time.timeSinceLevelLoad > testScript.GetLastTimeShot() + testScript.secondsPerShot || mainloopScript.pickupManager.Powerups.cooldownBoost.active == true))
                {
                    // Needs currentAmmo above 0 even for weapons with maxAmmo 0. Example: last
                    // shot at 5.0 s with the weapon's secondsPerShot 0.5 reports not ready at 5.3
                    // s unless boost is on.
                    targettedGround.Targeted(targetPoint, characterNumber, (int)firetype, this.gameObject.transform.position, true);
                }
                else
                {
                    targettedGround.Targeted(targetPoint, characterNumber, (int)firetype, this.gameObject.transform.position, false);
                }

                return (true);
            }

            // LOB on a fort: same de-target order as the ground case; firing is blocked by
            // allowShot and only the fort is marked.
            if (hitTarget.transform.tag == "GroundFort")
            {
                //DeTarget last guy
                if (target != null)
                {
                    targettedGround = target.GetComponent(typeof(fc_ground)) as fc_ground;
                    targettedGroundFort = target.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;

                    if (targettedGround != null)
                        targettedGround.DeTargetSingle(characterNumber);
                    else if (targettedGroundFort != null)
                        targettedGroundFort.DeTargetSingle(characterNumber);
                    else
                    {
                        targettedEnemy = target.GetComponent(typeof(fc_enemy)) as fc_enemy;
                        if (targettedEnemy != null)
                            targettedEnemy.DeTargetSingle(characterNumber);
                    }
                }

                //set new one
                target = hitTarget.collider.gameObject;
                targetPoint = hitTarget.point;

                @global.DebugLog("Selected Enemy " + hitTarget.collider.gameObject.name, (int)debugLog.CHARACTERS);

                @global.DebugDrawLine(Vector3.zero, targetPoint, Color.white, 2, 3);

                if (holdFire == false)
                    characterFireHandler(true);
                else
                    characterFireHandler(false);

                //tell ground fort we're targetted
                targettedGroundFort = hitTarget.transform.gameObject.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;
                targettedGroundFort.Targeted(targetPoint, characterNumber, (int)firetype, this.gameObject.transform.position);

                return (true);
            }
        }
        // Reached for tags the current fire type does not handle, such as an Enemy hit under LOB,
        // and for other fire types.
        return (false);
   	} //end checkTarget

    public virtual void ClearWeapon (int slot) {
    	// Acts only on an occupied slot: cancels cooldown bars, arms the missed-shot reset flags,
    	// de-targets, then removes the weapon.
    	if (slottedWeapons[slot] != null)							//Unequip old weapon
    	{
            CancelCooldowns();
            ClearWeaponTargets();
    		// Destroy takes effect at the end of the frame, so unparenting first takes the weapon
    		// off the bone at once.
    		slottedWeapons[slot].transform.parent = null;				//Unparent
			Destroy (slottedWeapons[slot]);								//Destroy
			// Clearing both arrays at once lets GetSlottedWeapon and the null checks in firing see
			// the slot as empty in the same frame.
			slottedWeapons[slot] = null;								//Avoid dangling pointer
			slottedWeaponScripts[slot] = null;							//""

            //Clear Slots on GUI

            foreach (Transform child in weaponSlotsUI[slot].transform)
            {
                // Each child of the slot UI object is an icon and is destroyed.
                @global.DebugLog("deleting icon for " + weaponSlotsUI[slot].name, (int)debugLog.CHARACTERS);
                Destroy(child.gameObject);
            }
        }
    }


    /// <summary>
    /// De-targets according to the target's tag and clears it; a target with any other tag is kept
    /// and a warning is logged.
    /// </summary>
    public virtual void ClearWeaponTargets()
    {
        //Clear target if new weapon has different type
        if (target != null)
        {
            if (target.CompareTag("Enemy"))
            {
                fc_enemy oldEnemy = target.GetComponent(typeof(fc_enemy)) as fc_enemy;
                oldEnemy.DeTargetSingle(characterNumber);
                target = null;
            }
            else if (target.CompareTag("Ground"))
            {
                fc_ground oldGround = target.GetComponent(typeof(fc_ground)) as fc_ground;
                oldGround.DeTargetSingle(characterNumber);
                target = null;
            }
            else if (target.CompareTag("GroundFort"))
            {
                fc_ground_fort groundFort = target.GetComponent(typeof(fc_ground_fort)) as fc_ground_fort;
                groundFort.DeTargetSingle(characterNumber);
                target = null;
            }
            else
            {
                Debug.LogWarning("Clear Weapon Targets: Unknown Target Tag");
            }
        }
    }

	public virtual void AddWeapon (string weaponPrefabName, int slot) {
		// Clearing an occupied slot first destroys the old weapon and its icons before the new one
		// is placed.
		if (slottedWeapons[slot] != null)							//Unequip old weapon
			ClearWeapon(slot);	//else null pointer on next method

        // weaponAttachBone must be assigned: otherwise nothing is spawned, the slot stays null,
        // and the SetActiveRecursively call below is made on that null entry.
        if (weaponAttachBone)
        {
            // The prefab is loaded by name from a Resources folder, spawned at the bone, moved by
            // its world-space spawnOffset, then parented to the bone.
            GameObject weaponPrefab = (GameObject)Resources.Load(weaponPrefabName, typeof(GameObject));
            slottedWeapons[slot] = (GameObject)Instantiate(weaponPrefab, weaponAttachBone.position, weaponAttachBone.rotation);	//instansiate prefab
            slottedWeaponScripts[slot] = (fc_weapon)slottedWeapons[slot].GetComponent(typeof(fc_weapon));	//fetch scripts
            slottedWeapons[slot].transform.position += slottedWeaponScripts[slot].spawnOffset;    //+ Weapon + characterNumber

            slottedWeapons[slot].transform.parent = weaponAttachBone;	//bind weapon to source
        }

        // The slot icon is set here only in TRAINING levels.
        if (mainloopScript.levelType == levelLoadType.TRAINING)
            SetWeaponSlotIcon(slottedWeaponScripts[slot], slot);
		
		// A newly added weapon starts inactive; only ActivateWeapon shows one.
		slottedWeapons[slot].SetActiveRecursively(false);			//hide weapons (not in use)

        // Restores upgrade level and ammo from PlayerPrefs, or saves the weapon's defaults when no
        // keys exist yet.
        SetCurrentUpgradeAndAmmo(slot);
	}
	
    public virtual void SetWeaponSlotIcon (fc_weapon weaponScript, int slot) {
		// Passes the weapon's store entry name and icon object to the UI for this character's
		// slot.
		mainloopScript.UIScriptManager.SetWeaponInSlot(characterNumber, slot, weaponScript.storePrefab.mtxName, weaponScript.storePrefab.weaponIconGO);
	}

    public virtual GameObject GetSlottedWeapon(int slot)
    {
        // Returns null for an index of 2 or more as well as for an empty slot.
        if (slottedWeapons.Length > slot) //Avoid 'out of bounds array access'
            return (slottedWeapons[slot]);
        return (null);
    }

    /// <summary>
    /// Like WaitForAnimation, but it also stops as soon as cancelSwitchAnims is set.
    /// </summary>
    public virtual IEnumerator WaitForAnimation_CheckCancel(string anim)
    {
        yield return null;
        while (animation.IsPlaying(anim) && cancelSwitchAnims == false)
            yield return null;
    }

    public virtual void CheckCancelSwitch()
    {
        // Makes any running switch waits return; the switch then restores idle with the instant
        // variant.
        cancelSwitchAnims = true;
    }

    public virtual IEnumerator SetWeaponSlot(int newSlot) {
        // Compared against the outgoing weapon's active flag to decide whether a deselect is
        // needed.
        bool activeState = true;
        cancelSwitchAnims = false;

        // An empty target slot does nothing.
        if (slottedWeapons[newSlot] != null)
        {
            // Re-selecting the visible active weapon ends at once; the same slot while inactive,
            // as after AddWeapon, still goes through activation.
            if (newSlot == activeWeaponSlot && slottedWeapons[newSlot].active == true)
            {
                yield break;
            } //Don't reset the current weapon

            //Allow switching back if pressed before animation is over
            switchingWeapons = true;
            // Weapon switching begins here, so firing is refused and CheckTarget's LOB readiness
            // reads this slot.
            switchingToSlot = newSlot;

            //Wait for ready to fire
            while (nextShotAllowed == false)
                yield return null;

            //Only do the deselect and reactivates if the previous weapon was not active
            if (slottedWeapons[activeWeaponSlot] != null && slottedWeapons[activeWeaponSlot].active == activeState)
            {
                // The deselect clip comes from the outgoing weapon because activeWeaponScript has
                // not changed yet; it is skipped when no weapon in the current slot is visible.
                yield return StartCoroutine(WaitForAnimation_CheckCancel(animationPlayWeapon_Deselect()));
                DeactivateWeapon(activeWeaponSlot);
            }

            // ActivateWeapon swaps activeWeaponScript, so the select clip below is the new
            // weapon's.
            ActivateWeapon(newSlot);
            RefreshSelectionUI();
            // The weapon's own idle starts before the character's select clip.
            activeWeaponScript.animationPlayIdle();
            // The select wait returns early if a super or fanfare cancels the switch.
            yield return StartCoroutine(WaitForAnimation_CheckCancel(animationPlayWeapon_Select()));
            
            //Enable projectile after the selection animation finishes
            activeWeaponScript.ShowWeapon();

            // Switching ends after the select clip, so firing resumes only then.
            switchingWeapons = false;

            //Ok now it's time to restate the previous animation   
            if (cancelSwitchAnims == true)
                animationPlayAttackIdle_Fast();
            else
                animationPlayAttackIdle();

            // Highlights whichever slot ended up active.
            if (activeWeaponSlot == 0)
                weaponSlotsUIScript00.Highlight();
            else
                weaponSlotsUIScript01.Highlight();
        }
    }
	
	public virtual void DeactivateWeapon (int slot) {
        // Old targets are cleared because the next weapon may use a different fire type.
        ClearWeaponTargets();
        //active weapon is reset in cases of clear and add
        slottedWeapons[slot].SetActiveRecursively(false);
    }
    public virtual void ActivateWeapon(int slot) {
		// Makes the weapon visible and current, then resets it for use.
		slottedWeapons[slot].SetActiveRecursively(true);
        activeWeaponSlot = slot;
        activeWeaponScript = slottedWeaponScripts[slot];
        activeWeaponScript.ResetWeaponOnActivate();

        // A weapon with secondsPerShot 0 keeps the previous value, and one with fire type NULL
        // keeps the previous fire type.
        if (activeWeaponScript.secondsPerShot > 0)
            this.secondsPerShot = activeWeaponScript.secondsPerShot;

        if (activeWeaponScript.weaponType != weaponFireType.NULL)
            firetype = activeWeaponScript.weaponType;
	}

    public virtual void RefreshSelectionUI()
    {
        // The selection UI is refreshed only when this character is the one selected in the main
        // loop.
        if (mainloopScript.selectedCharacter == this.gameObject) //Refresh the Selected Weapon status
            mainloopScript.UpdateCharacterSelectionUI();
    }

    public virtual void StoreCurrentAmmo(){

        // Both occupied slots save their ammo under weaponID + "_ammo".
        if (slottedWeapons[0] && slottedWeaponScripts[0]) //Ensure exists
        {
            @global.SetAllPrefs(slottedWeaponScripts[0].weaponID + "_ammo", slottedWeaponScripts[0].currentAmmo);
        }
        if (slottedWeapons[1] && slottedWeaponScripts[1]) //Ensure exists
        {
            @global.SetAllPrefs(slottedWeaponScripts[1].weaponID + "_ammo", slottedWeaponScripts[1].currentAmmo);
        }
    }

    /// <summary>
    /// A saved upgrade level is loaded into the weapon; a missing one is saved from the weapon's
    /// current level so later loads find it. Upgrade is then applied either way.
    /// </summary>
    public virtual void SetCurrentUpgradeAndAmmo(int slot)
    {
        if (slottedWeapons[slot]) //Ensure exists
        {
            if (PlayerPrefs.HasKey(slottedWeaponScripts[slot].weaponID + "_level"))
                slottedWeaponScripts[slot].upgradeLevel = (unlocklevel)PlayerPrefs.GetInt(slottedWeaponScripts[slot].weaponID + "_level");
            else
                @global.SetAllPrefs(slottedWeaponScripts[slot].weaponID + "_level", (int)slottedWeaponScripts[slot].upgradeLevel);

            slottedWeaponScripts[slot].Upgrade((int)slottedWeaponScripts[slot].upgradeLevel);

            //Update Ammo Count if Appropriate
            if (slottedWeaponScripts[slot].maxAmmo > 0)
            {
                // Ammo follows the same load-or-save rule, for limited-ammo weapons only, and the
                // counter is refreshed.
                if (PlayerPrefs.HasKey(slottedWeaponScripts[slot].weaponID + "_ammo"))
                    slottedWeaponScripts[slot].currentAmmo = PlayerPrefs.GetInt(slottedWeaponScripts[slot].weaponID + "_ammo");
                else
                    @global.SetAllPrefs(slottedWeaponScripts[slot].weaponID + "_ammo", slottedWeaponScripts[slot].currentAmmo);
                
                mainloopScript.UIScriptManager.UpdateAmmoCountP2(slot, slottedWeaponScripts[slot].currentAmmo);
            }
        }
    }

    /// <summary>
    /// Same ammo rule as SetCurrentUpgradeAndAmmo without touching the upgrade level.
    /// </summary>
    public virtual void SetCurrentAmmo(int slot)
    {
        if (slottedWeapons[slot] && slottedWeaponScripts[slot] != null) //Ensure exists
        {
            if (slottedWeaponScripts[slot].maxAmmo > 0)
            {
                if (PlayerPrefs.HasKey(slottedWeaponScripts[slot].weaponID + "_ammo"))
                    slottedWeaponScripts[slot].currentAmmo = PlayerPrefs.GetInt(slottedWeaponScripts[slot].weaponID + "_ammo");
                else
                    @global.SetAllPrefs(slottedWeaponScripts[slot].weaponID + "_ammo", slottedWeaponScripts[slot].currentAmmo);

                mainloopScript.UIScriptManager.UpdateAmmoCountP2(slot, slottedWeaponScripts[slot].currentAmmo);
            }
        }
    }

    /// <summary>
    /// Refreshes ammo for both slots; empty slots are skipped inside SetCurrentAmmo.
    /// </summary>
    public virtual void UpdateAmmoStatus()
    {        
        SetCurrentAmmo(0);
        SetCurrentAmmo(1);
    }

    public virtual void UpdateWeaponStatus ()
    {
        SetCurrentUpgradeAndAmmo(0);
        SetCurrentUpgradeAndAmmo(1);

        // Copies the active weapon's secondsPerShot even when it is 0, unlike ActivateWeapon.
        if (activeWeaponScript != null)
            secondsPerShot = activeWeaponScript.secondsPerShot;
    }

    public virtual void SetWeaponLevel(int slot, unlocklevel upgradeLevel)
    {
        // An empty slot is ignored.
        if (slottedWeaponScripts[slot])
            slottedWeaponScripts[slot].Upgrade((int)upgradeLevel);
    }

    /// <summary>
    /// Instantiates the skin's model prefab from Resources, takes the sharedMesh of its first
    /// SkinnedMeshRenderer, and destroys the instance. Several skins share a model and differ only
    /// by material.
    /// </summary>
    public virtual Mesh GetSkinMesh(skinType skinNum)
    {
        Mesh newMesh = null;
        GameObject tempMesh = null;

        switch(skinNum)
        {
            case skinType.ORIGINALP1:
                tempMesh =  (GameObject) Instantiate(Resources.Load("original_p1"));
                break;
            case skinType.ORIGINALP2:
                tempMesh =  (GameObject) Instantiate(Resources.Load("original_p2"));
                break;
            case skinType.ORIGINALP1_V2:
                tempMesh =  (GameObject) Instantiate(Resources.Load("original_p1"));
                break;
            case skinType.ORIGINALP2_V2:
                tempMesh =  (GameObject) Instantiate(Resources.Load("original_p2"));
                break;
            case skinType.ORIGINALP1_V3:
                tempMesh =  (GameObject) Instantiate(Resources.Load("original_p1"));
                break;
            case skinType.ORIGINALP2_V3:
                tempMesh =  (GameObject) Instantiate(Resources.Load("original_p2"));
                break;
            case skinType.GIRL_V1:
                tempMesh = (GameObject)Instantiate(Resources.Load("newmodel_girl_1"));
                break;
            case skinType.GIRL_V2:
                tempMesh = (GameObject)Instantiate(Resources.Load("newmodel_girl_1"));
                break;
            case skinType.BIG_V1:
                tempMesh = (GameObject)Instantiate(Resources.Load("newmodel_boy_3"));
                break;
            case skinType.BIG_V2:
                tempMesh = (GameObject)Instantiate(Resources.Load("newmodel_boy_3"));
                break;
            case skinType.ROBOT:
                tempMesh =  (GameObject) Instantiate(Resources.Load("original_p2"));
                break;
            case skinType.MUMMY:
                tempMesh =  (GameObject) Instantiate(Resources.Load("newmodel_mummyboy"));
                break;
            // An unlisted value leaves tempMesh null before the GetComponentInChildren call below.
            default:
                break;
        }

        newMesh = ((SkinnedMeshRenderer) tempMesh.GetComponentInChildren(typeof(SkinnedMeshRenderer))).sharedMesh;
        Destroy(tempMesh);

        return newMesh;
    }

    /// <summary>
    /// Loads the material for the skin from Resources by name; an unlisted value returns null.
    /// </summary>
    public virtual Material GetSkinMaterial(skinType skinNum)
    {
        Material newMaterial = null;

        switch(skinNum)
        {
            case skinType.ORIGINALP1:
                newMaterial = (Material) Resources.Load("boys_pl_base skin",typeof(Material));
                break;
            case skinType.ORIGINALP2:
                newMaterial = (Material) Resources.Load("boys_pl_base skin",typeof(Material));
                break;
            case skinType.ORIGINALP1_V2:
                newMaterial = (Material) Resources.Load("boys_pl_base altskin",typeof(Material));
                break;
            case skinType.ORIGINALP2_V2:
                newMaterial = (Material) Resources.Load("boys_pl_base altskin", typeof(Material));
                break;
            case skinType.ORIGINALP1_V3:
                newMaterial = (Material) Resources.Load("boys_pl_base altskin2",typeof(Material));
                break;
            case skinType.ORIGINALP2_V3:
                newMaterial = (Material) Resources.Load("boys_pl_base altskin2",typeof(Material));
                break;
            case skinType.GIRL_V1:
                newMaterial = (Material) Resources.Load("girl_pl_base skin",typeof(Material));
                break;
            case skinType.GIRL_V2:
                newMaterial = (Material) Resources.Load("girl_pl_base altskin", typeof(Material));
                break;
            case skinType.BIG_V1:
                newMaterial = (Material) Resources.Load("boys_pl_big_base skin",typeof(Material));
                break;
            case skinType.BIG_V2:
                newMaterial = (Material) Resources.Load("boys_pl_big_base altskin", typeof(Material));
                break;
            case skinType.ROBOT:
                newMaterial = (Material) Resources.Load("boys_pl_base altskin", typeof(Material));
                break;
            case skinType.MUMMY:
                newMaterial = (Material) Resources.Load("mummy skin",typeof(Material));
                break;
            default:
                break;
        }

        return newMaterial;
    }

    /// <summary>
    /// Assigning .material gives this renderer its own material instance, while the mesh is swapped
    /// as a shared asset.
    /// </summary>
    public virtual void SetLoadedSkin(skinType skinNum)
    {
        currentSkin = skinNum;
        myMesh.material = GetSkinMaterial(skinNum);
        myMesh.sharedMesh = GetSkinMesh(skinNum);
    }

    public virtual void CancelCooldowns()
    {
        // Only bars on active objects that are still showing are cancelled.
        if (weaponSlotsUIScript00.gameObject.active && weaponSlotsUIScript00.showCoolDownBar)
            weaponSlotsUIScript00.StartCoroutine(weaponSlotsUIScript00.CancelCooldown());
        if (weaponSlotsUIScript01.gameObject.active && weaponSlotsUIScript01.showCoolDownBar)
            weaponSlotsUIScript01.StartCoroutine(weaponSlotsUIScript01.CancelCooldown());

        //Make this cooldown miss get reset!
        cooldownMissedResetForW1 = true;
        cooldownMissedResetForW2 = true;
    }

    public virtual void ResetWeaponCooldowns ()
    {
        //Called when the target has died, clears the cooldown which was triggered by missing shots on the ground
        CancelCooldowns();
        // Every weapon present in a slot has its cooldown turned off, not only the active one.
        foreach (fc_weapon script in slottedWeaponScripts)
        {
            if (script != null)
                script.SetLastTimeShotOff(); //Turns off the cooldown
        }
    }

    public virtual int GetActiveWeaponSlot()
    {
        return (activeWeaponSlot);
    }

    /// <summary>
    /// Waits for any switch to finish, plays the charge clip while the super stays CHARGING, then
    /// loops charge idle, and after 0.2 s starts the charge effect and sound.
    /// </summary>
    public virtual IEnumerator StartCharge() {
        //Don't start waiting on deselect, it's handled by switch cancel!
        while (IsSwitching() == true)
            yield return null;

        string chargeAnim = animationPlayCharge();
        while (animation.IsPlaying(chargeAnim) && mainloopScript.superStatus == superState.CHARGING)
            yield return null;

        // Charge idle, effect and sound need the super to still be charging and the weapon to
        // define a charge-idle clip.
        if (mainloopScript.superStatus == superState.CHARGING && activeWeaponScript.characterAnim_chargeIdle != string.Empty)
            animationPlayChargeIdle();

        //Delay before enabling charge fx and sound
        yield return new WaitForSeconds(0.2f);
            
        if (mainloopScript.superStatus == superState.CHARGING && activeWeaponScript.characterAnim_chargeIdle != string.Empty)
        {
            StartSuperChargeFx();
            mainloopScript.audioManager.PlayKidSound(kidSound.SUPER_CHARGE);
        }
    }


    public virtual void StartSuperChargeFx()
    {
        if (activeWeaponScript != null && activeWeaponScript.mySuper != null)
        {
            // The effect is spawned at the weapon and parented to it, so it moves with the weapon.
            superChargeFX = (GameObject)Instantiate(activeWeaponScript.mySuper.chargeFX, activeWeaponScript.transform.position, Quaternion.identity);
            superChargeFX.transform.parent = activeWeaponScript.transform;
        }
    }

    public virtual void StopSuperChargeFx()
    {
        if (superChargeFX != null)
        {
            // Setting emissionRate to 0 stops new particles while existing ones finish; the object
            // itself is not destroyed here.
            ParticleSystem superChargeParticle = (ParticleSystem)superChargeFX.GetComponent(typeof(ParticleSystem));
            //Turn off new emissions
            superChargeParticle.emissionRate = 0.0f;
            //If we destroy it, the fx is cut off, stop emitting and let time take care of it.
        }
    }

    public virtual void SuperCall_ChargeStart()
    {
        // Forwards to the weapon's super only when one exists.
        if (activeWeaponScript != null && activeWeaponScript.mySuper != null)
            activeWeaponScript.mySuper.ChargeStart();
    }

    public virtual void SuperCall_ChargeCancel()
    {
        // The cancel sound plays, and the charge sound stops, whenever a weapon is active, even
        // without a super.
        if (activeWeaponScript != null)
        {
            if (activeWeaponScript.mySuper != null)
                activeWeaponScript.mySuper.ChargeCancel();

            mainloopScript.audioManager.StopKidSound(kidSound.SUPER_CHARGE);
            mainloopScript.audioManager.PlayKidSound(kidSound.SUPER_CANCEL);
        }
    }

    public virtual bool WeaponHasSuper()
    {
        // True only when a weapon is active and has a super.
        return (activeWeaponScript != null && activeWeaponScript.mySuper != null);
    }

    public virtual fc_weapon GetActiveWeaponScript()
    {
        return (activeWeaponScript);
    }

    public virtual IEnumerator LaunchActiveSuper()
    {
        // Only activeWeaponScript is tested here; mySuper is used directly, so it must be set,
        // which WeaponHasSuper checks.
        if (activeWeaponScript != null)
        {
            // Marks the super as unavailable before launching it.
            mainloopScript.superAvailable = false; //Must be turned back on in Super
            activeWeaponScript.mySuper.StartCoroutine(activeWeaponScript.mySuper.LaunchSuper());

            // The super clip plays while the state stays ACTIVE; if the super is still active
            // afterwards, the super idle loops, or the attack idle when none is defined.
            string superAnim = animationPlaySuper();
            while (animation.IsPlaying(superAnim) && mainloopScript.superStatus == superState.ACTIVE)
                yield return null;

            //animation may end early if super is setup as 'steady' type
            if (mainloopScript.superStatus == superState.ACTIVE)
            {
                //Super may finish early (less state change), so double check that is still in progress
                if (activeWeaponScript.characterAnim_superIdle != string.Empty)
                    animationPlaySuperIdle();
                else
                    animationPlayAttackIdle();
            }
        }
    }

    public virtual void SuperCompleted()
    {
        // Clearing startedSuper lets UpdatePlayer start the next charge and stops characterFire
        // from bailing.
        startedSuper = false;
        activeWeaponScript.ShowWeapon();

        //Start idle only if there's no target available for hits, btc other animations may be defined for super idle stance
        if (target == null || target.transform.tag == "GroundFort")
            animationPlayAttackIdle();
    }
    
	/// <summary>
	/// Sets cancelSwitchAnims so a pending switch wait returns, turns the character in parallel,
	/// then plays the success or fail fanfare and waits for it.
	/// </summary>
	public virtual IEnumerator PlayFanfare (bool bStageSuccess) {
        //reset back to allow the select only
        cancelSwitchAnims = true;

        StartCoroutine(RotateToStart()); //Face backwards (non victory)
        yield return null;

        if (bStageSuccess == true)
        {
            yield return StartCoroutine(animationPlayFanfareSuccess());
            // Marks that ReturnFromFanfare must restore the weapon and idle.
            returnFromFanfareSuccess = true;
        }
        else
        {
            yield return StartCoroutine(animationPlayFanfareFail());
        }
    }

    public virtual IEnumerator RotateToStart()
    {        
        // The look point is 5 units along world -x from the character. Example: standing at
        // (3,0,7) it faces toward (-2,0,7).
        Vector3 tempPos = this.transform.position;  //Establish some target
        tempPos.x -= 5;
        Quaternion rotation = Quaternion.LookRotation(tempPos - this.transform.position);

        // Unity's Quaternion equality is approximate, so the loop ends once the slerp gets close;
        // each frame moves by deltaTime * 10 of the remaining angle.
        while (this.transform.rotation != rotation)
        {
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * 10);
            yield return null;
        }
    }

    public virtual IEnumerator ReturnFromFanfare()
    {
        // Replays the select clip, shows the weapon and loops attack idle, then clears the flag so
        // a second call does nothing.
        if (returnFromFanfareSuccess == true) //Character won't handle fail state, adding in case we need it later.
        {
            animationPlayWeapon_Select();
            while (animation.IsPlaying(activeWeaponScript.characterAnim_select))
                yield return null;

            activeWeaponScript.ShowWeapon();
            animationPlayAttackIdle();

            returnFromFanfareSuccess = false;
            yield return null;
        }
    }

    public virtual bool NextShotIsAllowed()
    {
        // Exposes whether characterFire has released firing.
        return (nextShotAllowed);
    }
}
