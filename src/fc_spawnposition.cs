/*
 * Spawn point that can be taken for reserveTime seconds. The editor draws a 20-unit yellow cube
 * there, and a white line to debugLineTarget when one is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_spawnposition : MonoBehaviour {
	public bool validSpawn = true;
	public float reserveTime = 2;
	
	/// <summary>
	/// Must run as a coroutine. If two reservations overlap, the first to end sets the point valid
	/// again.
	/// </summary>
	public virtual IEnumerator Reserve () {
		validSpawn=false;
		yield return new WaitForSeconds(reserveTime);
		validSpawn=true;
	}

	public virtual void OnDrawGizmos (){
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(transform.position, new Vector3(20, 20, 20));
		if(debugLineTarget != null){
			Gizmos.color = Color.white;
			Gizmos.DrawLine(transform.position, debugLineTarget.transform.position);
		}
	}

	public GameObject debugLineTarget;
	public string introAnimation;
	public string introScript;
	public int customIntroSound;
	
	

	// Update is called once per frame
	public virtual void Update () {

	}
}
