/*
 * Bonus coins powerup: collecting it pays a one-off gold amount, and EndPowerup only restores the
 * ready flag that Setup cleared.
 */
using UnityEngine;

[System.Serializable]
public class fc_powerup_bonuscoins : fc_pickup_powerup
{

    public override void Setup()
    {
        pickupManager.Powerups.BonusCoins.ready = false;
    }

    public override void Cleanup()
    {
        pickupManager.Powerups.BonusCoins.ready = true;
    }
	
	public override void StartPowerup()
	{
		global::fc_mainloop.InstanceScript.PlayPickupSound(pickupSound.POWERUP_BONUSCOIN);
		
		gold = (int)upgradeSettings[ global.GetUnlockLevelSlot((int)pickupManager.Powerups.BonusCoins.upgradeLevel)];
		// The amount comes from this pickup's upgradeSettings at the bonus coin level slot, then
		// the coin boost multiplier applies with truncation: 25 × 1.5 = 37.5, stored as 37.
		if (pickupManager.Powerups.CoinBoost.active) gold = (int)(gold * (pickupManager.Powerups.CoinBoost.upgradeSettings[ global.GetUnlockLevelSlot((int)pickupManager.Powerups.CoinBoost.upgradeLevel) ]));
		statTracker.AddGold (gold);
		global.DebugLog ("Powerup BonusCoins : " + gold + " Gold!", (int)debugLog.PICKUPS );
	}
	
	public override void EndPowerup()
	{
		Cleanup();
	}
}
