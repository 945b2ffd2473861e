using UnityEngine;
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Writes a level's results in the save file that XMLStarter reads.
/// </summary>
[System.Serializable]
public class XMLManager : XMLStarter {

	public bool newRecord;

	//solo se guarda el tiempo que mejora el record del nivel
	public virtual void EscribirScores (int nivel, float tiempo) {
		Escribir (nivel, datos => {
			if (tiempo < float.Parse (datos.Attribute ("tiempo").Value, CultureInfo.InvariantCulture)) {
				datos.SetAttributeValue ("tiempo", tiempo.ToString ("0.0", CultureInfo.InvariantCulture));
				newRecord = true;
			}
		});
	}

	public virtual void EscribirEstrellas (int nivel) {
		Escribir (nivel, datos => datos.SetAttributeValue ("estrella", true));
	}

	//abre el nivel
	public virtual void EscribirNiveles (int nivel) {
		Escribir (nivel, datos => datos.SetAttributeValue ("abierto", true));
	}

	//un nivel que no esta en el fichero (tras el ultimo) no cambia nada
	void Escribir (int nivel, Action<XElement> cambio) {
		XDocument documento = Cargar ();
		XElement datos = documento.Root.Elements ("nivel").ElementAtOrDefault (nivel - 1);
		if (datos == null)
			return;
		cambio (datos);
		documento.Save (Ruta ());
	}
}
