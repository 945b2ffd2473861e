using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The device: turns the player's touches into frames for the engine stand-in. X and Y are screen
/// pixels from the bottom left.
/// </summary>
public static class Dispositivo {

	const int pasosArrastre = 5;

	public static void Tocar (float x, float y) {
		Toque (x, y, 1);
	}

	//el segundo toque llega con tapCount 2
	public static void DobleToque (float x, float y) {
		Toque (x, y, 1);
		Toque (x, y, 2);
	}

	public static void Arrastrar (float x1, float y1, float x2, float y2) {
		Host.Step (Dedo (TouchPhase.Began, x1, y1, 0, 0, 1));
		for (int i = 1; i <= pasosArrastre; i++)
			Host.Step (Dedo (TouchPhase.Moved, x1 + (x2 - x1) * i / pasosArrastre, y1 + (y2 - y1) * i / pasosArrastre, (x2 - x1) / pasosArrastre, (y2 - y1) / pasosArrastre, 1));
		Host.Step (Dedo (TouchPhase.Ended, x2, y2, 0, 0, 1));
	}

	//segundos sin tocar la pantalla
	public static void Esperar (float segundos) {
		for (int i = 0; i < Math.Round (segundos / 0.02) && !Escenas.fin; i++)
			Host.Step ();
	}

	//la escena, los sprites que se ven y los objetos activos
	public static string Pantalla () {
		StringBuilder texto = new StringBuilder ();
		texto.AppendLine ("scene " + Application.loadedLevel);
		if (UI.firstToolkit != null)
			foreach (UISprite sprite in UI.firstToolkit.sprites)
				if (!sprite.hidden)
					texto.AppendLine (string.Format (CultureInfo.InvariantCulture, "  sprite {0} at ({1:0.#}, {2:0.#}) alpha {3:0.##}", sprite.name, sprite.position.x, sprite.position.y, sprite.color.a));
		foreach (GameObject objeto in Host.objects)
			if (objeto.active)
				texto.AppendLine ("  object " + objeto.name + " at " + objeto.transform.position);
		return texto.ToString ();
	}

	//una linea de la entrada: tap, doubletap, drag, wait o screen; false si no es ninguna
	public static bool Ejecutar (string linea) {
		string[] partes = linea.Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (partes.Length == 0 || partes[0].StartsWith ("#"))
			return true;
		float[] n = Array.ConvertAll (partes, p => float.TryParse (p, NumberStyles.Float, CultureInfo.InvariantCulture, out float valor) ? valor : 0);
		switch (partes[0]) {
			case "tap": Tocar (n[1], n[2]); break;
			case "doubletap": DobleToque (n[1], n[2]); break;
			case "drag": Arrastrar (n[1], n[2], n[3], n[4]); break;
			case "wait": Esperar (n[1]); break;
			case "screen": Console.Write (Pantalla ()); break;
			default: return false;
		}
		return true;
	}

	static void Toque (float x, float y, int toques) {
		Host.Step (Dedo (TouchPhase.Began, x, y, 0, 0, toques));
		Host.Step (Dedo (TouchPhase.Ended, x, y, 0, 0, toques));
	}

	public static Touch Dedo (TouchPhase fase, float x, float y, float dx, float dy, int toques) {
		Touch dedo = new Touch ();
		dedo.phase = fase;
		dedo.position = new Vector2 (x, y);
		dedo.deltaPosition = new Vector2 (dx, dy);
		dedo.tapCount = toques;
		return dedo;
	}
}
