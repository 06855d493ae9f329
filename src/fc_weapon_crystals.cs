/*
 * Destroys its own object delayTime seconds after Start, which is 2.5 seconds by default.
 */
using System.Collections;
using UnityEngine;

public class fc_weapon_crystals : MonoBehaviour {
	public float delayTime = 2.5f;
	public virtual void Start() {
		StartCoroutine(Timer(delayTime));
	}
	public virtual IEnumerator Timer(float delayTime) {
		yield return new WaitForSeconds(delayTime);
		Destroy(gameObject);
	}
}
