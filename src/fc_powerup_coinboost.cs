/*
 * Coin boost powerup: while it is active, pickupManager.Powerups.CoinBoost.active is true, and
 * coin pickups and bonus coins read that flag to multiply their gold. StartPowerup sets the flag
 * and turns on the HUD display; EndPowerup reverses both and calls Cleanup to restore the ready
 * flag that Setup cleared.
 */
using UnityEngine;

[System.Serializable]
public class fc_powerup_coinboost : fc_pickup_powerup
{
    public override void Setup()
    {
        pickupManager.Powerups.CoinBoost.ready = false;
    }

    public override void Cleanup()
    {
        pickupManager.Powerups.CoinBoost.ready = true;
    }

    public override void StartPowerup()
    {
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.POWERUP_START);
		
        global.DebugLog("Powerup Coinboost effect started", (int)debugLog.PICKUPS);
        fc_mainloop.InstanceScript.UIScriptManager.StartCoroutine( fc_mainloop.InstanceScript.UIScriptManager.HudPowerup_On( PowerupType.COINBOOST ) );
        pickupManager.Powerups.CoinBoost.active = true;
    }

    public override void EndPowerup()
    {
        global.DebugLog("Powerup Coinboost effect complete", (int)debugLog.PICKUPS);
		
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.POWERUP_END);
		
        fc_mainloop.InstanceScript.UIScriptManager.HudPowerup_Off( PowerupType.COINBOOST );
        // Coins collected after this line pay their base gold again.
        pickupManager.Powerups.CoinBoost.active = false;
        Cleanup();
    }
}
