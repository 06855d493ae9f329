/*
 * Attack boost powerup: while its effect runs, pickupManager.Powerups.attackBoost.active is true
 * and the HUD powerup display for ATTACKBOOST is switched on. Setup clears the shared ready flag
 * on spawn, and Cleanup sets it back, either on expiry or through EndPowerup.
 */
using UnityEngine;

[System.Serializable]
public class fc_powerup_attackboost : fc_pickup_powerup
{
    public override void Setup()
    {
        pickupManager.Powerups.attackBoost.ready = false;
    }

    public override void Cleanup()
    {
        pickupManager.Powerups.attackBoost.ready = true;
    }

    public override void StartPowerup()
    {
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.ATTACK_START);
	
		global.DebugLog("Powerup attackboost effect started", (int)debugLog.PICKUPS);
        fc_mainloop.InstanceScript.UIScriptManager.StartCoroutine( fc_mainloop.InstanceScript.UIScriptManager.HudPowerup_On( PowerupType.ATTACKBOOST ) );
        pickupManager.Powerups.attackBoost.active = true;
    }

    public override void EndPowerup()
    {
        global.DebugLog("Powerup attackboost effect complete", (int)debugLog.PICKUPS);
		
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.ATTACK_END);
		
        fc_mainloop.InstanceScript.UIScriptManager.HudPowerup_Off( PowerupType.ATTACKBOOST );
        pickupManager.Powerups.attackBoost.active = false;
        // Restores the ready flag that Setup cleared, just as expiry would have.
        Cleanup();
    }
}
