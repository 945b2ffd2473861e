using UnityEngine;
using System;

[System.Serializable]
//enumerado del estado de la interacci√≥n input
public enum InputPhase{
	Began,
	Moved,
	Stationary,
	Ended,
	/// <summary>
	/// EquivState never returns Used.
	/// </summary>
	Used
}
