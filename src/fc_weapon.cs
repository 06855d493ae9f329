/*
 * Base weapon component that tracks firing state, shot timing, ammo and the upgrade-dependent
 * projectile and fire rate. FireAtPos is the coroutine entry point. It sets isFiring, plays the
 * attack animation, starts LaunchProjectile and plays the fire sound. It then waits for the
 * animation to end before returning to idle. The base LaunchProjectile only spends ammo and logs,
 * and subclasses override it to spawn projectiles. lastTimeShot is only stored here; nothing in
 * this class compares it against secondsPerShot.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public class fc_weapon : MonoBehaviour {
	protected float lastTimeShot;
	public weaponFireType weaponType;
	public string weaponID;
	public unlocklevel upgradeLevel;
	public Vector3 spawnOffset;
	public float groundOffset = 45;
	public string attackAnim;
	public string characterAnim_attack;
	public string characterAnim_idle;
	public string characterAnim_select;
	public string characterAnim_deselect;
	public string characterAnim_charge;
	public string characterAnim_chargeIdle;
	public string characterAnim_super;
	public string characterAnim_superIdle;
	public float animationAttackSpeed = 1;
	public float fireDelay = .2f;
	public float minimumCooldown;
	public bool autoFire = true;
	public int maxAmmo;
	public int currentAmmo;
	public float projectileLaunchDelay;
	public GameObject projectile;
	public GameObject[] upgrade_projectile = new GameObject[6];
	public float projectileSpeed;
	public GameObject[] projectileSpawnPositions;
	public float secondsPerShot = .2f;
	public float[] upgrade_secondsPerShot = new float[6];
	public bool hideOnLaunch;
	public float unhideDelay;
	public Renderer renderComponent;
	public fc_audioclip mySound;
	public fc_super mySuper;
	protected bool isFiring;
	public fc_ui_icon_prefab storePrefab;
	public virtual void Awake() {
		// Starts one interval in the past. With secondsPerShot at 0.2, lastTimeShot is -0.2, so a
		// full interval has already elapsed at level time 0.
		lastTimeShot = - secondsPerShot;
	}
	public virtual void HideWeapon() {
		renderComponent.enabled = false;
	}
	public virtual void ShowWeapon() {
		renderComponent.enabled = true;
	}
	public virtual void Update() { }
	public virtual void Start() {
		animationPlayIdle();
	}
	public virtual bool IsFiring() {
		return isFiring;
	}
	public virtual IEnumerator LaunchProjectile(Vector3 targetPos) {
		// A maxAmmo of 0 means ammo is not counted. The else binds to the inner if, so an empty
		// limited weapon only logs a warning and firing is not blocked here.
		if(maxAmmo > 0) if(currentAmmo > 0) {
			currentAmmo--;
			@global.DebugLog("Ammo remaining for " + transform.name + ": "+currentAmmo+" of "+maxAmmo,(int)debugLog.WEAPONS);
		} else Debug.LogWarning("Error: Weapon Fired with no Ammo: " + transform.name);
		@global.DebugLog("firing "+projectile.transform.name+" at a rate of  "+secondsPerShot+" on upgrade level "+@global.GetUnlockLevelSlot((int)upgradeLevel),(int)debugLog.WEAPONS);
		// Returning an empty enumerator lets callers start this as a coroutine that finishes at
		// once.
		return UnityRuntimeServices.EmptyEnumerator;
	}
	public virtual IEnumerator FireAtPos(Vector3 targetPos) {
		isFiring = true;
		animationFire();
		StartCoroutine(LaunchProjectile(targetPos));
		PlaySound_Fire();
		// The wait loop runs only when attackAnim is set and yields one frame at a time while any
		// clip is playing. Without an attack animation, idle is resumed in the same frame.
		if(!string.IsNullOrEmpty(attackAnim)) while(animation.isPlaying) {
			yield return null;
		}
		animationPlayIdle();
		isFiring = false;
	}
	public virtual void animationPlayIdle() {
		// Idle plays only if an Animation component exists and has a clip named "idle".
		if ((bool) GetComponent(typeof(Animation)) && animation["idle"] != null) {
			animation.wrapMode = WrapMode.Loop;
			animation.Play("idle");
		}
	}
	public virtual void animationFire() {
		if(!string.IsNullOrEmpty(attackAnim)) {
			animation.wrapMode = WrapMode.Once;
			animation.Play(attackAnim);
		}
	}
	public virtual float GetLastTimeShot() {
		return lastTimeShot;
	}
	public virtual void SetLastTimeShot() {
		// Time.timeSinceLevelLoad restarts from zero on each level load, so stored times are only
		// comparable within one level.
		lastTimeShot = Time.timeSinceLevelLoad;
	}
	public virtual void SetLastTimeShotOff() {
		// Restores the value set in Awake, which clears any pending cooldown.
		lastTimeShot = - secondsPerShot;
	}
	public virtual void Upgrade(int level) {
		upgradeLevel = (unlocklevel)level;
		int upgradeLevelSlot = @global.GetUnlockLevelSlot((int)upgradeLevel);
		if(upgrade_secondsPerShot[upgradeLevelSlot] > 0) secondsPerShot = upgrade_secondsPerShot[upgradeLevelSlot];
		if(upgrade_projectile[upgradeLevelSlot] != null) projectile = upgrade_projectile[upgradeLevelSlot];
	}
	public virtual void PlaySound_Fire() {
		// Plays slot 0 of mySound through the main loop's audio manager.
		fc_mainloop.InstanceScript.audioManager.PlaySound(mySound.GetSoundPlayerSlot(0));
	}
	public virtual void ResetWeaponOnActivate() {
		// Coroutines stop when their object is deactivated. A FireAtPos cut short that way would
		// leave isFiring set, and this clears it.
		isFiring = false;
	}
}
