using UnityEngine;

/// <summary>
/// Shared helpers.
/// </summary>
public class Herramientas {

	//prefijo del idioma de las imagenes: "es" en un sistema en español, si no "en"
	public static string RegionPrefijo () {
		if (Application.systemLanguage == SystemLanguage.Spanish)
			return "es";
		return "en";
	}
}
