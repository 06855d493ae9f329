/*
 * Cooldown boost powerup: collecting it cancels the player's current cooldowns and keeps
 * cooldownBoost.active true for a duration taken from its upgrade level. Setup and Cleanup clear
 * and restore the shared ready flag.
 */
using UnityEngine;

[System.Serializable]
public class fc_powerup_cooldownboost : fc_pickup_powerup
{
    public override void Setup()
    {
        pickupManager.Powerups.cooldownBoost.ready = false;
    }

    public override void Cleanup()
    {
        pickupManager.Powerups.cooldownBoost.ready = true;
    }

    public override void StartPowerup()
    {
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.COOLDOWN_START);
	
        // Overwrites the inspector duration with the shared upgrade value; the base Pickup reads
        // powerupDuration only after this call, so the wait uses this value.
        powerupDuration = pickupManager.Powerups.cooldownBoost.upgradeSettings[ global.GetUnlockLevelSlot((int)pickupManager.Powerups.cooldownBoost.upgradeLevel)];
        global.DebugLog("Powerup cooldownBoost effect started", (int)debugLog.PICKUPS);
        fc_mainloop.InstanceScript.UIScriptManager.StartCoroutine( fc_mainloop.InstanceScript.UIScriptManager.HudPowerup_On( PowerupType.COOLDOWNBOOST ) );
        pickupManager.Powerups.cooldownBoost.active = true;
        pickupManager.CancelPlayerCooldowns();
    }

    public override void EndPowerup()
    {
		global.DebugLog("Powerup cooldownBoost effect complete", (int)debugLog.PICKUPS);
		
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.COOLDOWN_END);
	
        fc_mainloop.InstanceScript.UIScriptManager.HudPowerup_Off( PowerupType.COOLDOWNBOOST );
        pickupManager.Powerups.cooldownBoost.active = false;
        Cleanup();
    }
}
