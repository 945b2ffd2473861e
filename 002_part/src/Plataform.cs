using UnityEngine;
using System;

[System.Serializable]
//enumerado de la paltaforma en la que se juega
public enum Plataform{
	PC,
	/// <summary>
	/// Start never picks MAC, because every non-mobile platform maps to PC.
	/// </summary>
	MAC,
	Android,
	iPhone
}
