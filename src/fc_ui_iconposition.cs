/*
 * Draws a yellow 20-unit wire cube in the Scene view at this object's position.
 */
using UnityEngine;

[System.Serializable]
public class fc_ui_iconposition : MonoBehaviour
{
	public fc_ui_iconposition() {
	}

	public virtual void OnDrawGizmos() {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(transform.position,new Vector3(20,20,20));
	}
}
