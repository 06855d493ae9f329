using UnityEngine;
using System;

[Serializable]
// used to destroy particle system after named play time
public class fc_particle_destroy : MonoBehaviour {
	public float timeTillDestroy;

	public fc_particle_destroy() {
		timeTillDestroy = 1f;
	}
	public virtual void Start() {
		// Delayed destroy removes the whole object timeTillDestroy seconds after Start.
		Destroy(gameObject, timeTillDestroy);
	}
}
