/*
 * Starts the object spinning by adding a torque of 25 around its local up axis, after a 0.5-second
 * wait unless skipWait is set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class fc_inGameSelectionUI : MonoBehaviour
{
	public bool skipWait;
	
	// Use this for initialization
	public virtual void Awake()
	{
		StartCoroutine(InitRotate());
	}
	
	public virtual System.Collections.IEnumerator InitRotate()
	{
		if( !skipWait )
		{
			yield return new WaitForSeconds(0.5f);
	  	}
		
		rigidbody.AddRelativeTorque(Vector3.up * 25);
	}
}
