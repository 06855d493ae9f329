/*
 * Wraps the static @global.UnlockAll call in a component method.
 */
using UnityEngine;

public class fc_ui_unlockbutton : MonoBehaviour {
	public fc_ui_unlockbutton() {
	}
	public virtual void UnlockAll() {
		@global.UnlockAll();
	}
}
