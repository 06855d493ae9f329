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
			GameObject tmpGameObject = (GameObject)UnityEngine.Object.Instantiate (draggableGO, gameObject.transform.position, gameObject.transform.rotation);
			IUIObject tmpNewDraggableObject = (IUIObject)tmpGameObject.gameObject.GetComponent ("UIButton");
			IUIObject tmpCurrentButton = (IUIObject)gameObject.GetComponent ("UIButton");
			UIButton tmpCurrentButtonScript = (UIButton)gameObject.GetComponent ("UIButton");
			UIManager.instance.Retarget (tmpCurrentButton, tmpNewDraggableObject);
			tmpCurrentButtonScript.SetControlState (UIButton.CONTROL_STATE.NORMAL);
			StartCoroutine_Auto (CallDelay ());
		}
	}

	public virtual IEnumerator CallDelay ()
	{
		yield return new WaitForSeconds (timeout);
		allowSpawn = true;
	}
}
