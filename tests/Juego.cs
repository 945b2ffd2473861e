using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that the start builds, with touches and frames, as a player would.
/// </summary>
static class Juego {

	//partida nueva en una carpeta vacia, con el estado del juego recien abierto; prepara la partida si se pide
	public static void Empezar (Action<XMLManager> prepararPartida = null) {
		Musica.creado = false;
		GuiManagerSeleccionMenu.indicePagina = 0;
		FuturoStatic.indicePagina = -1;
		GuiMenuInicial.sonidoActivo = true;
		AudioListener.pause = false;
		AudioListener.volume = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
		XMLManager partida = PartidaNueva ();
		if (prepararPartida != null)
			prepararPartida (partida);
		Escenas.Iniciar (Application.persistentDataPath);
		Dispositivo.Esperar (0.1f);
	}

	//un mundo vacio con la partida en la carpeta de esta ejecucion, vaciada
	public static XMLManager PartidaNueva () {
		Host.Reset ();
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "partida-" + Environment.ProcessId);
		if (Directory.Exists (Application.persistentDataPath))
			Directory.Delete (Application.persistentDataPath, true);
		return new GameObject ("partida").AddComponent<XMLManager> ();
	}

	//estrellas en los niveles 1..n, abiertos
	public static void Estrellas (XMLManager xml, int n) {
		for (int nivel = 1; nivel <= n; nivel++) {
			xml.EscribirNiveles (nivel);
			xml.EscribirEstrellas (nivel);
		}
	}

	public static void JugarNivel1 () {
		Empezar ();
		TocarSprite ("1b.png");
		Dispositivo.Esperar (3.2f);
		Assert.Equal (3, Application.loadedLevel);
	}

	//arrastra desde la bola en sentido contrario al punto, que es hacia donde sale
	public static void Lanzar (float x, float y, float distancia = 100) {
		Vector2 sentido = new Vector2 (x - 150, y - 320).normalized;
		Dispositivo.Arrastrar (150, 320, 150 - sentido.x * distancia, 320 - sentido.y * distancia);
		Host.Step ();
	}

	public static void Ganar () {
		Lanzar (800, 320);
		Dispositivo.Esperar (1.5f);
	}

	public static void TocarSprite (string imagen) {
		UISprite sprite = Sprite (imagen);
		Dispositivo.Tocar (sprite.position.x + sprite.width / 2, Screen.height + sprite.position.y - sprite.height / 2);
	}

	public static UISprite Sprite (string imagen) {
		return UI.firstToolkit.sprites.Find (s => s.name == imagen && !s.hidden);
	}

	//imagenes que se ven, en orden
	public static List<string> Visibles () {
		List<string> imagenes = new List<string> ();
		foreach (UISprite s in UI.firstToolkit.sprites)
			if (!s.hidden && s.color.a > 0)
				imagenes.Add (s.name);
		return imagenes;
	}

	public static GameObject Objeto (string nombre) {
		return Host.objects.Find (o => o.name == nombre);
	}

	public static T De<T> (string nombre) where T : Component {
		return Objeto (nombre).GetComponent<T> ();
	}

	public static Transform Bola { get { return Objeto ("__Player").transform; } }
}
