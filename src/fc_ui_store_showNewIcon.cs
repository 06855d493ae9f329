/*
 * Hides its object on enable if either the "new_store" or the "launchedTraining" PlayerPrefs value
 * is 0, which includes an unset key.
 */
using UnityEngine;

public class fc_ui_store_showNewIcon : MonoBehaviour {
	public fc_ui_store_showNewIcon() {
	}
	public virtual void OnEnable() {
		if(PlayerPrefs.GetInt("new_store") == 0 || PlayerPrefs.GetInt("launchedTraining") == 0) gameObject.active = false;
	}
}
