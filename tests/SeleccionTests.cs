/*
 * Covers the loader scene and the level-selection scene: Android resolution forcing, building the
 * page from saved progress, per-level times, page arrows, locked pages, entering a level and going
 * back. Tests seed progress through the Juego.Empezar callback, which writes to XMLManager. They
 * then read sprites either as a list of visible names from Juego.Visibles, or in draw order from
 * UI.firstToolkit.sprites, where the sprites after a level box carry its digits. Static fields on
 * GuiManagerSeleccionMenu and FuturoStatic are checked directly.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SeleccionTests {

	[Fact]
	public void Cargador_CargaLaSeleccion_YFuerza960x640SoloEnTamanosAndroidNoListados () {
		Juego.Empezar ();
		// An 800x480 Android screen is not listed, so loading scene 0 moves to scene 2 at 960x640.
		// A 1024x768 screen is kept as it is.
		Application.platform = RuntimePlatform.Android;
		Screen.SetResolution (800, 480, true);
		Host.LoadScene (0);
		Host.Step ();
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (new[] { 960, 640 }, new[] { Screen.width, Screen.height });

		Screen.SetResolution (1024, 768, true);
		Host.LoadScene (0);
		Host.Step ();
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (new[] { 1024, 768 }, new[] { Screen.width, Screen.height });
	}

	[Fact]
	public void Seleccion_MuestraLaPagina_LeidaDeLaPartida_YDaLosTotalesAlLogin () {
		StringWriter salida = new StringWriter ();
		TextWriter anterior = System.Console.Out;
		// Console output is captured while the game starts so the login totals can be read. The
		// finally block puts back the previous writer even if starting fails.
		System.Console.SetOut (salida);
		try {
			Juego.Empezar (xml => { xml.EscribirScores (1, 12.3f); xml.EscribirEstrellas (1); xml.EscribirNiveles (2); });
		} finally {
			System.Console.SetOut (anterior);
		}
		// A saved time of 12.3 shows as score 12.
		Assert.Contains ("score 12, levels 1, stars 1", salida.ToString ());
		var visibles = Juego.Visibles ();
		// Levels 1 and 2 are open, so 2 of the page's 20 boxes carry number sprites and the other
		// 18 show padlocks.
		Assert.Equal (20, visibles.Count (s => s == "cuadro_nivel.png"));
		Assert.Equal (18, visibles.Count (s => s == "candado_nivel.png"));
		Assert.Contains ("1b.png", visibles);
		Assert.Contains ("2b.png", visibles);
		Assert.Single (visibles, "estrella_miniatura.png");
		// The first of the five circles is filled because page 0 is showing.
		Assert.Equal (new[] { "circulo_lleno.png", "circulo_vacio.png", "circulo_vacio.png", "circulo_vacio.png", "circulo_vacio.png" }, visibles.Where (s => s.StartsWith ("circulo")));
		Assert.True (FuturoStatic.estrellasConseguidas[0]);
		// The threshold at index 1 is 10, which is the star count
		// PaginaBloqueada_SeAbreConSusEstrellas writes to open the second page.
		Assert.Equal (new[] { 0, 10, 25, 45, 70 }, FuturoStatic.numEstrellasPagina);
	}

	// Level 1: "7.5", level 2: "12.3", level 3: "123.4"; each slot is its button, then the digits of
	// its time with the point before the last one.
	[Fact]
	public void Seleccion_ColocaNumerosYTiemposDeCadaNivel () {
		Juego.Empezar (xml => { xml.EscribirScores (1, 7.5f); xml.EscribirScores (2, 12.3f); xml.EscribirScores (3, 123.4f); xml.EscribirNiveles (2); xml.EscribirNiveles (3); });
		var sprites = UI.firstToolkit.sprites;
		var botones = sprites.FindAll (s => s.name == "cuadro_nivel.png");
		// Joins the names of the five sprites that follow a slot's box. For 7.5 these are 0, 0, 7,
		// punto and 5, which give "007.5".
		string Tiempo (int slot) {
			int boton = sprites.IndexOf (botones[slot]);
			return string.Concat (sprites.Skip (boton + 1).Take (5).Select (s => s.name.Replace (".png", "").Replace ("punto", ".")));
		}
		Assert.Equal ("007.5", Tiempo (0));
		Assert.Equal ("012.3", Tiempo (1));
		Assert.Equal ("123.4", Tiempo (2));
		UISprite boton0 = sprites.First (s => s.name == "cuadro_nivel.png");
		UISprite uno = Juego.Sprite ("1b.png");
		// The number sprite sits 2 units to the right of its box.
		Assert.Equal (boton0.position.x + 2, uno.position.x);
	}

	[Fact]
	public void NumerosCentenaSeparados_AmbasCopias_SeparanLasCifras () {
		Juego.JugarNivel1 ();
		GuiManager gui = Juego.De<GuiManager> ("Juego");
		// The private copy in GuiManagerSeleccionMenu is fetched by reflection, so both copies are
		// checked against the same cases.
		MethodInfo copiaSeleccion = typeof (GuiManagerSeleccionMenu).GetMethod ("NumerosCentenaSeparados", BindingFlags.Instance | BindingFlags.NonPublic);
		GuiManagerSeleccionMenu menu = new GameObject ("menu").AddComponent<GuiManagerSeleccionMenu> ();
		// Digits fill the array from the front, and unused places hold -1: 7 gives {7, -1, -1} and
		// 42 gives {4, 2, -1}.
		foreach (var (numero, cifras) in new[] { (7, new[] { 7, -1, -1 }), (42, new[] { 4, 2, -1 }), (123, new[] { 1, 2, 3 }) }) {
			Assert.Equal (cifras, gui.NumerosCentenaSeparados (numero));
			Assert.Equal (cifras, (int[])copiaSeleccion.Invoke (menu, new object[] { numero }));
		}
		// On the GuiManager copy, 1234 gives {2, 3, 4}, keeping only the last three digits.
		Assert.Equal (new[] { 2, 3, 4 }, gui.NumerosCentenaSeparados (1234));
	}

	[Fact]
	public void Flechas_CambianDePagina_LaBloqueadaMuestraElCandadoYLasEstrellas_YDuranteElFundidoNoHacenNada () {
		Juego.Empezar ();
		Juego.TocarSprite ("flecha_derecha.png");
		Juego.TocarSprite ("flecha_derecha.png");
		// Two taps move only one page: the second tap arrives during the fade and is ignored.
		Assert.Equal (1, GuiManagerSeleccionMenu.indicePagina);
		Dispositivo.Esperar (1.5f);
		var visibles = Juego.Visibles ();
		Assert.Contains ("candado_pizarra.png", visibles);
		// The two sprites after the page padlock read 1 and 0, the 10 stars this page needs.
		Assert.Equal (new[] { "1.png", "0.png" }, visibles.SkipWhile (s => s != "candado_pizarra.png").Skip (1).Take (2));
		// The second circle is now the filled one, marking the second page.
		Assert.Equal ("circulo_lleno.png", UI.firstToolkit.sprites.Where (s => s.name.StartsWith ("circulo")).ElementAt (1).name);

		Juego.TocarSprite ("flecha_izquierda.png");
		Dispositivo.Esperar (1.5f);
		Assert.Equal (0, GuiManagerSeleccionMenu.indicePagina);
		Assert.Contains ("1b.png", Juego.Visibles ());
	}

	[Fact]
	public void PaginaBloqueada_SeAbreConSusEstrellas () {
		Juego.Empezar (xml => { Juego.Estrellas (xml, 10); xml.EscribirNiveles (21); });
		Juego.TocarSprite ("flecha_derecha.png");
		Dispositivo.Esperar (1.5f);
		var visibles = Juego.Visibles ();
		Assert.DoesNotContain ("candado_pizarra.png", visibles);
		Assert.Contains ("cuadro_nivel.png", visibles);
		Assert.Contains ("2b.png", visibles);
		Assert.Contains ("1b.png", visibles);
	}

	[Fact]
	public void TocarNivelAbierto_MuestraNivelNYLoCarga_CerradoYPaginaBloqueadaNoHacenNada () {
		Juego.Empezar ();
		// Tapping a closed level does nothing.
		Juego.TocarSprite ("candado_nivel.png");
		Juego.TocarSprite ("flecha_derecha.png");
		Dispositivo.Esperar (1.5f);
		UISprite nivel21 = UI.firstToolkit.sprites.First (s => s.name == "cuadro_nivel.png");
		Dispositivo.Tocar (nivel21.position.x + 30, Screen.height + nivel21.position.y - 30);
		Dispositivo.Esperar (3.2f);
		// Tapping a box on the locked page leaves the game in scene 2.
		Assert.Equal (2, Application.loadedLevel);

		Juego.TocarSprite ("flecha_izquierda.png");
		Dispositivo.Esperar (1.5f);
		Juego.TocarSprite ("1b.png");
		Dispositivo.Esperar (1.1f);
		Assert.Contains ("en_level.png", Juego.Visibles ());
		// The level number sprite 1b.png comes right after en_level.png.
		Assert.Equal ("1b.png", UI.firstToolkit.sprites.SkipWhile (s => s.name != "en_level.png").ElementAt (1).name);
		Dispositivo.Esperar (2.1f);
		// Scene 3 loads about 3.2 s after the tap, with GameManager.nivel set to 1.
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (1, Juego.De<GameManager> ("Juego").nivel);
	}

	[Fact]
	public void Volver_VaAlMenuPrincipal_YDesdeUnaPaginaBloqueadaVuelveALaPrimera () {
		Juego.Empezar ();
		Juego.TocarSprite ("flecha_derecha.png");
		Dispositivo.Esperar (1.5f);
		Juego.TocarSprite ("volver.png");
		Dispositivo.Esperar (1);
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Escenas.fin);
		// Going back from the second page resets the page index to 0.
		Assert.Equal (0, GuiManagerSeleccionMenu.indicePagina);
	}
}
