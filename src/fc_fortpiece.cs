/*
 * Tracks a fort piece's health and turns damage into sound, hit flashes, effects, render-stage
 * swaps and animations. Full pieces load their upgrade level from PlayerPrefs, add the three
 * health bands for that level, then step through render stages 0, 1 and 2 as health falls past
 * band boundaries, and are deactivated at zero. Simple blockers skip the bands: they take health
 * from healthLevel1[0], play an intro, and are destroyed once any death animation ends.
 * currentFortstate is shared by every damage path, and once it is DESTROYED TakeDamage ignores
 * further hits. Awake must run before any damage because it caches the one-shot manager used on
 * destruction.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class fc_fortpiece : MonoBehaviour
{
	/// <summary>
	/// Used as the PlayerPrefs key prefix ("&lt;id&gt;_level"); the value "fort_robot" turns on the
	/// alternate hit and destroy sounds.
	/// </summary>
	public string fortpieceID;
	/// <summary>
	/// Replaced by the saved value in UpdateFortLevel when one exists, and mapped to a band index
	/// through GetUnlockLevelSlot.
	/// </summary>
	public unlocklevel upgradeLevel;
	private bool beingDragged;
	internal float health;
	/// <summary>
	/// Sum of the three bands for the current slot; ResetFortPiece restores health to it and the
	/// health bar divides by it.
	/// </summary>
	internal float initialHealth;
	public bool simpleBlocker;
	public GameObject[] damageEffect;
	public GameObject deathEffect;
	public GameObject trapEffect;
	public GameObject healthBarGO;
	private GameObject healthBarGOPointer;
	private UIProgressBar healthBar;
	private GameObject uiCamera;
	private GameObject mainCamera;
	private Vector3 interHealthPosition = Vector3.zero;
	public int uiHealthBarVerticalOffset;
	private Color materialHitOrigColor;
	private Texture materialHitOrigTexture;
	private Texture materialHitOrigTexture2;
	private Texture materialHitFlashTexture;
	private float materialHitColorGB = 1;
	private bool materialHitColorOn;
	public Texture flashTexture;
	public Renderer[] renderStages;
	public Renderer[] renderStages2;
	protected Renderer activeRenderStage;
	protected Renderer activeRenderStage2;
	public GameObject destroyStage1Effect;
	public GameObject destroyStage2Effect;
	/// <summary>
	/// Per-slot health bands. Example with slot values 100, 50 and 30: total 180, stage 1 at health
	/// 80 or below (50+30), stage 2 at 30 or below, destroyed at 0 or below. Simple blockers read
	/// only healthLevel1[0].
	/// </summary>
	public float[] healthLevel1 = new float[3];
	public float[] healthLevel2 = new float[3];
	public float[] healthLevel3 = new float[3];
	public string animIntro;
	public string animIdle;
	public string animDamaged;
	public string animDestroyed;
	/// <summary>
	/// Holds a fortstate value and gates damage handling; DESTROYED blocks every later TakeDamage
	/// call.
	/// </summary>
	protected int currentFortstate = 0;
	internal bool useRobotSound;
	public bool isTurret;
	private GameObject mainloop;
	private fc_oneshotmanager oneshotManager;

	/// <summary>
	/// Enables only index nStage in each renderer array and records that renderer's texture so a
	/// flash can restore it. With -1 every renderer is disabled and the active references keep
	/// their old values.
	/// </summary>
	protected virtual void setRenderStage(int nStage)
	{
		for (int i = 0; i < renderStages.Length; i++)
		{
			if (i == nStage)
			{
				activeRenderStage = renderStages[i];
				activeRenderStage.enabled = true;
				materialHitOrigTexture = activeRenderStage.material.mainTexture;
			}
			else
			{
				renderStages[i].enabled = false;
			}
		}

		for (int i = 0; i < renderStages2.Length; i++)
		{
			if (i == nStage)
			{
				activeRenderStage2 = renderStages2[i];
				activeRenderStage2.enabled = true;
				materialHitOrigTexture2 = activeRenderStage2.material.mainTexture;
			}
			else
			{
				renderStages2[i].enabled = false;
			}
		}
	}

	public virtual void Awake()
	{
		// Needs an object tagged MainLoop that carries an fc_oneshotmanager.
		mainloop = GameObject.FindWithTag("MainLoop");
		oneshotManager = mainloop.GetComponent(typeof(fc_oneshotmanager)) as fc_oneshotmanager;
		if (fortpieceID == "fort_robot")
		{
			useRobotSound = true;
		}
	}

	public virtual void Start()
	{
		if (!simpleBlocker)
		{
			// Must run before ResetFortPiece, which copies initialHealth into health.
			UpdateFortLevel();
			ResetFortPiece();
		}
		else
		{
			// setRenderStage is not called on this path, so the active renderer is assigned
			// directly.
			activeRenderStage = renderStages[0];
			health = healthLevel1[0];
			if (isTurret)
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.TURRET_SPAWN);
			}
			else
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.BLOCKER_CREATED);
			}
		}

		// Taken after the render stage is chosen so DamageFlash has the correct texture to
		// restore.
		materialHitOrigTexture = activeRenderStage.material.mainTexture;
		if (activeRenderStage2 != null)
		{
			materialHitOrigTexture2 = activeRenderStage2.material.mainTexture;
		}
		materialHitFlashTexture = flashTexture;

		if (simpleBlocker)
		{
			StartCoroutine(animationPlayIntro());
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			fc_enemy enemy = (fc_enemy)other.gameObject.GetComponent(typeof(fc_enemy));
			enemy.AttackMe(this);
		}
		@global.DebugLog(name + " : collided with " + other.name, (int)debugLog.FORT);
	}

	/// <summary>
	/// Runs as a coroutine so the object can wait for its death animation. A result that is not
	/// above zero, including exactly zero, counts as a kill.
	/// </summary>
	public virtual IEnumerator TakeSimpleDamage(float damage)
	{
		health -= damage;
		StartCoroutine(DamageFlash(activeRenderStage));
		@global.DebugLog(gameObject.name + " took damage of " + damage + " health is now " + health, (int)debugLog.FORT);

		if (!(health > 0))
		{
			// Set before the animation wait so hits that arrive during it return early in
			// TakeDamage.
			currentFortstate = (int)fortstate.DESTROYED;
			fc_mainloop.InstanceScript.RefreshFortCollision();
			if (deathEffect)
			{
				Instantiate(deathEffect, transform.position, transform.rotation);
			}
			if (isTurret)
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.TURRET_DEATH);
			}
			else
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.BLOCKER_DESTROYED);
			}
			if (!string.IsNullOrEmpty(animDestroyed))
			{
				animationPlayDestroyed();
				while (animation.IsPlaying(animDestroyed))
				{
					yield return null;
				}
			}
			Destroy(gameObject);
		}
		else
		{
			if (isTurret)
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.TURRET_IMPACT);
			}
			else
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.BLOCKER_HIT);
			}
			StartCoroutine(animationPlayDamaged());
		}
	}

	public virtual IEnumerator RefreshFortCollision()
	{
		// Off for one frame and then on again, so colliders that already overlap raise fresh
		// trigger-enter events.
		collider.enabled = false;
		yield return null;
		collider.enabled = true;
	}

	public virtual IEnumerator DamageFlash(Renderer currentRenderer)
	{
		// Renderer and textures are captured up front, so a stage change during the 0.1 second
		// wait still restores the textures captured here.
		Renderer secondRenderer = activeRenderStage2;
		Texture origTexture = materialHitOrigTexture;
		Texture origTexture2 = materialHitOrigTexture2;
		if (damageEffect.Length != 0)
		{
			// The random effect spawns 60 units above the piece.
			Instantiate(damageEffect[Random.Range(0, damageEffect.Length)], transform.position + new Vector3(0, 60, 0), Quaternion.identity);
		}
		currentRenderer.material.mainTexture = materialHitFlashTexture;
		if (secondRenderer != null)
		{
			secondRenderer.material.mainTexture = materialHitFlashTexture;
		}
		yield return new WaitForSeconds(0.1f);
		currentRenderer.material.mainTexture = origTexture;
		if (secondRenderer != null)
		{
			secondRenderer.material.mainTexture = origTexture2;
		}
	}

	/// <summary>
	/// Compares health with cumulative band thresholds. A stage advances only one step and only
	/// from the expected prior state. With bands 100/50/30, a hit from STARTING straight down to 20
	/// matches the third branch, but the state is not DAMAGE1, so it only flashes and stage 0 stays
	/// visible until destruction.
	/// </summary>
	public virtual void TakeDamage(float damage)
	{
		if (currentFortstate == (int)fortstate.DESTROYED)
		{
			return;
		}

		if (simpleBlocker)
		{
			StartCoroutine(TakeSimpleDamage(damage));
			return;
		}

		health -= damage;
		int slot = @global.GetUnlockLevelSlot((int)upgradeLevel);
		@global.DebugLog(gameObject.name + " took damage of " + damage + " health is now " + health, (int)debugLog.FORT);

		// Health still above the top of band 2 plus band 3: plain hit feedback.
		if (!(health <= healthLevel2[slot] + healthLevel3[slot]))
		{
			if (useRobotSound)
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_HIT_GA);
			}
			else
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_HIT);
			}
			StartCoroutine(DamageFlash(activeRenderStage));
		}
		else if (!(health <= healthLevel3[slot]))
		{
			if (currentFortstate == (int)fortstate.STARTING)
			{
				currentFortstate = (int)fortstate.DAMAGE1;
				if (useRobotSound)
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_DESTROY_GA);
				}
				else
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_DESTROY);
				}
				if (destroyStage1Effect)
				{
					Instantiate(destroyStage1Effect, transform.position + new Vector3(0, 60, 0), Quaternion.identity);
				}
				setRenderStage(1);
			}
			else
			{
				if (useRobotSound)
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_HIT_GA);
				}
				else
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_HIT);
				}
				StartCoroutine(DamageFlash(activeRenderStage));
			}
		}
		else if (!(health <= 0))
		{
			if (currentFortstate == (int)fortstate.DAMAGE1)
			{
				currentFortstate = (int)fortstate.DAMAGE2;
				if (useRobotSound)
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_DESTROY_GA);
				}
				else
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_DESTROY);
				}
				if (destroyStage2Effect)
				{
					Instantiate(destroyStage2Effect, transform.position + new Vector3(0, 60, 0), Quaternion.identity);
				}
				setRenderStage(2);
			}
			else
			{
				if (useRobotSound)
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_HIT_GA);
				}
				else
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_HIT);
				}
				StartCoroutine(DamageFlash(activeRenderStage));
			}
		}
		else if (currentFortstate != (int)fortstate.DESTROYED)
		{
			currentFortstate = (int)fortstate.DESTROYED;
			// Disables every stage renderer before the object is deactivated.
			setRenderStage(-1);
			gameObject.active = false;

			// An active guardian takes precedence over trap and death effects.
			if (oneshotManager.guardianActive)
			{
				oneshotManager.StartCoroutine(oneshotManager.ActivateGuardian());
			}
			else if (upgradeLevel == unlocklevel.OWNED_LEVEL_3)
			{
				fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_TRAP);
				if (trapEffect)
				{
					Instantiate(trapEffect, transform.position, transform.rotation);
				}
				else if (deathEffect)
				{
					Instantiate(deathEffect, transform.position, transform.rotation);
				}
			}
			else
			{
				if (useRobotSound)
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_DESTROY_GA);
				}
				else
				{
					fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(miscGameSound.FORT_DESTROY);
				}
				if (deathEffect)
				{
					Instantiate(deathEffect, transform.position, transform.rotation);
				}
			}
		}
	}

	public virtual void StopDrag()
	{
		beingDragged = false;
	}

	public virtual void AddDraggingForce(float forceAmount)
	{
		// Pushes the local x of the ConstantForce negative; RemoveDraggingForce adds the same
		// amount back, so matched calls cancel.
		Vector3 force = constantForce.relativeForce;
		force.x -= forceAmount;
		constantForce.relativeForce = force;
	}

	public virtual void RemoveDraggingForce(float forceAmount)
	{
		Vector3 force = constantForce.relativeForce;
		force.x += forceAmount;
		constantForce.relativeForce = force;
	}

	public virtual void UpdateHealthUIValue()
	{
		// Fraction of full health. Above 0.66 is green, below 0.33 is red, and anything else, such
		// as 0.5, is orange.
		healthBar.Value = health / initialHealth;
		if (!(healthBar.Value <= 0.66f))
		{
			healthBar.Color = new Color(0, 1, 0, 1);
		}
		else if (!(healthBar.Value >= 0.33f))
		{
			healthBar.Color = new Color(1, 0, 0, 1);
		}
		else
		{
			healthBar.Color = new Color(1, 0.5f, 0, 1);
		}
	}

	public virtual void DeleteHealthUIValue()
	{
		Destroy(healthBarGOPointer);
	}

	public virtual void UpdateHealthUIScreenPlacement()
	{
		// Projects a point uiHealthBarVerticalOffset units above the piece to the screen with the
		// main camera, then back into the UI camera's world space, so the bar follows the piece.
		interHealthPosition = mainCamera.camera.WorldToScreenPoint(gameObject.transform.position + Vector3.up * uiHealthBarVerticalOffset);
		healthBarGOPointer.transform.position = uiCamera.camera.ScreenToWorldPoint(interHealthPosition);
	}

	public virtual void ResetFortPiece()
	{
		// Reactivates the object, which the destroyed branch of TakeDamage deactivates.
		gameObject.active = true;
		currentFortstate = (int)fortstate.STARTING;
		health = initialHealth;
		setRenderStage(0);
	}

	public virtual bool IsActive()
	{
		return currentFortstate != (int)fortstate.DESTROYED;
	}

	public virtual IEnumerator animationPlayIntro()
	{
		// The wait below runs even when no intro is named; idle follows once nothing reports as
		// playing.
		if (!string.IsNullOrEmpty(animIntro))
		{
			animation[animIntro].wrapMode = WrapMode.Once;
			animation.Play(animIntro);
		}
		while (animation.IsPlaying(animIntro))
		{
			yield return null;
		}
		animationPlayIdle();
	}

	public virtual void animationPlayIdle()
	{
		if (!string.IsNullOrEmpty(animIdle))
		{
			animation[animIdle].wrapMode = WrapMode.Loop;
			animation.Play(animIdle);
		}
	}

	public virtual IEnumerator animationPlayDamaged()
	{
		// Skipped while the damaged clip or the intro is playing, so repeated hits neither restart
		// the clip nor cut off the intro.
		if (!string.IsNullOrEmpty(animDamaged) && !animation.IsPlaying(animDamaged) && !animation.IsPlaying(animIntro))
		{
			animation[animDamaged].wrapMode = WrapMode.Once;
			animation.Play(animDamaged);
			while (animation.IsPlaying(animDamaged))
			{
				yield return null;
			}
			animationPlayIdle();
		}
	}

	public virtual void animationPlayDestroyed()
	{
		if (!string.IsNullOrEmpty(animDestroyed))
		{
			animation[animDestroyed].wrapMode = WrapMode.Once;
			animation.Play(animDestroyed);
		}
	}

	public virtual void UpdateFortLevel()
	{
		// A saved level wins. Otherwise the inspector value is written out so later loads read it.
		if (PlayerPrefs.HasKey(fortpieceID + "_level"))
		{
			upgradeLevel = (unlocklevel)PlayerPrefs.GetInt(fortpieceID + "_level");
		}
		else
		{
			@global.SetAllPrefs(fortpieceID + "_level", (int)upgradeLevel);
		}
		int slot = @global.GetUnlockLevelSlot((int)upgradeLevel);
		// Example: slot values 100, 50 and 30 give a starting health of 180.
		health = healthLevel1[slot] + healthLevel2[slot] + healthLevel3[slot];
		initialHealth = health;
	}
}
