/*
 * Each SpawnDraggable call, at most once per timeout (0.5 seconds by default), clones draggableGO
 * at this object's position and rotation, retargets this button's UIManager input to the clone's
 * UIButton, and returns this button to its normal state.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class fc_ui_spawn_draggable : MonoBehaviour
{

	public GameObject draggableGO;

	public float timeout;

	private bool allowSpawn;

	public fc_ui_spawn_draggable ()
	{
		timeout = 0.5f;
		allowSpawn = true;
	}

	public virtual void SpawnDraggable ()
	{
		if (allowSpawn) {
			allowSpawn = false;
			GameObject draggableClone = (GameObject)UnityEngine.Object.Instantiate (draggableGO, gameObject.transform.position, gameObject.transform.rotation);
			IUIObject newDraggable = (IUIObject)draggableClone.GetComponent ("UIButton");
			IUIObject currentButton = (IUIObject)gameObject.GetComponent ("UIButton");
			UIButton currentButtonScript = (UIButton)gameObject.GetComponent ("UIButton");
			UIManager.instance.Retarget (currentButton, newDraggable);
			currentButtonScript.SetControlState (UIButton.CONTROL_STATE.NORMAL);
			StartCoroutine_Auto (CallDelay ());
		}
	}

	/// <summary>
	/// Re-enables spawning after timeout seconds; calls made in between are ignored, not queued.
	/// </summary>
	public virtual IEnumerator CallDelay ()
	{
		yield return new WaitForSeconds (timeout);
		allowSpawn = true;
	}
}
