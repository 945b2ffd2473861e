using System;

[System.Serializable]
//enumerado de pociones de la  gui
public enum ScreenPosition{
	/// <summary>
	/// Named as row_column, with Bottom at y=0 as in Unity screen space.
	/// </summary>
	Bottom_Left,
	Bottom_Mid,
	Bottom_Right,
	Mid_Left,
	Mid_Mid,
	Mid_Right,
	Top_Left,
	Top_Mid,
	Top_Right
}
