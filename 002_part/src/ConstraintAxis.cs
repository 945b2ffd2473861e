/*
 * Names one of the three spatial axes, X, Y or Z, as a serializable enum.
 */
using UnityEngine;
using System;

[System.Serializable]
public enum ConstraintAxis{
	X,Y,Z
}
