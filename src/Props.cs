/*
 * Describes one prop prefab to spawn on a transform at an offset.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Props
{
	public GameObject prop;
	public Transform attachToTransform;
	public Vector3 offset;
}
