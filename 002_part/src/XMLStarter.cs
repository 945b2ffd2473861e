using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

/// <summary>
/// The save file: one XML file in persistentDataPath with the 100 levels in order, each open or
/// closed, with or without its star, and its best time ("999.9": none). It is made when missing,
/// with only level 1 open.
/// </summary>
[System.Serializable]
public class XMLStarter : MonoBehaviour {

	protected const int numNiveles = 100;
	protected const string sinTiempo = "999.9";

	//totales de la ultima lectura, para el ranking
	public int scoreTotal;
	public int pantallasPadas;
	public int totalEstrellas;

	protected string Ruta () {
		return Path.Combine (Application.persistentDataPath, "niveles.xml");
	}

	protected XDocument Cargar () {
		if (!File.Exists (Ruta ())) {
			XElement niveles = new XElement ("niveles");
			for (int i = 1; i <= numNiveles; i++)
				niveles.Add (new XElement ("nivel", new XAttribute ("numero", i), new XAttribute ("abierto", i == 1), new XAttribute ("estrella", false), new XAttribute ("tiempo", sinTiempo)));
			Directory.CreateDirectory (Application.persistentDataPath);
			new XDocument (niveles).Save (Ruta ());
		}
		return XDocument.Load (Ruta ());
	}

	//valor de un atributo en cada nivel, el nivel n en n-1
	protected string[] Leer (string atributo) {
		List<string> valores = new List<string> ();
		foreach (XElement nivel in Cargar ().Root.Elements ("nivel"))
			valores.Add (nivel.Attribute (atributo).Value);
		return valores.ToArray ();
	}

	public virtual bool[] LeerNiveles () {
		return Array.ConvertAll (Leer ("abierto"), bool.Parse);
	}

	public virtual bool[] LeerEstrellas () {
		bool[] estrellas = Array.ConvertAll (Leer ("estrella"), bool.Parse);
		totalEstrellas = Array.FindAll (estrellas, cogida => cogida).Length;
		return estrellas;
	}

	//tiempos con un decimal y punto: "7.5", "12.3", "123.4"
	public virtual string[] LeerScores () {
		string[] scores = Leer ("tiempo");
		float suma = 0;
		pantallasPadas = 0;
		foreach (string score in scores) {
			if (score != sinTiempo) {
				pantallasPadas++;
				suma += float.Parse (score, CultureInfo.InvariantCulture);
			}
		}
		scoreTotal = (int)suma;
		return scores;
	}
}
