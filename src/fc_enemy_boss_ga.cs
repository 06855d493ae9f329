/*
 * Drives a boss built from four separately shown parts: an upward piston, left and right pistons,
 * and an eye stalk. Awake hides every part and builds a health bar under the UI camera; after
 * that, each part is shown only by playAnim, which activates it, plays a named clip, waits for it
 * to stop and can hide it again. The public coroutines (slams, the laser, random eye looking)
 * share state: health, bLookRandom, lookRandomPosition, bEyePain, remainingEyeRetreatDamage and
 * each part script's bExtended and bSmashing flags. They use this state to wait for one another.
 * TakeDamage lowers health and, at zero, cancels the stage, collapses every part, kills other
 * enemies and finally sets isDead.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class fc_enemy_boss_ga : MonoBehaviour
{
	private CharacterController controller;
	/// <summary>
	/// Filled in Awake with the four parts only so they can all be hidden at start.
	/// </summary>
	private GameObject[] pieces;
	private fc_mainloop mainloop;
	
	public float health;
	public float eyeRetreatDamageIdle;
	public float eyeRetreatDamageLaser;
	/// <summary>
	/// Damage the lowered eye can still absorb before EyeAscend pulls it up. lookRandom refills it
	/// from eyeRetreatDamageIdle and fireLaser from eyeRetreatDamageLaser. TakeDamage lowers it,
	/// and EyeAscend forces it to zero so running loops stop.
	/// </summary>
	private float remainingEyeRetreatDamage;
	/// <summary>
	/// Set only at the very end of the death branch in TakeDamage, at least four seconds after
	/// health reached zero.
	/// </summary>
	internal bool isDead = false;
	/// <summary>
	/// Inspector health captured in Awake; the denominator of the health bar fraction.
	/// </summary>
	private float initialHealth;
	
	/// <summary>
	/// True while the lookRandom loop owns the eye; cleared by EyeAscend or by the death branch.
	/// </summary>
	private bool bLookRandom = false;
	/// <summary>
	/// Current eye facing: "L", "C" or "R". Every turn goes through "C".
	/// </summary>
	private string lookRandomPosition;
	/// <summary>
	/// Held while a pain clip plays, so eye turns, idles and the death recentering wait for it to
	/// finish.
	/// </summary>
	private bool bEyePain = false;
	/// <summary>
	/// Guards EyeAscend against running twice at once.
	/// </summary>
	private bool bEyeAscending = false;
	
	public GameObject pistonUp;
	public GameObject pistonLeft;
	public GameObject pistonRight;
	public GameObject eyeStalk;
	private fc_enemy_boss_ga_part pistonUpScript;
	private fc_enemy_boss_ga_part pistonLeftScript;
	private fc_enemy_boss_ga_part pistonRightScript;
	private fc_enemy_boss_ga_part eyeStalkScript;
	
	public GameObject spawnRotationTarget;
	
	public GameObject laserProjectile;
	public Transform laserJoint;
	public float laserDamage;
	
	public GameObject healthBarGO;
	private GameObject healthBarGOPointer;
	private Transform healthBarBGTransformPointer;
	private UIProgressBar healthBar;
	private GameObject uiCamera;
	private bool healthBarVisible;
	
	public fc_audioclip pistonHorizontalSound;
	public fc_audioclip pistonVerticalSound;
	public fc_audioclip eyeSound;
	public fc_audioclip eyeSoundLooping;
	public fc_audioclip bossSound;
	
	internal float impactTimingOffset = 0.4f;
	
	public virtual void Awake()
	{
		// Awake expects an object tagged MainLoop and one named "Camera UI" to exist.
		mainloop = (fc_mainloop) GameObject.FindWithTag("MainLoop").GetComponent("fc_mainloop");
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		
		pieces = new GameObject[] {pistonUp, pistonLeft, pistonRight, eyeStalk};
		// setPartActive(false) calls Deactivated on each part's fc_enemy_boss_ga_part, so every
		// part must carry that component.
		foreach (GameObject part in pieces)
			setPartActive(part, false);
		
		pistonUpScript = (fc_enemy_boss_ga_part) pistonUp.GetComponent(typeof(fc_enemy_boss_ga_part));
		pistonLeftScript = (fc_enemy_boss_ga_part) pistonLeft.GetComponent(typeof(fc_enemy_boss_ga_part));
		pistonRightScript = (fc_enemy_boss_ga_part) pistonRight.GetComponent(typeof(fc_enemy_boss_ga_part));
		eyeStalkScript = (fc_enemy_boss_ga_part) eyeStalk.GetComponent(typeof(fc_enemy_boss_ga_part));
		
		initialHealth = health;
		
		// Looping is needed because fireLaser holds charge_id for several seconds. playAnim keeps
		// waiting on a looping clip until another playAnim on the eye stalk stops it.
		eyeStalk.animation["charge_id"].wrapMode = WrapMode.Loop;
		
		uiCamera = GameObject.Find("Camera UI");
		healthBarGOPointer = (GameObject)Instantiate(healthBarGO, Vector3.zero, uiCamera.gameObject.transform.rotation);
		healthBarBGTransformPointer = healthBarGOPointer.transform.Find("HealthBarBG");
		// The bar background stays hidden until showHealthBar.
		healthBarBGTransformPointer.gameObject.renderer.enabled = false;
		healthBarGOPointer.transform.parent = uiCamera.transform;
		healthBar = healthBarGOPointer.GetComponent("UIProgressBar") as UIProgressBar;
		// The bar is placed at 26% of screen width and 92% of height, 10 units in front of the UI
		// camera. On a 1280x720 view that is pixel (332.8, 662.4).
		healthBarGOPointer.transform.position = uiCamera.camera.ScreenToWorldPoint(new Vector3(uiCamera.camera.pixelWidth * 0.26f, uiCamera.camera.pixelHeight * 0.92f, 10));
	}
	
	public virtual void Update()
	{
		if(fc_mainloop.pauseGame) {return;}
	}
	
	/// <summary>
	/// Only deactivation notifies the part script, and it does so before the object is switched
	/// off. Activation just turns the part and its children on.
	/// </summary>
	public virtual void setPartActive(GameObject part, bool bActive)
	{
		if (!bActive)
		{
			fc_enemy_boss_ga_part enemy = (fc_enemy_boss_ga_part) part.GetComponent(typeof(fc_enemy_boss_ga_part));
			enemy.Deactivated();
		}
		
		part.SetActiveRecursively(bActive);
	}
	
	/// <summary>
	/// Spawns nothing if the joint or the effect is missing. A delay of zero or less spawns in the
	/// same frame.
	/// </summary>
	public virtual IEnumerator spawnFx(Transform joint, GameObject fxgo, float delay)
	{
		if (joint && fxgo)
		{
			if (delay > 0)
				yield return new WaitForSeconds(delay);
			Instantiate(fxgo, joint.position, joint.rotation);
		}
	}
	
	/// <summary>
	/// Refreshes the value so the bar shows current health as soon as it appears.
	/// </summary>
	public virtual void showHealthBar()
	{
		healthBarVisible = true;
		healthBarBGTransformPointer.gameObject.renderer.enabled = true;
		UpdateHealthUIValue();
	}
	
	public virtual void hideHealthBar()
	{
		healthBarVisible = false;
		healthBarBGTransformPointer.gameObject.renderer.enabled = false;
	}
	
	public virtual void stopEyeSounds()
	{
		// Stops the descend one-shot and the charge loop, the two eye sounds that can still be
		// running when the eye is interrupted.
		fc_mainloop.InstanceScript.audioManager.StopSound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.DESCEND));
		fc_mainloop.InstanceScript.audioManager.StopSound(eyeSoundLooping.GetSoundPlayerSlot(0));
	}
	
	/// <summary>
	/// Marks the part DYING and untargets it. It then waits for a settled pose before playing the
	/// fall clip and then the idle clip; the part stays visible afterwards.
	/// </summary>
	public virtual IEnumerator killPart(GameObject part, string animToExtend, string animFall, string animIdle)
	{
		fc_enemy_boss_ga_part partScript = (fc_enemy_boss_ga_part) part.GetComponent(typeof(fc_enemy_boss_ga_part));
		if (!partScript)
			yield break;
		
		partScript.SetState((int)enemyState.DYING);
		partScript.DeTargeted();
		// With an empty extend clip (the upward piston), this waits until the part is hidden.
		// Otherwise it waits until the part is hidden or reports bExtended. For example, a lowered
		// eye with bExtended true passes at once.
		while (part.active && (string.IsNullOrEmpty(animToExtend) || !partScript.bExtended))
		{
			yield return null;
		}
		
		if (part == pistonUp)
		{
			// The upward piston always falls at this fixed spot and yaw, wherever its last smash
			// was.
			pistonUp.transform.position = new Vector3(-300, 0, -110);
			pistonUp.transform.eulerAngles = new Vector3(0, -60, 0);
		}
		
		// A part that is visible but not extended is first driven to its extended pose, so the
		// fall clip starts from there.
		if (!string.IsNullOrEmpty(animToExtend) && !partScript.bExtended)
			yield return StartCoroutine(playAnim(part, false, animToExtend));
				
		// Only the eye, left piston and upward piston have a death sound here; the right piston
		// falls silently.
		if (part == eyeStalk)
			fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.DEATH));
		else if (part == pistonLeft)
			fc_mainloop.InstanceScript.audioManager.PlaySound(pistonHorizontalSound.GetSoundPlayerSlot((int)soundRobotArmHorizontal.DEATH));
		else if (part == pistonUp)
			fc_mainloop.InstanceScript.audioManager.PlaySound(pistonVerticalSound.GetSoundPlayerSlot((int)soundRobotArmVertical.DEATH));
		
		yield return StartCoroutine(playAnim(part, false, animFall, animIdle));
	}
	
	public virtual IEnumerator TakeDamage(float damage, GameObject part)
	{
		// Damage is applied and shown at once, before any yielding.
		health -= damage;
		UpdateHealthUIValue();
		
		if (health <= 0)
		{
			// The stage is cancelled before the death animations begin.
			fc_mainloop.InstanceScript.currentStageScript.cancelStage = true;
			hideHealthBar();
			
			// If the eye is mid-look, the loop is stopped first. The code then waits out any pain
			// clip and turns the eye back to centre, so killPart sees an extended eye facing
			// forward.
			if (bLookRandom)
			{
				bLookRandom = false;
				
				while (bEyePain)
					yield return null;
				
				if (lookRandomPosition == "L")
				{
					fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_LTOC));
					yield return StartCoroutine(playAnim(eyeStalk, false, "look_c_from_l"));
				}
				else if (lookRandomPosition == "R")
				{
					fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_RTOC));
					yield return StartCoroutine(playAnim(eyeStalk, false, "look_c_from_r"));
				}
			}
			
			// All four collapses run in parallel and are not awaited; only the timed waits below
			// pace the sequence.
			StartCoroutine(killPart(eyeStalk, "descend", "destroyed_fall", "destroyed_idle"));
			StartCoroutine(killPart(pistonLeft, "floor_slam_st", "destroyed_fall_h_right", "destroyed_idle_h_right"));
			StartCoroutine(killPart(pistonRight, "floor_slam_st", "destroyed_fall_h_right", "destroyed_idle_h_right"));
			StartCoroutine(killPart(pistonUp, string.Empty, "destroyed_fall", "destroyed_idle"));
			(fc_mainloop.InstanceScript.currentStageScript as fc_stage_ga_boss).StartCoroutine((fc_mainloop.InstanceScript.currentStageScript as fc_stage_ga_boss).playDocOutro());
			
			yield return new WaitForSeconds(1);
			
			// One second in, every other Enemy-tagged object that is not a boss part and has
			// fc_enemy takes damage equal to its full health.
			foreach (GameObject enemyGO in GameObject.FindGameObjectsWithTag("Enemy"))
				if (!enemyGO.GetComponent(typeof(fc_enemy_boss_ga_part)))
				{
					fc_enemy enemyScript = (fc_enemy) enemyGO.GetComponent("fc_enemy");
					if (enemyScript)
						enemyScript.TakeDamage(enemyScript.health, (int)damageClass.DAMAGE_PRECALCULATED);
				}
			
			yield return new WaitForSeconds(3);
			
			isDead = true;
		}
		else if (part == eyeStalk)
		{
			// Hits on the eye count only while the boss survives. For example, with a budget of 30
			// and hits of 12, the budget goes 18, 6, then -6, and the third hit starts EyeAscend.
			remainingEyeRetreatDamage -= damage;
			
			// Pain reactions play only during random looking. The clip matches the current facing,
			// and bEyePain brackets it so other eye coroutines wait.
			if (bLookRandom)
			{
				stopEyeSounds();
				fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.PAIN));
				bEyePain = true;
				
				if (lookRandomPosition == "R")
					yield return StartCoroutine(playAnim(eyeStalk, false, "pain_r"));
				else if (lookRandomPosition == "L")
					yield return StartCoroutine(playAnim(eyeStalk, false, "pain_l"));
				else
					yield return StartCoroutine(playAnim(eyeStalk, false, "pain_c"));
				
				bEyePain = false;
			}
				
			if (remainingEyeRetreatDamage <= 0)
				StartCoroutine(EyeAscend());
		}
	}
	
	public virtual void UpdateHealthUIValue()
	{
		// The fraction picks the colour. For example, 50 of 120 gives 0.417, which is orange;
		// above 0.66 is green, below 0.33 is red. Negative health after overkill also shows red.
		healthBar.Value = (health + 0) / (initialHealth + 0);
		
		if (healthBar.Value > 0.66f)
			healthBar.Color = new Color(0, 1, 0, 1);
		else if (healthBar.Value < 0.33f)
			healthBar.Color = new Color(1, 0, 0, 1);
		else
			healthBar.Color = new Color(1, 0.5f, 0, 1);
	}
	
	/// <summary>
	/// Core clip player that every other coroutine uses. If bOnlyWhenAlive is set and health is
	/// already zero, nothing plays, and health reaching zero cuts the wait short.
	/// </summary>
	public virtual IEnumerator playAnim(GameObject part, bool bHideWhenDone, string sAnim, bool bOnlyWhenAlive)
	{
		if (bOnlyWhenAlive && health <= 0)
			yield break;
		
		// A running clip is stopped and one frame is skipped before the new Play. That Stop also
		// ends the wait of any earlier playAnim on the same part.
		if (part.active && part.animation.isPlaying)
		{
			part.animation.Stop();
			yield return null;
		}
		
		setPartActive(part, true);
		
		part.animation.Play(sAnim);
		// Polls every frame until this clip is no longer playing, so a clip stopped from elsewhere
		// ends the wait too.
		while (part.animation.IsPlaying(sAnim) && (!bOnlyWhenAlive || health > 0))
			yield return null;
		
		if (bHideWhenDone)
			setPartActive(part, false);
	}
	
	/// <summary>
	/// Overloads chain clips in order on one part. Only the last clip honours bHideWhenDone, so the
	/// part stays visible between clips, and none of them stop on death.
	/// </summary>
	public virtual IEnumerator playAnim(GameObject part, bool bHideWhenDone, string sAnim)
	{
		yield return StartCoroutine(playAnim(part, bHideWhenDone, sAnim, false));
	}
	
	public virtual IEnumerator playAnim(GameObject part, bool bHideWhenDone, string sAnim1, string sAnim2)
	{
		yield return StartCoroutine(playAnim(part, false, sAnim1, false));
		yield return StartCoroutine(playAnim(part, bHideWhenDone, sAnim2, false));
	}
	
	public virtual IEnumerator playAnim(GameObject part, bool bHideWhenDone, string sAnim1, string sAnim2, string sAnim3)
	{
		yield return StartCoroutine(playAnim(part, false, sAnim1, false));
		yield return StartCoroutine(playAnim(part, false, sAnim2, false));
		yield return StartCoroutine(playAnim(part, bHideWhenDone, sAnim3, false));
	}
	
	/// <summary>
	/// Every move passes through centre. For example, L to R plays look_c_from_l, then look_r. L to
	/// L plays no turn, only the idle below. After each clip, the code waits for any pain clip to
	/// finish.
	/// </summary>
	public virtual IEnumerator setLookRandomPosition(string newPosition)
	{
		if (lookRandomPosition == "L")
		{
			if (newPosition == "C" || newPosition == "R")
			{
				lookRandomPosition = "C";
				fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_LTOC));
				yield return StartCoroutine(playAnim(eyeStalk, false, "look_c_from_l"));
				while (bEyePain)
					yield return null;
			}
		}
		else if (lookRandomPosition == "R")
		{
			if (newPosition == "C" || newPosition == "L")
			{
				lookRandomPosition = "C";
				fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_RTOC));
				yield return StartCoroutine(playAnim(eyeStalk, false, "look_c_from_r"));
				while (bEyePain)
					yield return null;
			}
		}
		
		if (lookRandomPosition == "C")
		{
			if (newPosition == "L")
			{
				lookRandomPosition = "L";
				fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_CTOL));
				yield return StartCoroutine(playAnim(eyeStalk, false, "look_l"));
				while (bEyePain)
					yield return null;
			}
			else if (newPosition == "R")
			{
				lookRandomPosition = "R";
				fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_CTOR));
				yield return StartCoroutine(playAnim(eyeStalk, false, "look_r"));
				while (bEyePain)
					yield return null;
			}
		}
		
		// One idle clip for the final facing paces each step of the lookRandom loop; it is skipped
		// once the eye is leaving.
		if (bLookRandom && remainingEyeRetreatDamage > 0)
		{
			fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.IDLE));
			if (lookRandomPosition == "L")
			{
				yield return StartCoroutine(playAnim(eyeStalk, false, "idle_l"));
				while (bEyePain)
					yield return null;
			}
			else if (lookRandomPosition == "R")
			{
				yield return StartCoroutine(playAnim(eyeStalk, false, "idle_r"));
				while (bEyePain)
					yield return null;
			}
			else
			{
				yield return StartCoroutine(playAnim(eyeStalk, false, "idle_c"));
				while (bEyePain)
					yield return null;
			}
		}
	}
	
	public virtual IEnumerator lookRandom(float minimumTime)
	{
		// The deadline is taken when the coroutine is called, before the eye descends.
		float minimumEndTime = Time.time + minimumTime;
		
		// A visible eye is already busy (laser or another look), so no second loop starts.
		if (eyeStalk.active) yield break;
		
		remainingEyeRetreatDamage = eyeRetreatDamageIdle;
		
		yield return StartCoroutine(EyeDescend());
		
		bLookRandom = true;
		
		// Not awaited: the first turn in the loop stops this idle clip and replaces it.
		StartCoroutine(playAnim(eyeStalk, false, "idle_c"));
		lookRandomPosition = "C";
		
		// Each pass rolls once: below 0.3 look left, below 0.6 centre, below 0.9 right. The
		// remaining 10% leaves once the minimum time has passed. For example, a roll of 0.95 at 3
		// s with minimumTime 5 just idles in place.
		while (bLookRandom && remainingEyeRetreatDamage > 0 && health > 0)
		{
			float rand = Random.value;
			
			if (rand < 0.3f)
				yield return StartCoroutine(setLookRandomPosition("L"));
			else if (rand < 0.6f)
				yield return StartCoroutine(setLookRandomPosition("C"));
			else if (rand < 0.9f)
				yield return StartCoroutine(setLookRandomPosition("R"));
			else if (Time.time >= minimumEndTime)
			{
				// EyeAscend zeroes remainingEyeRetreatDamage before its first yield, so the loop
				// condition fails on the next check.
				StartCoroutine(EyeAscend());
			}
			else
				yield return StartCoroutine(setLookRandomPosition(lookRandomPosition));
		}
	}
	
	/// <summary>
	/// Does nothing if the eye is already down. bExtended is set only after descend finishes, which
	/// killPart relies on.
	/// </summary>
	public virtual IEnumerator EyeDescend()
	{
		if (eyeStalkScript.bExtended) yield break;
		
		fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.DESCEND));
		StartCoroutine(spawnFx(eyeStalkScript.enterFxJoint, eyeStalkScript.enterFxGO, eyeStalkScript.enterFxDelay));
		yield return StartCoroutine(playAnim(eyeStalk, false, "descend"));
		eyeStalkScript.bExtended = true;
	}
	
	public virtual IEnumerator EyeAscend()
	{
		// Runs only once at a time and only for an eye that is down.
		if (bEyeAscending || !eyeStalkScript.bExtended) yield break;
		bEyeAscending = true;
		
		stopEyeSounds();
		
		remainingEyeRetreatDamage = 0;
		// During random looking, the eye is first turned to centre and then raised. Otherwise it
		// was charging the laser, so charge_cancel plays instead.
		if (bLookRandom)
		{
			if (lookRandomPosition == "L")
			{
				lookRandomPosition = "C";
				fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_LTOC));
				yield return StartCoroutine(playAnim(eyeStalk, true, "look_c_from_l"));
				while (bEyePain)
					yield return null;
			}
			else if (lookRandomPosition == "R")
			{
				lookRandomPosition = "C";
				fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.MOVE_RTOC));
				yield return StartCoroutine(playAnim(eyeStalk, true, "look_c_from_r"));
				while (bEyePain)
					yield return null;
			}
			
			bLookRandom = false;
		}
		else
		{
			fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.PAIN));
			yield return StartCoroutine(playAnim(eyeStalk, false, "charge_cancel"));
		}
		fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.ASCEND));
		
		// Cleared before the ascend clip so killPart does not wait on an eye that is leaving. The
		// ascend clip hides the stalk when done.
		eyeStalkScript.bExtended = false;
		yield return StartCoroutine(playAnim(eyeStalk, true, "ascend"));
		
		StartCoroutine(spawnFx(eyeStalkScript.exitFxJoint, eyeStalkScript.exitFxGO, eyeStalkScript.exitFxDelay));
		bEyeAscending = false;
	}
	
	/// <summary>
	/// After the delay, gives up if the part script is gone or the boss is dead. Otherwise it picks
	/// one spawnInfo entry at random (any index from 0 to Length-1).
	/// </summary>
	public virtual IEnumerator spawnEnemyOnPart(fc_enemy_boss_ga_part part_script, float delay)
	{
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		
		if (!part_script || health <= 0)
			yield break;
		
		if (part_script.spawnInfo.Length == 0)
		{
			Debug.LogWarning("spawnInfo not defined on boss part; spawning none");
		}
		else
		{
			gaboss_spawnInfo spawnInfo = part_script.spawnInfo[Random.Range(0, part_script.spawnInfo.Length)];
			
			if (!spawnInfo.spawnClass)
			{
				Debug.LogWarning("spawnClass not defined on boss part; spawning none");
				yield break;
			}
			
			// The enemy is placed under the spawn joint at ground height. Its yaw is the unsigned
			// angle, 0 to 180, between the part's forward and the direction to
			// spawnRotationTarget.
			GameObject enemy = (GameObject) Instantiate(spawnInfo.spawnClass, new Vector3(part_script.spawnJoint.position.x, 0, part_script.spawnJoint.position.z), Quaternion.Euler(new Vector3(0, Vector3.Angle(spawnRotationTarget.transform.position - part_script.spawnJoint.position, part_script.transform.forward), 0)));
			fc_enemy enemyScript = (fc_enemy) enemy.GetComponent("fc_enemy");
			// When the enemy takes a location intro, tough and basic enemies get fixed piston
			// clips and other kinds use the entry's clip. An empty clip name falls back to a
			// random clip from the enemy's own intros.
			if (enemyScript.overrideIntroAnim)
			{
				if (!string.IsNullOrEmpty(spawnInfo.introAnim))
				{
					if (enemyScript.enemySoundCatagory == enemyCatagory.TOUGH)
						enemyScript.SpawnLocationIntro("piston_spawn");
					else if (enemyScript.enemySoundCatagory == enemyCatagory.BASIC)
						enemyScript.SpawnLocationIntro("intro_piston");
					else
						enemyScript.SpawnLocationIntro(spawnInfo.introAnim);
				}
				else
					enemyScript.SpawnLocationIntro(enemyScript.GetRandomAnim(enemyScript.anims_Intro));	
			}
		}
	}
	
	public virtual IEnumerator fireLaser()
	{
		// If the eye is looking around, it is raised and the laser follows after one second. If it
		// is down for any other reason, this shot is skipped.
		if (bLookRandom)
		{
			yield return StartCoroutine(EyeAscend());
			yield return new WaitForSeconds(1);
			if (health <= 0)
				yield break;
		}
		else if (eyeStalkScript.bExtended)
			yield break;
		
		GameObject targetFortPiece = null;
		fc_fortpiece targetFortPieceScript = null;
		float targetFortPieceHealth = 0;
		foreach (GameObject fortpieceGO in mainloop.fortpieces)
			if (fortpieceGO)
			{
				fc_fortpiece thisScript = (fc_fortpiece) fortpieceGO.GetComponent("fc_fortpiece");
				float thisHealth = thisScript.health;
				// Keeps the fort piece with the highest health; a tie keeps the earlier one. For
				// example, healths 40, 70, 70 select the second. Null entries are skipped.
				if (!targetFortPiece || !(thisHealth <= targetFortPieceHealth))
				{
					targetFortPiece = fortpieceGO;
					targetFortPieceScript = thisScript;
					targetFortPieceHealth = thisHealth;
				}
			}
		
		if (targetFortPiece && targetFortPiece.active)
		{
			// Hits taken while charging spend this budget, and EyeAscend can cancel the charge.
			remainingEyeRetreatDamage = eyeRetreatDamageLaser;
		
			eyeStalk.transform.LookAt(targetFortPiece.transform);
			
			yield return StartCoroutine(EyeDescend());
			
			fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.CHARGE));
			yield return StartCoroutine(playAnim(eyeStalk, false, "charge_st"));
			
			if (health <= 0)
				yield break;
			
			fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSoundLooping.GetSoundPlayerSlot(0));
			StartCoroutine(playAnim(eyeStalk, false, "charge_id"));
			// The integer overload of Random.Range excludes its maximum, so the charge holds for 3
			// or 4 seconds.
			yield return new WaitForSeconds(Random.Range(3, 5));
			fc_mainloop.InstanceScript.audioManager.StopSound(eyeSoundLooping.GetSoundPlayerSlot(0));
			
			// No shot if the charge was cancelled by damage or the boss died meanwhile.
			if (remainingEyeRetreatDamage <= 0 || health <= 0)
				yield break;
			
			GameObject projectileTemp = (GameObject) Instantiate(laserProjectile, laserJoint.position, laserJoint.rotation);
			projectileTemp.transform.LookAt(targetFortPiece.transform.position);
			fc_projectile_beam beamScript = (fc_projectile_beam) projectileTemp.GetComponent(typeof(fc_projectile_beam));
			beamScript.FireBeam(targetFortPiece.transform.position);
			
			// Damage is dealt to the fort piece directly, independent of the beam effect.
			targetFortPieceScript.TakeDamage(laserDamage);
			
			// let it go
			eyeStalkScript.bExtended = false;
			
			fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.SHOOT));
			yield return StartCoroutine(playAnim(eyeStalk, false, "charge_en"));
			fc_mainloop.InstanceScript.audioManager.PlaySound(eyeSound.GetSoundPlayerSlot((int)soundRobotEye.ASCEND));
			StartCoroutine(spawnFx(eyeStalkScript.exitFxJoint, eyeStalkScript.exitFxGO, eyeStalkScript.exitFxDelay));
			StartCoroutine(playAnim(eyeStalk, true, "ascend"));
		}
		else
			StartCoroutine(lookRandom(5));
	}
	
	public virtual IEnumerator slamSpawn_horizontal()
	{
		// Waits until the left piston is hidden by any earlier slam; the right piston is driven in
		// step with it.
		while (pistonLeft.active)
			yield return null;
		
		pistonLeftScript.bSmashing = true;
		pistonRightScript.bSmashing = true;
		
		StartCoroutine(spawnFx(pistonRightScript.enterFxJoint, pistonRightScript.enterFxGO, pistonRightScript.enterFxDelay));
		StartCoroutine(spawnFx(pistonLeftScript.enterFxJoint, pistonLeftScript.enterFxGO, pistonLeftScript.enterFxDelay));
		StartCoroutine(playAnim(pistonRight, false, "floor_slam_st"));
		StartCoroutine(playAnim(pistonLeft, false, "floor_slam_st"));

		// bSmashing stays true for exactly the length of the left piston's slam clip.
		float hitTime = pistonLeft.animation["floor_slam_st"].length;
		fc_mainloop.InstanceScript.audioManager.PlaySound(pistonHorizontalSound.GetSoundPlayerSlot((int)soundRobotArmHorizontal.IMPACT));
		yield return new WaitForSeconds(hitTime);
		
		pistonLeftScript.bSmashing = false;
		pistonRightScript.bSmashing = false;
		
		pistonLeftScript.bExtended = true;
		pistonRightScript.bExtended = true;
		
		// Returning here leaves both pistons marked extended, so killPart skips replaying the slam
		// and goes straight to the fall.
		if (health <= 0)
			yield break;
		
		StartCoroutine(spawnFx(pistonLeftScript.spawnFxJoint, pistonLeftScript.spawnFxGO, pistonLeftScript.spawnFxDelay));
		StartCoroutine(spawnFx(pistonRightScript.spawnFxJoint, pistonRightScript.spawnFxGO, pistonRightScript.spawnFxDelay));
		fc_mainloop.InstanceScript.audioManager.PlaySound(pistonHorizontalSound.GetSoundPlayerSlot((int)soundRobotArmHorizontal.IDLE));
		StartCoroutine(playAnim(pistonRight, false, "floor_slam_id"));
		yield return StartCoroutine(playAnim(pistonLeft, false, "floor_slam_id"));
		
		if (health <= 0)
			yield break;
		
		pistonLeftScript.bExtended = false;
		pistonRightScript.bExtended = false;
		
		// Only the left piston spawns an enemy from a horizontal slam.
		StartCoroutine(spawnEnemyOnPart(pistonLeftScript, 0.5f));
		
		fc_mainloop.InstanceScript.audioManager.PlaySound(pistonHorizontalSound.GetSoundPlayerSlot((int)soundRobotArmHorizontal.AWAY));
		StartCoroutine(spawnFx(pistonRightScript.exitFxJoint, pistonRightScript.exitFxGO, pistonRightScript.exitFxDelay));
		StartCoroutine(spawnFx(pistonLeftScript.exitFxJoint, pistonLeftScript.exitFxGO, pistonLeftScript.exitFxDelay));
		StartCoroutine(playAnim(pistonRight, true, "floor_slam_en"));
		yield return StartCoroutine(playAnim(pistonLeft, true, "floor_slam_en"));	
	}
	
	/// <summary>
	/// Moves the upward piston to the target's x and z at ground height, then keeps bSmashing true
	/// for the length of its slam clip.
	/// </summary>
	public virtual IEnumerator smashVertical(Vector3 newPos)
	{
		pistonUp.transform.position = new Vector3(newPos.x, pistonUp.transform.position.y, pistonUp.transform.position.z);
		pistonUp.transform.position = new Vector3(pistonUp.transform.position.x, pistonUp.transform.position.y, newPos.z);
		pistonUp.transform.position = new Vector3(pistonUp.transform.position.x, 0, pistonUp.transform.position.z);
		
		pistonUpScript.bSmashing = true;
		
		StartCoroutine(spawnFx(pistonUpScript.enterFxJoint, pistonUpScript.enterFxGO, pistonUpScript.enterFxDelay));
		StartCoroutine(playAnim(pistonUp, false, "floor_slam_st"));
		
		float hitTime = pistonUp.animation["floor_slam_st"].length;
		fc_mainloop.InstanceScript.audioManager.PlaySound(pistonVerticalSound.GetSoundPlayerSlot((int)soundRobotArmVertical.IMPACT));
		yield return new WaitForSeconds(hitTime);
		
		pistonUpScript.bSmashing = false;
	}
	
	/// <summary>
	/// Counts frame time down and ends early once health reaches zero. For example, 4 s at 60 fps
	/// is about 240 frames.
	/// </summary>
	public virtual IEnumerator waitWhileAlive(float waitTime)
	{
		while (waitTime > 0 && health > 0)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Waits for the upward piston to be free, then smashes at newPos. The idle clip is cut short
	/// on death; the spawn call checks health again itself.
	/// </summary>
	public virtual IEnumerator slamSpawn_vertical(Vector3 newPos)
	{
		while (pistonUp.active)
			yield return null;
		
		yield return StartCoroutine(smashVertical(newPos));
		
		pistonUpScript.bExtended = true;
		
		fc_mainloop.InstanceScript.audioManager.PlaySound(pistonVerticalSound.GetSoundPlayerSlot((int)soundRobotArmVertical.IDLE));
		StartCoroutine(spawnFx(pistonUpScript.spawnFxJoint, pistonUpScript.spawnFxGO, pistonUpScript.spawnFxDelay));
		yield return StartCoroutine(playAnim(pistonUp, false, "floor_slam_id", true));
		
		pistonUpScript.bExtended = false;
		
		StartCoroutine(spawnEnemyOnPart(pistonUpScript, 0.5f));
		
		fc_mainloop.InstanceScript.audioManager.PlaySound(pistonVerticalSound.GetSoundPlayerSlot((int)soundRobotArmVertical.AWAY));
		StartCoroutine(spawnFx(pistonUpScript.exitFxJoint, pistonUpScript.exitFxGO, pistonUpScript.exitFxDelay));
		StartCoroutine(playAnim(pistonUp, true, "floor_slam_en"));
	}
	
	/// <summary>
	/// Waits one second, then until the upward piston is free. It gives up if the target was
	/// destroyed or the boss died.
	/// </summary>
	public virtual IEnumerator smashableProjectileLanded(GameObject thing)
	{
		yield return new WaitForSeconds(1);
		
		while (pistonUp.active)
			yield return null;
		
		if (!thing || health <= 0)
			yield break;
		
		yield return StartCoroutine(smashVertical(thing.transform.position));
		
		pistonUpScript.bExtended = true;
		
		// A slowed piston is reset to full speed and stuck in goo for 3 to 6 seconds (float
		// overload, both ends included), ending early on death. An unslowed piston leaves at once.
		if (pistonUpScript.currentSlowValue < 1)
		{
			pistonUpScript.currentSlowValue = 1;
			
			fc_mainloop.InstanceScript.audioManager.PlaySound(pistonVerticalSound.GetSoundPlayerSlot((int)soundRobotArmVertical.GOO_IDLE));
			StartCoroutine(playAnim(pistonUp, false, "goo_id"));
			
			yield return StartCoroutine(waitWhileAlive(Random.Range(3f, 6f)));
			
			fc_mainloop.InstanceScript.audioManager.PlaySound(pistonVerticalSound.GetSoundPlayerSlot((int)soundRobotArmVertical.GOO_END));
			StartCoroutine(playAnim(pistonUp, true, "goo_en"));
		}
		else
		{
			fc_mainloop.InstanceScript.audioManager.PlaySound(pistonVerticalSound.GetSoundPlayerSlot((int)soundRobotArmVertical.AWAY));
			StartCoroutine(playAnim(pistonUp, true, "floor_slam_en"));
		}
		
		// Cleared as soon as the exit clip starts, without waiting for it.
		pistonUpScript.bExtended = false;
	}
}
