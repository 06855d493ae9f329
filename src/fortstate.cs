/*
 * Four serializable fort condition values, from STARTING at 0 to DESTROYED at 3.
 */
using UnityEngine;

[System.Serializable]
public enum fortstate
{
	STARTING ,
	DAMAGE1 ,
	DAMAGE2 ,
	DESTROYED ,
}
