/*
 * Enumerates seven named control states, declared from WaitingForFirstTouch through
 * WaitingForNoFingers.
 */
using UnityEngine;
using System;

[System.Serializable]
public enum ControlState{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers,
}
