using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class NivelTests {

	/// <summary>
	/// Both properties look up the object named Juego on every use instead of caching it, so no
	/// reference taken before a restart or scene change is reused.
	/// </summary>
	static GuiManager Gui { get { return Juego.De<GuiManager> ("Juego"); } }
	static GameManager Game { get { return Juego.De<GameManager> ("Juego"); } }

	[Fact]
	public void Lanzar_ConFlechaYBarra_SaleAlContrarioDelArrastre_MasFuerteConLaDistanciaHastaUnTope_YDejaRastro () {
		Juego.JugarNivel1 ();
		Player player = Juego.De<Player> ("__Player");
		// A finger lands on the ball and, in the next frame, moves 10 pixels left; the arrow is
		// already showing after that move.
		Host.Step (Dispositivo.Dedo (TouchPhase.Began, 150, 320, 0, 0, 1));
		Host.Step (Dispositivo.Dedo (TouchPhase.Moved, 140, 320, -10, 0, 1));
		Assert.True (player.flecha.active);
		// One frame has passed since Began, so the held time is expected to be one 0.02 step,
		// compared to three decimals.
		Assert.Equal (0.02f, Juego.De<InputManager> ("Juego").GetTimeActualPulsado (), 3);
		float barraCorta = Juego.Sprite ("power.jpg").width;
		// Dragging on to 20 pixels from the start must widen the power bar beyond its width at 10
		// pixels.
		Host.Step (Dispositivo.Dedo (TouchPhase.Moved, 120, 320, -20, 0, 1));
		Assert.True (Juego.Sprite ("power.jpg").width > barraCorta);
		Host.Step (Dispositivo.Dedo (TouchPhase.Ended, 120, 320, 0, 0, 1));
		// The extra frame after Ended is where the release takes effect: the arrow hides and the
		// power bar sprite is gone.
		Host.Step ();
		Assert.False (player.flecha.active);
		Assert.Null (Juego.Sprite ("power.jpg"));
		Vector3 corta = player.rigidbody.velocity;
		// The drag was purely to the left, so the ball leaves to +x with a y speed of exactly
		// zero.
		Assert.True (corta.x > 0 && corta.y == 0);
		Dispositivo.Esperar (0.3f);
		// A LineRenderer starts with two positions, so more than three means points were added
		// along the flight.
		Assert.True (player.gameObject.GetComponent<LineRenderer> ().positions.Count > 3);

		Dispositivo.DobleToque (500, 50);
		// Lanzar(800, 320, d) drags from (150, 320) to (150 - d, 320), since the direction to
		// (800, 320) is (1, 0). With drags of 20, 35 and 150 pixels, speed rises; 300 gives
		// exactly the 150 speed, so the cap is reached by 150.
		Juego.Lanzar (800, 320, 35);
		float media = player.rigidbody.velocity.x;
		Dispositivo.DobleToque (500, 50);
		Juego.Lanzar (800, 320, 150);
		float tope = player.rigidbody.velocity.x;
		Dispositivo.DobleToque (500, 50);
		Juego.Lanzar (800, 320, 300);
		Assert.True (corta.x < media && media < tope);
		Assert.Equal (tope, player.rigidbody.velocity.x);

		// The ball held by a second finger, the first lifted: let go where it began, it stays.
		Dispositivo.DobleToque (500, 50);
		// In the same frame, one finger goes down far from the ball and a second goes down on it.
		Host.Step (Dispositivo.Dedo (TouchPhase.Began, 500, 100, 0, 0, 1), Dispositivo.Dedo (TouchPhase.Began, 150, 320, 0, 0, 1));
		// The first finger lifts while the one on the ball stays still; it is then held and lifted
		// at its starting point, which is a zero-length drag.
		Host.Step (Dispositivo.Dedo (TouchPhase.Ended, 500, 100, 0, 0, 1), Dispositivo.Dedo (TouchPhase.Stationary, 150, 320, 0, 0, 1));
		Host.Step (Dispositivo.Dedo (TouchPhase.Stationary, 150, 320, 0, 0, 1));
		Host.Step (Dispositivo.Dedo (TouchPhase.Stationary, 150, 320, 0, 0, 1));
		Host.Step (Dispositivo.Dedo (TouchPhase.Ended, 150, 320, 0, 0, 1));
		Host.Step ();
		Assert.False (player.bolaLanzada);
		// Six fingers at once: the ball under one of them is held all the same.
		Touch[] seis = new Touch[6];
		for (int i = 0; i < 6; i++)
			seis[i] = Dispositivo.Dedo (TouchPhase.Began, i == 0 ? 150 : 500 + 50 * i, 320 - 50 * (i % 2), 0, 0, 1);
		Host.Step (seis);
		Assert.True (player.flecha.active);
	}

	[Fact]
	public void Bola_VuelveAlPararse_AlSalir_YConDobleToque_PeroNoConUnaPiezaCogida () {
		Juego.JugarNivel1 ();
		Player player = Juego.De<Player> ("__Player");
		// Through the teleport and out of the play area: the still ball is returned as before.
		Juego.Lanzar (300, 130);
		Dispositivo.Esperar (1);
		// A 2-pixel drag from the rest point is applied. The ball must still count as thrown 0.2 s
		// later and be back 0.1 s after that.
		Dispositivo.Arrastrar (150, 320, 152, 320);
		Host.Step ();
		Dispositivo.Esperar (0.2f);
		Assert.True (player.bolaLanzada);
		Dispositivo.Esperar (0.1f);
		Assert.False (player.bolaLanzada);

		// The drag towards +x sends the ball out to the left. Half a second later it is back at
		// its start, at depth -1.
		Juego.Lanzar (-100, 320);
		Dispositivo.Esperar (0.5f);
		Assert.False (player.bolaLanzada);
		Assert.Equal (new Vector3 (150, 320, -1), Juego.Bola.position);

		// Slow now and then, but never twelve frames in a row: still on its way.
		Juego.Lanzar (-100, 320, 20);
		for (int i = 0; i < 30; i++) {
			// The speed is forced every frame: -5, except -50 when i % 6 == 5 (i = 5, 11, 17, 23,
			// 29). That allows at most five slow frames in a row.
			player.rigidbody.velocity = new Vector3 (i % 6 == 5 ? -50 : -5, 0, 0);
			Host.Step ();
		}
		Assert.True (player.bolaLanzada);
		Dispositivo.DobleToque (500, 50);

		Juego.Lanzar (-100, 320, 20);
		// A touch at (300, 520) is held over frames and then lifted. The ball stays thrown
		// throughout, and only the double tap that follows returns it.
		Dispositivo.Tocar (300, 520);
		Host.Step (Dispositivo.Dedo (TouchPhase.Began, 300, 520, 0, 0, 2));
		Assert.True (player.bolaLanzada);
		Host.Step (Dispositivo.Dedo (TouchPhase.Ended, 300, 520, 0, 0, 2));
		Host.Step ();
		Assert.True (player.bolaLanzada);
		Dispositivo.DobleToque (500, 50);
		Assert.False (player.bolaLanzada);
		Assert.Equal (new Vector3 (150, 320, -1), Juego.Bola.position);
	}

	[Fact]
	public void Estrella_CuentaSoloSiLaMismaTiradaGana () {
		Juego.JugarNivel1 ();
		Estrella estrella = Game.estrella;
		// The straight throw passes the star within 0.45 s, which hides it. The double tap must
		// undo both the pass and the hiding.
		Juego.Lanzar (800, 320);
		Dispositivo.Esperar (0.45f);
		Assert.True (estrella.zonaPasada);
		Assert.False (estrella.renderer.enabled);
		Dispositivo.DobleToque (500, 50);
		Assert.False (estrella.zonaPasada);
		Assert.True (estrella.renderer.enabled);

		// Aiming at (800, 230) tilts the throw downward, by (650, -90) from the start. That throw
		// still wins, but the star is recorded neither in FuturoStatic nor in the saved file.
		Juego.Lanzar (800, 230);
		Dispositivo.Esperar (1.5f);
		Assert.Contains ("estrella_vacia.png", Juego.Visibles ());
		Assert.False (FuturoStatic.estrellasConseguidas[0]);
		Assert.False (new GameObject ("leer").AddComponent<XMLStarter> ().LeerEstrellas ()[0]);
	}

	[Fact]
	public void ZonasObligatorias_TodasAntesDeLaMeta_YLasPasadasSeReinicianAlLlegarSinGanar () {
		Juego.JugarNivel1 ();
		ZonaObligatoria zona = Game.zonasObligatoriasPasada[0];
		GameObject otra = new GameObject ("OtraZona");
		// The added zone's box spans x 285 to 315 and y 20 to 180, so the straight throw along y =
		// 320 never enters it. The goal is then reached with a mandatory zone still unpassed.
		otra.transform.position = new Vector3 (300, 100, 1);
		otra.transform.localScale = new Vector3 (30, 160, 1);
		otra.AddComponent<Collider> ().isTrigger = true;
		otra.AddComponent<Renderer> ();
		Game.zonasObligatoriasPasada = new ZonaObligatoria[] { zona, otra.AddComponent<ZonaObligatoria> () };

		Juego.Lanzar (800, 320);
		Dispositivo.Esperar (0.3f);
		Assert.True (zona.zonaPasada);
		// Passing the zone moves the texture offset's x from 0 to 0.332, and the reset after
		// reaching the goal without winning puts it back. The y offset stays 0.664 throughout.
		Assert.Equal (new Vector2 (0.332f, 0.664f), zona.renderer.material.mainTextureOffset);
		Dispositivo.Esperar (0.6f);
		Assert.False (Game.victoriaAlgunaVez);
		Assert.True (Game.player.active);
		Assert.False (zona.zonaPasada);
		Assert.Equal (new Vector2 (0, 0.664f), zona.renderer.material.mainTextureOffset);
	}

	[Fact]
	public void Ganar_MuestraLaPantallaFinal_YGuardaTiempoEstrellaYElNivelSiguiente () {
		Juego.JugarNivel1 ();
		Juego.Ganar ();
		var visibles = Juego.Visibles ();
		foreach (string imagen in new[] { "brillant.png", "time.png", "star_1.png", "nuevo_record.png", "next_level.png", "select_level.png", "restart_mini.png", "share.png" })
			Assert.Contains (imagen, visibles);
		int[] t = Gui.numerosTimerReal;
		// After time.png, the sprites ending in b.png must be the three whole-second digits,
		// pointb.png, and then the tenths digit, as held in numerosTimerReal.
		Assert.Equal (new[] { t[0] + "b.png", t[1] + "b.png", t[2] + "b.png", "pointb.png", t[3] + "b.png" }, visibles.SkipWhile (s => s != "time.png").Skip (1).Where (s => s.EndsWith ("b.png")));
		Assert.Equal (new[] { "0.png", "0.png", "2.png" }, visibles.SkipWhile (s => s != "star_1.png").Skip (1).Take (3));
		Assert.False (Game.player.active);

		XMLStarter partida = new GameObject ("leer").AddComponent<XMLStarter> ();
		// The saved score for the level at index 0 is the time written with one decimal in the
		// invariant culture. The star is also stored at index 0, and the next level is opened at
		// index 1.
		Assert.Equal (Gui.GetTiempo ().ToString ("0.0", CultureInfo.InvariantCulture), partida.LeerScores ()[0]);
		Assert.True (partida.LeerEstrellas ()[0]);
		Assert.True (partida.LeerNiveles ()[1]);
		Assert.True (FuturoStatic.estrellasConseguidas[0]);
	}

	[Fact]
	public void PantallaFinal_Reiniciar_Siguiente_YSeleccion () {
		Juego.JugarNivel1 ();
		Juego.Ganar ();
		Juego.TocarSprite ("restart_mini.png");
		Dispositivo.Esperar (0.6f);
		Assert.True (Game.player.active);
		Assert.Equal (new Vector3 (150, 320, -1), Juego.Bola.position);
		Assert.DoesNotContain ("brillant.png", Juego.Visibles ());
		Assert.True (Gui.GetTiempo () < 0.3f);

		Juego.Ganar ();
		Assert.Contains ("brillant.png", Juego.Visibles ());
		Juego.TocarSprite ("next_level.png");
		Dispositivo.Esperar (0.4f);
		Assert.Equal (4, Application.loadedLevel);

		// Level 2 as the last scene of the build: next goes to the menu.
		Application.levelCount = 5;
		Juego.Ganar ();
		Juego.TocarSprite ("next_level.png");
		Dispositivo.Esperar (0.4f);
		// From scene 4, with levelCount at 5, next leads to scene 2.
		Assert.Equal (2, Application.loadedLevel);

		// Level 100 is scene 102, so a levelCount of 103 again holds every level.
		Application.levelCount = 103;
		Juego.TocarSprite ("3b.png");
		Dispositivo.Esperar (3.2f);
		Juego.Ganar ();
		Juego.TocarSprite ("select_level.png");
		Dispositivo.Esperar (0.4f);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void Cronometro_EnDecimas_ParadoAlGanar_SinContarLaPausa () {
		Juego.JugarNivel1 ();
		float inicio = Gui.GetTiempo ();
		Dispositivo.Esperar (1.5f);
		// The tolerance allows for frame steps. After 1.5 s, the first three timer sprites read 0,
		// 0, 1 and the fourth shows the tenths digit.
		Assert.InRange (Gui.GetTiempo () - inicio, 1.48f, 1.54f);
		Assert.Equal (new[] { "0.png", "0.png", "1.png" }, new[] { Gui.timer[0].name, Gui.timer[1].name, Gui.timer[2].name });
		Assert.Equal (Gui.numerosTimerReal[3] + ".png", Gui.timer[3].name);

		Juego.TocarSprite ("pause.png");
		float enPausa = Gui.GetTiempo ();
		Dispositivo.Esperar (2);
		Juego.TocarSprite ("resume.png");
		Dispositivo.Esperar (0.6f);
		// Two seconds of pause add nothing: measured from the moment of pausing, less than 0.3 s
		// is counted, even after the 0.6 s wait after resume.
		Assert.InRange (Gui.GetTiempo () - enPausa, 0, 0.3f);

		Juego.Ganar ();
		float alGanar = Gui.GetTiempo ();
		Dispositivo.Esperar (1);
		// Once the level is won, the time no longer changes.
		Assert.Equal (alGanar, Gui.GetTiempo ());
	}

	[Fact]
	public void Cronometro_Cifras_YTopeDe999 () {
		Juego.JugarNivel1 ();
		foreach (var (segundos, cifras) in new[] { (7.25f, new[] { 0, 0, 7, 2 }), (42.55f, new[] { 0, 4, 2, 5 }), (123.45f, new[] { 1, 2, 3, 4 }) }) {
			// The start time is set so that, after the one frame that follows, the elapsed time is
			// the given seconds. For 123.45, the digits are then 1, 2, 3, 4.
			Gui.tiempoInicio = Time.time + 0.02f - segundos;
			Host.Step ();
			Assert.Equal (cifras, Gui.numerosTimerReal);
		}
		Gui.tiempoInicio = Time.time + 0.02f - 1000;
		Host.Step ();
		// At 1000 seconds the time reads 999. The digits keep the last value shown, 1, 2, 3, 4,
		// rather than changing.
		Assert.Equal (999, Gui.GetTiempo ());
		Assert.Equal (new[] { 1, 2, 3, 4 }, Gui.numerosTimerReal);
	}

	[Fact]
	public void Valoracion_ElPrimerUmbralMayorQueElTiempoDecide () {
		Juego.JugarNivel1 ();
		Host.Step ();
		float t = Gui.GetTiempo ();
		// The rating comes from the first threshold strictly above the time: t itself does not
		// count, and with no threshold above t the rating is good.
		foreach (var (umbrales, imagen) in new[] {
			(new[] { t + 1, t + 2, t + 3 }, "brillant.png"),
			(new[] { t, t + 2, t + 3 }, "excellent.png"),
			(new[] { t - 1, t, t + 3 }, "very_good.png"),
			(new[] { t - 2, t - 1, t }, "good.png") }) {
			Game.tiemposBuenos = umbrales;
			Gui.MenuFinishedImagenBrillant ();
			// The rating is expected to be the last sprite that is not hidden.
			Assert.Equal (imagen, UI.firstToolkit.sprites.Last (s => !s.hidden).name);
		}
	}

	[Fact]
	public void Pausa_NivelReanudarReiniciarMenuYSaltar () {
		Juego.JugarNivel1 ();
		Juego.Lanzar (-100, 320, 20);
		Juego.TocarSprite ("pause.png");
		var visibles = Juego.Visibles ();
		foreach (string imagen in new[] { "resume.png", "restart.png", "menu.png", "skip_level.png" })
			Assert.Contains (imagen, visibles);
		// The first three visible sprites in pause read the level number, 0, 0, 1.
		Assert.Equal (new[] { "0.png", "0.png", "1.png" }, visibles.Take (3));
		Assert.False (Game.player.active);

		Juego.TocarSprite ("resume.png");
		Dispositivo.Esperar (0.6f);
		Assert.True (Game.player.active);
		Assert.True (Juego.De<Player> ("__Player").bolaLanzada);

		Juego.TocarSprite ("pause.png");
		Juego.TocarSprite ("restart.png");
		Dispositivo.Esperar (0.6f);
		Assert.False (Juego.De<Player> ("__Player").bolaLanzada);
		Assert.Equal (new Vector3 (150, 320, -1), Juego.Bola.position);

		Juego.TocarSprite ("pause.png");
		Juego.TocarSprite ("skip_level.png");
		Dispositivo.Esperar (0.4f);
		Assert.Equal (4, Application.loadedLevel);
		Assert.True (new GameObject ("leer").AddComponent<XMLStarter> ().LeerNiveles ()[1]);

		// One frame runs in the new scene before its pause button is touched.
		Host.Step ();
		Juego.TocarSprite ("pause.png");
		Juego.TocarSprite ("menu.png");
		Dispositivo.Esperar (0.4f);
		Assert.Equal (2, Application.loadedLevel);
	}

	// Hints by level: none up to 2, then one more at 3, 10, 16, 23, 35 and 54; the same at every pause.
	[Fact]
	public void Pausa_PistasSegunElNivel_EnCadaPausa () {
		Juego.Empezar ();
		// The second pause at each level must show the same number of hints as the first.
		foreach (var (nivel, pistas) in new[] { (1, 0), (2, 0), (3, 1), (9, 1), (10, 2), (16, 3), (23, 4), (35, 5), (53, 5), (54, 6) }) {
			Host.LoadScene (nivel + 2);
			Host.Step ();
			for (int pausa = 0; pausa < 2; pausa++) {
				Juego.TocarSprite ("pause.png");
				Assert.Equal (pistas, UI.firstToolkit.sprites.Count (s => s.name.StartsWith ("info_") && !s.hidden));
				Juego.TocarSprite ("resume.png");
				Dispositivo.Esperar (0.6f);
			}
		}
	}

	// On a multiple of 20, skipping and the next level need the stars of the page that follows;
	// level 100 has neither.
	[Fact]
	public void MultiplosDe20_SaltarYSiguienteNivelSoloConLasEstrellasDeLaPaginaSiguiente () {
		// Each case gives stars in levels 1 to the stated count, then the level, then whether skip
		// and next are offered. With 0 stars, level 19 offers them but level 20 does not; 10 stars
		// open level 20; level 100 offers neither, even with 70.
		foreach (var (estrellas, nivel, ofrecido) in new[] { (0, 19, true), (0, 20, false), (10, 20, true), (70, 100, false) }) {
			Juego.Empezar (xml => Juego.Estrellas (xml, estrellas));
			Host.LoadScene (nivel + 2);
			Host.Step ();
			Juego.TocarSprite ("pause.png");
			Assert.Equal (ofrecido, Juego.Sprite ("skip_level.png") != null);
			Juego.TocarSprite ("resume.png");
			Dispositivo.Esperar (0.6f);
			Juego.Ganar ();
			Assert.Equal (ofrecido, Juego.Sprite ("next_level.png") != null);
		}
		// A win without the star, then a restart and a win with it, the tenth.
		Juego.Empezar (xml => Juego.Estrellas (xml, 9));
		Host.LoadScene (22);
		Host.Step ();
		// Level 20 is scene 22. Nine stars are in hand, and the downward throw wins without a
		// star, so next is withheld; the straight win after restart earns the tenth star.
		Juego.Lanzar (800, 230);
		Dispositivo.Esperar (1.5f);
		Assert.Null (Juego.Sprite ("next_level.png"));
		Juego.TocarSprite ("restart_mini.png");
		Dispositivo.Esperar (0.6f);
		Juego.Ganar ();
		Assert.NotNull (Juego.Sprite ("next_level.png"));
	}

	[Fact]
	public void Pausa_TrasGanarElNivel99_MuestraSuNumero () {
		Juego.Empezar ();
		Host.LoadScene (101);
		Host.Step ();
		Juego.Ganar ();
		Juego.TocarSprite ("restart_mini.png");
		Dispositivo.Esperar (0.6f);
		Juego.TocarSprite ("pause.png");
		// After winning level 99 and restarting, the pause reads 0, 9, 9.
		Assert.Equal (new[] { "0.png", "9.png", "9.png" }, Juego.Visibles ().Take (3));
	}

	// Each button's text follows the win on screen: with the star, then without it after a restart.
	[Fact]
	public void Compartir_AbreUnaVezCadaBotonConValoracionNivelTiempoYEstrella () {
		Juego.JugarNivel1 ();
		Juego.Ganar ();
		int[] t = Gui.numerosTimerReal;
		string texto = "Brillant - You've passed level 1 in " + t[0] + t[1] + t[2] + "." + t[3] + " secs with the Star Bonus";
		Juego.TocarSprite ("twitter.png");
		// A second tap on the same button opens no further URL. Across both buttons, exactly one
		// URL is recorded for each.
		Juego.TocarSprite ("twitter.png");
		Assert.Single (Application.openedURLs);
		Assert.StartsWith ("http://twitter.com/intent/tweet?text=", Application.openedURLs[0]);
		Assert.Contains (WWW.EscapeURL (texto) + "&", Application.openedURLs[0]);

		Juego.TocarSprite ("restart_mini.png");
		Dispositivo.Esperar (0.6f);
		Juego.Lanzar (800, 230);
		Dispositivo.Esperar (1.5f);
		t = Gui.numerosTimerReal;
		texto = "Brillant - You've passed level  1 in " + t[0] + t[1] + t[2] + "." + t[3] + " secs without the Star Bonus";
		Juego.TocarSprite ("facebook.png");
		Juego.TocarSprite ("facebook.png");
		Assert.Equal (2, Application.openedURLs.Count);
		Assert.StartsWith ("http://www.facebook.com/dialog/feed?", Application.openedURLs[1]);
		Assert.Contains ("description=" + WWW.EscapeURL (texto) + "&", Application.openedURLs[1]);
	}

	[Fact]
	public void AyudaDobleToque_SaleTrasLanzar_YDesapareceTrasGanar () {
		Juego.JugarNivel1 ();
		GameObject mano = Juego.Objeto ("Mano");
		Juego.Lanzar (-100, 320, 20);
		Dispositivo.Esperar (0.2f);
		// The hand is still hidden 0.2 s after the throw and shown by 0.5 s, along with the hint's
		// texts.
		Assert.False (mano.renderer.enabled);
		Dispositivo.Esperar (0.3f);
		Assert.True (mano.renderer.enabled);
		Assert.True (mano.GetComponent<TutorialDobleTap> ().textos.active);

		Dispositivo.DobleToque (500, 50);
		Juego.Ganar ();
		Juego.TocarSprite ("restart_mini.png");
		Dispositivo.Esperar (0.6f);
		// After a win and a restart, neither the Tutorial object nor the hand exists any more.
		Assert.Null (Juego.Objeto ("Tutorial"));
		Assert.Null (Juego.Objeto ("Mano"));
	}
}
