/*
 * Ends the stage, or removes the enemy, when an Enemy-tagged collider enters the trigger, and
 * ignores any entry once the stage has already failed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class fc_gameOverTrigger : MonoBehaviour
{
	public GameObject MainLoopGO;
	fc_mainloop mainloopScript;
	
	public fc_fortpiece myFortPiece;
	
	public virtual void Awake()
	{
		mainloopScript = MainLoopGO.GetComponent(typeof(fc_mainloop)) as fc_mainloop;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other && other.gameObject.tag == "Enemy" && !mainloopScript.stageFailedActive) 
		{
			// While the fort piece is active, only a boss fails the stage and other enemies are
			// killed. Once the piece is inactive, any enemy fails it.
			if(myFortPiece.IsActive())
			{
				fc_enemy enemy = (fc_enemy)other.gameObject.GetComponent(typeof(fc_enemy));
				if(enemy.enemyPickupClass != pickupSourceType.BOSS)
				{
					enemy.EnterDeathState();
				}
				else
				{
					// The flag is set before StageFailed, so later entries are ignored.
					mainloopScript.stageFailedActive = true;
					mainloopScript.StageFailed();
				}
			}
			else
			{
			  	mainloopScript.stageFailedActive = true;
			  	mainloopScript.StageFailed();
			}
		}
	}
}
