/*
 * Shakes this object vertically, up to 50 units, for one second through iTween.
 */
using UnityEngine;

public class fc_camera_shake : MonoBehaviour {

	public void CameraShake () {
		
		
		iTween.ShakePosition( gameObject, new Vector3(0,50,0), 1.0f);
	}
}
