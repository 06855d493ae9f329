/*
 * Targets like the plain ground version but for fort ground: Targeted ignores slot 1 and moves
 * only the slot 2 arrow for TOSS or the slot 2 grenade marker for LOB, with no availability
 * variant. DeTargetSingle and ClearTargets park markers at the holding object's position.
 */
using UnityEngine;

[System.Serializable]
public class fc_ground_fort : MonoBehaviour
{
	GameObject targetUIHoldingGO;
	
	GameObject targetUI01GO;
	GameObject targetUI02GO;
	
	GameObject targetUIArrow01GO;
	GameObject targetUIArrow02GO;
	
	bool usingTargetUI_1;
	bool usingTargetUI_2;
	
	// Use this for initialization
	public virtual void Start()
	{
		targetUIHoldingGO = GameObject.Find("targetUIHoldingGO");
		
		// Both slots look up the same names, so slot 1 and slot 2 share one grenade marker and one
		// arrow marker.
		targetUI01GO 	= GameObject.Find("er_grenade_no_02");
		targetUI02GO 	= GameObject.Find("er_grenade_no_02");
		
		targetUIArrow01GO = GameObject.Find("er_arrow_no_01");
		targetUIArrow02GO = GameObject.Find("er_arrow_no_01");
	}
	
	public virtual void Targeted(Vector3 hitPoint, int useTarget, int thisWeaponType, Vector3 characterPosition)
	{
		if(useTarget == 1)
		{ 
			usingTargetUI_1 = true; 
		}
		else if(useTarget == 2) 
		{ 
			usingTargetUI_2 = true; 
		}
		
		if(hitPoint != Vector3.zero)
		{
			// Slot 1 is flagged as in use but never positioned on this ground.
			if( useTarget == 1)
			{
				return;
			}
			else if( useTarget == 2 )
			{
				if(thisWeaponType == (int)weaponFireType.TOSS)
				{
					targetUIArrow02GO.transform.position = hitPoint;
					// The arrow is turned to point at the character's position.
					targetUIArrow02GO.transform.LookAt(characterPosition);
				}
				else if(thisWeaponType == (int)weaponFireType.LOB)
				{
					targetUI02GO.transform.position 	= hitPoint;
				}
			}
		}
	}

	public virtual void DeTargetSingle( int uiTarget )
	{
		if(usingTargetUI_1 && uiTarget == 1)
		{
		    usingTargetUI_1 = false;
			
			targetUI01GO.transform.position 		= targetUIHoldingGO.transform.position;
			targetUI01GO.transform.parent 			= null;
			
			targetUIArrow01GO.transform.position 	= targetUIHoldingGO.transform.position;
			targetUIArrow01GO.transform.parent 		= null;
		}
		else if(usingTargetUI_2 && uiTarget == 2)
		{
			// Because the markers are shared, clearing slot 2 also moves the markers that slot 1
			// uses.
			usingTargetUI_2 = false;
			
			targetUI02GO.transform.position 	= targetUIHoldingGO.transform.position;
			targetUI02GO.transform.parent 		= null;
			
			targetUIArrow02GO.transform.position 	= targetUIHoldingGO.transform.position;
			targetUIArrow02GO.transform.parent 		= null;
		}
	}
	
	/// <summary>
	/// This parks every marker without checking the slot flags and does not reset them.
	/// </summary>
	public virtual void ClearTargets()
	{
		targetUI01GO.transform.position 		= targetUIHoldingGO.transform.position;
		targetUI01GO.transform.parent 			= null;
		
		targetUI02GO.transform.position 		= targetUIHoldingGO.transform.position;
		targetUI02GO.transform.parent 			= null;
		
		targetUIArrow01GO.transform.position 	= targetUIHoldingGO.transform.position;
		targetUIArrow01GO.transform.parent 		= null;
		
		targetUIArrow02GO.transform.position 	= targetUIHoldingGO.transform.position;
		targetUIArrow02GO.transform.parent 		= null;
	}
}
