using UnityEngine;

/// <summary>
/// The main menu screen is not in these files: only its sound setting, which GameManager and
/// SoloMusica read.
/// </summary>
[System.Serializable]
public class GuiMenuInicial : MonoBehaviour {

	public static bool sonidoActivo = true;
}
