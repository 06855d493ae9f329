using System;
using UnityEngine;

[Serializable]
public class fc_drawbounds : UnityEngine.MonoBehaviour
{
	public fc_drawbounds()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireCube(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z));
	}

	public virtual void Main()
	{
	}
}
