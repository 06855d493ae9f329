/*
 * Declares two serializable enums: an X, Y or Z axis, and seven control states.
 */
using UnityEngine;

[System.Serializable]
public enum ConstraintAxis { X, Y, Z }

[System.Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
