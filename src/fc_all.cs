using UnityEngine;

// In every scene: holds what all its scripts share, so one button's level load cannot start a second one.
[System.Serializable]
public class fc_all : MonoBehaviour {

	public static fc_all InstanceScript;

	internal bool lockedForLoading;

	/// <summary>
	/// Each scene's instance replaces the static one; the lock starts open for every new scene.
	/// </summary>
	public virtual void Awake(){
		InstanceScript = this;
		lockedForLoading = false;
	}
}
