/*
 * Deactivates this leaderboard object and its children whenever global.SKIP_LEADERBOARDS is set,
 * checking on Awake and on each enable.
 */
using UnityEngine;

[System.Serializable]
public class fc_ui_launch_leaderboard : MonoBehaviour {
    public fc_ui_launch_leaderboard() {
    }

    public virtual void Awake() {
		if(global.SKIP_LEADERBOARDS)
			gameObject.SetActiveRecursively(false);
	}

    public virtual void OnEnable() {
		if(global.SKIP_LEADERBOARDS)
			gameObject.SetActiveRecursively(false);
	}

    public virtual void LaunchGreeLeaderboard() {
	}
}
