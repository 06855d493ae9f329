/*
 * Draws a magenta wireframe box at this object's position, sized by its local scale, ignoring
 * rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class fc_drawbounds : UnityEngine.MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireCube(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z));
	}
}
