/*
 * Iniciar must run first. It empties the host, points the save file at carpetaPartida and
 * registers Construir as the host's scene builder, then loads scene 0. After that, every
 * Application.LoadLevel that a script makes comes back into Construir with the scene's index.
 * Seleccion and Nivel make the objects and link their components through public fields, using
 * Objeto, Dibujo, Caja, Efecto and Clip for the common setup. The fin flag is shared with Program
 * and Dispositivo.Esperar, which both stop stepping frames once it is set.
 */
using UnityEngine;

/// <summary>
/// The scenes as the scene files would hold them, built in code for the engine stand-in: 0 the
/// loader, 1 the main menu (not in these files: asking for it ends the run), 2 the level selection,
/// 3 to 102 the levels 1 to 100, all with the same layout. World units are screen pixels.
/// </summary>
public static class Escenas {

	//se pidio el menu principal: la partida acaba
	public static bool fin;

	/// <summary>
	/// Reset comes before anything else so that objects, routines and the frame count from an
	/// earlier run are gone. BuildScene is assigned before LoadScene(0) because LoadScene calls it.
	/// levelCount 103 covers scenes 0 to 102.
	/// </summary>
	public static void Iniciar (string carpetaPartida) {
		Host.Reset ();
		Application.persistentDataPath = carpetaPartida;
		Application.levelCount = 103;
		Host.BuildScene = Construir;
		// Cleared here so that a second run in the same process does not end at once.
		fin = false;
		Host.LoadScene (0);
	}

	/// <summary>
	/// Called by Host.LoadScene while it builds. Any index other than 0, 1 and 2 gives a level,
	/// including indexes above 102.
	/// </summary>
	public static void Construir (int escena) {
		if (escena == 0) {
			// The loader's level field is set to 2, the level selection scene.
			new GameObject ("LevelLoader").AddComponent<LevelLoader> ().level = 2;
		} else if (escena == 1) {
			System.Console.WriteLine ("Scene 1, the main menu, is not in these files: the run ends here.");
			// Nothing is built, so the scene stays empty, and Program's read loop stops on its
			// next check.
			fin = true;
		} else if (escena == 2) {
			Seleccion ();
		} else {
			Nivel ();
		}
	}

	/// <summary>
	/// The XMLStarter and the menu share one object, and the menu gets both by reference, along
	/// with the stars each of the five pages needs.
	/// </summary>
	static void Seleccion () {
		Camara ().AddComponent<SoloMusica> ();
		new GameObject ("UI").AddComponent<UI> ();
		// FuturoStatic keeps its data in static fields, so the fresh instance made in each scene
		// sees what the previous scene stored.
		FuturoStatic futuro = new GameObject ("Futuro").AddComponent<FuturoStatic> ();
		GameObject gui = new GameObject ("GuiSeleccion");
		XMLStarter xml = gui.AddComponent<XMLStarter> ();
		GuiManagerSeleccionMenu menu = gui.AddComponent<GuiManagerSeleccionMenu> ();
		menu.xml = xml;
		menu.fut = futuro;
		menu.numEstrellasPagina = new int[] { 0, 10, 25, 45, 70 };
		menu.audio1 = Clip ("nivel");
		menu.audio2 = Clip ("pagina");
	}

	//una recta de la bola a la meta cruza la zona obligatoria y la estrella; cada pieza queda fuera
	static void Nivel () {
		// Most links go both ways: the player, the goal, the star and the tutorial each hold the
		// GameManager, and the GameManager holds them back.
		Camara ();
		new GameObject ("UI").AddComponent<UI> ();
		new GameObject ("Futuro").AddComponent<FuturoStatic> ();
		GameObject musica = new GameObject ("Musica");
		musica.AddComponent<AudioSource> ();
		// Two songs of 90 s and 120 s. The Musica object has its own AudioSource, apart from the
		// camera's.
		musica.AddComponent<Musica> ().canciones = new AudioClip[] { new AudioClip ("cancion1", 90), new AudioClip ("cancion2", 120) };

		GameObject juego = new GameObject ("Juego");
		InputManager input = juego.AddComponent<InputManager> ();
		juego.AddComponent<XMLManager> ();
		GameManager game = juego.AddComponent<GameManager> ();
		GuiManager gui = juego.AddComponent<GuiManager> ();
		game.tiemposBuenos = new float[] { 2, 4, 8 };
		game.audioWin1 = Clip ("ganar1");
		game.audioWin2 = Clip ("ganar2");
		gui.audioBoton = Clip ("boton");

		// The ball sits at (150, 320), so the straight line to the goal at (800, 320) keeps y at
		// 320. At x 300 the zone spans y 240 to 400, and at x 480 the star spans 300 to 340. The
		// nearest piece edges, the magnet field at y 400 and the movable piece at 490, stay above
		// it.
		GameObject bola = Objeto ("__Player", null, 150, 320, -1, 40, 40);
		bola.tag = "Player";
		Player player = bola.AddComponent<Player> ();
		bola.AddComponent<Rigidbody> ();
		Caja (bola, false).material = new PhysicMaterial ();
		bola.AddComponent<LineRenderer> ();
		bola.AddComponent<Animation> ();
		player.input = input;
		player.gui = gui;
		player.game = game;
		player.flecha = Dibujo ("FlechaBola", null, 150, 320, -2, 40, 20);
		player.audioChoque = Clip ("choque");
		player.audioLanzamiento = new AudioClip[] { Clip ("lanzar1"), Clip ("lanzar2") };
		game.player = bola;
		game.scriptPlayer = player;

		// The posts mark the goal's two ends, 320 ± 100. The entrance and the exit are shifted 10
		// px before and after it.
		GameObject meta = Objeto ("Meta", null, 800, 320, 1, 40, 200);
		Caja (meta, true);
		Meta scriptMeta = meta.AddComponent<Meta> ();
		scriptMeta.lineRenderer = meta.AddComponent<LineRenderer> ();
		scriptMeta.poste1 = Dibujo ("Poste1", meta.transform, 800, 420, 1, 10, 10);
		scriptMeta.poste2 = Dibujo ("Poste2", meta.transform, 800, 220, 1, 10, 10);
		scriptMeta.entradaMeta = Caja (Objeto ("EntradaMeta", meta.transform, 790, 320, 1, 40, 200), true).gameObject.AddComponent<MetaSalidaEntrada> ();
		scriptMeta.salidaMeta = Caja (Objeto ("SalidaMeta", meta.transform, 810, 320, 1, 40, 200), true).gameObject.AddComponent<MetaSalidaEntrada> ();
		scriptMeta.game = game;
		game.meta = meta;

		GameObject estrella = Objeto ("Estrella", null, 480, 320, 1, 40, 40);
		Caja (estrella, true);
		game.estrella = estrella.AddComponent<Estrella> ();
		game.estrella.game = game;
		game.estrella.efecto = Efecto ("EfectoEstrella", 480, 320);
		game.estrella.audioEstrella = Clip ("estrella");

		GameObject zona = Objeto ("ZonaObligatoria", null, 300, 320, 1, 30, 160);
		Caja (zona, true);
		ZonaObligatoria scriptZona = zona.AddComponent<ZonaObligatoria> ();
		scriptZona.audioZona = Clip ("zona");
		game.zonasObligatoriasPasada = new ZonaObligatoria[] { scriptZona };

		// Every piece below is parented here, so one transform reaches them all.
		game.padreObjetos = new GameObject ("Objetos");
		Transform objetos = game.padreObjetos.transform;

		GameObject movible = Objeto ("FiguraMovible", objetos, 300, 520, 0, 60, 60);
		movible.tag = "FiguraMovible";
		Caja (movible, false);
		movible.AddComponent<Rigidbody> ().isKinematic = true;
		// The movable piece starts kinematic with its constant force off.
		movible.AddComponent<ConstantForce> ().enabled = false;
		PiezaMovible pieza = movible.AddComponent<PiezaMovible> ();
		pieza.input = input;
		pieza.flecha = Dibujo ("FlechaFigura", null, 300, 520, 55, 40, 20);
		movible.AddComponent<PiezaTransparente> ().input = input;

		GameObject iman = Objeto ("Iman", objetos, 620, 520, 0, 40, 40);
		Caja (iman, false);
		GameObject campo = Objeto ("CampoIman", iman.transform, 620, 520, 0, 240, 240);
		// The field gets its trigger directly rather than through Caja, so it has no Renderer. It
		// spans 240 × 240 around the 40 × 40 magnet, with all eight entries of rayitosActivos on.
		campo.AddComponent<Collider> ().isTrigger = true;
		PiezaIman scriptIman = campo.AddComponent<PiezaIman> ();
		scriptIman.intensidad = 2000;
		scriptIman.rayitosActivos = new bool[] { true, true, true, true, true, true, true, true };

		GameObject explosiva = Objeto ("FiguraExplosiva", objetos, 450, 120, 0, 60, 60);
		explosiva.tag = "FiguraExplosiva";
		Caja (explosiva, false);
		PiezaExplosiva scriptExplosiva = explosiva.AddComponent<PiezaExplosiva> ();
		scriptExplosiva.radio = 100;
		scriptExplosiva.audioExplosion = Clip ("explosion");

		GameObject agujero = Objeto ("AgujeroNegro", objetos, 650, 130, 0, 40, 40);
		Caja (agujero, true);
		PiezaReinicio scriptAgujero = agujero.AddComponent<PiezaReinicio> ();
		scriptAgujero.efecto = Efecto ("EfectoAgujero", 650, 130);
		scriptAgujero.audioBlack = Clip ("agujero");

		GameObject teleport = Objeto ("Teleport", objetos, 300, 130, 0, 40, 40);
		Caja (teleport, true);
		Teleport scriptTeleport = teleport.AddComponent<Teleport> ();
		// The teleport exit is a child of the teleport but is placed in world coordinates, near
		// the top right.
		scriptTeleport.teleSalida = Dibujo ("SalidaTeleport", teleport.transform, 880, 560, 0, 40, 40);
		scriptTeleport.efecto = Efecto ("EfectoTeleport", 300, 130);
		scriptTeleport.efecto2 = Efecto ("EfectoSalida", 880, 560);
		scriptTeleport.audioTele = Clip ("teleport");

		Caja (Objeto ("MediaLuna", objetos, 150, 560, 0, 60, 60), true).gameObject.AddComponent<MediaLuna> ();

		// Drawn only, with no collider. It goes from y 100 to y 200 in 2 s.
		AnimationObjects movil = Dibujo ("Movil", objetos, 880, 100, 0, 40, 40).AddComponent<AnimationObjects> ();
		movil.posicionFinal = new Vector3 (880, 200, 0);
		movil.segundosMoverse = 2;
		movil.rotar = new Vector3 (0, 0, 2);

		game.padreVarios = new GameObject ("Varios");
		Transform varios = game.padreVarios.transform;

		// Centred on the ball and drawn behind it at z -5. Both its trigger and its renderer start
		// off.
		GameObject prohibida = Objeto ("ZonaProhibida", varios, 150, 320, -5, 160, 160);
		Caja (prohibida, true).enabled = false;
		prohibida.renderer.enabled = false;
		ZonaProhibidaAzul scriptProhibida = prohibida.AddComponent<ZonaProhibidaAzul> ();
		scriptProhibida.input = input;
		scriptProhibida.player = player;

		// The tutorial's hand starts hidden and its text inactive.
		GameObject tutorial = Objeto ("Tutorial", varios, 480, 400, 3, 1, 1);
		GameObject mano = Dibujo ("Mano", tutorial.transform, 480, 400, 3, 60, 60);
		mano.renderer.enabled = false;
		mano.AddComponent<Animation> ();
		TutorialDobleTap scriptTutorial = mano.AddComponent<TutorialDobleTap> ();
		scriptTutorial.game = game;
		scriptTutorial.player = player;
		scriptTutorial.textos = Dibujo ("Textos", tutorial.transform, 480, 350, 3, 200, 30);
		scriptTutorial.textos.active = false;

		Dibujo ("Ayuda", varios, 480, 600, 3, 200, 60).AddComponent<TexturaIdioma> ().imagen = "ayuda";
	}

	/// <summary>
	/// orthographicSize is half the screen height in whole pixels: 640 / 2 = 320. With the camera
	/// at y 320, the view spans y 0 to 640, matching screen pixels.
	/// </summary>
	static GameObject Camara () {
		GameObject camara = Objeto ("Main Camera", null, 480, 320, -10, 1, 1);
		camara.tag = "MainCamera";
		camara.AddComponent<Camera> ().orthographicSize = Screen.height / 2;
		camara.AddComponent<AudioSource> ();
		return camara;
	}

	/// <summary>
	/// The parent is set before the position, and the position is given in world units, so children
	/// are placed with the same coordinates as top-level objects.
	/// </summary>
	static GameObject Objeto (string nombre, Transform padre, float x, float y, float z, float ancho, float alto) {
		GameObject objeto = new GameObject (nombre);
		objeto.transform.parent = padre;
		objeto.transform.position = new Vector3 (x, y, z);
		objeto.transform.localScale = new Vector3 (ancho, alto, 1);
		return objeto;
	}

	static GameObject Dibujo (string nombre, Transform padre, float x, float y, float z, float ancho, float alto) {
		GameObject objeto = Objeto (nombre, padre, x, y, z, ancho, alto);
		objeto.AddComponent<Renderer> ();
		return objeto;
	}

	/// <summary>
	/// A Renderer is added only when none is there, so every object with a box can have its
	/// renderer read, as ZonaProhibida's is.
	/// </summary>
	static Collider Caja (GameObject objeto, bool trigger) {
		Collider caja = objeto.AddComponent<Collider> ();
		caja.isTrigger = trigger;
		if (objeto.renderer == null)
			objeto.AddComponent<Renderer> ();
		return caja;
	}

	//cuatro fotogramas que se apagan tras el ultimo
	static GameObject Efecto (string nombre, float x, float y) {
		// Drawn at z -3, in front of the ball, with four frame offsets a quarter apart along x.
		SpriteMaterial efecto = Dibujo (nombre, null, x, y, -3, 60, 60).AddComponent<SpriteMaterial> ();
		efecto.frames = new Vector2[] { new Vector2 (0, 0), new Vector2 (0.25f, 0), new Vector2 (0.5f, 0), new Vector2 (0.75f, 0) };
		efecto.desactivarTrasCiclo = true;
		return efecto.gameObject;
	}

	/// <summary>
	/// Every clip lasts 0.5 s and is made by name, not loaded from Resources. A source playing one
	/// reports isPlaying for 25 frames of 0.02 s.
	/// </summary>
	static AudioClip Clip (string nombre) {
		return new AudioClip (nombre, 0.5f);
	}
}
