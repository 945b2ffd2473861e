/*
 * Covers parts outside play and page selection: the music object, the global mute, localized help,
 * GuiReajust layout and resolution forcing, and the save data read by XMLManager and XMLStarter.
 * Several tests build bare GameObjects after Host.Reset or Juego.PartidaNueva and call component
 * methods directly, without loading a scene.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class VariosTests {

	[Fact]
	public void Musica_TocaSusCancionesPorTurno_SobreviveALasEscenas_UnaSola_YSePausa () {
		Juego.JugarNivel1 ();
		Musica musica = Juego.De<Musica> ("Musica");
		AudioSource fuente = musica.gameObject.GetComponent<AudioSource> ();
		Assert.Equal ("cancion2", fuente.clip.name);
		// After 121 s the clip has changed from cancion2 to cancion1.
		Dispositivo.Esperar (121);
		Assert.Equal ("cancion1", fuente.clip.name);
		musica.Pausar ();
		Dispositivo.Esperar (100);
		Assert.False (fuente.isPlaying);
		// Volume is set to 0 first so the check shows that Despausar sets it back to 1.
		AudioListener.volume = 0;
		musica.Despausar ();
		Assert.True (fuente.isPlaying);
		Assert.Equal (1, AudioListener.volume);

		Juego.TocarSprite ("pause.png");
		Juego.TocarSprite ("menu.png");
		Dispositivo.Esperar (0.4f);
		Assert.Equal (2, Application.loadedLevel);
		Juego.TocarSprite ("1b.png");
		Dispositivo.Esperar (3.2f);
		Assert.Equal (3, Application.loadedLevel);
		// After leaving through the menu and entering a level, exactly one Musica object exists,
		// and it is the same instance.
		Assert.Same (musica.gameObject, Assert.Single (Host.objects, o => o.name == "Musica"));
	}

	[Fact]
	public void SonidoApagado_SilenciaLaSeleccionYLosNiveles () {
		Juego.Empezar ();
		GuiMenuInicial.sonidoActivo = false;
		foreach (int escena in new[] { 2, 3 }) {
			// Pause and volume are reset before each load, so the checks after it show that
			// loading scene 2 or 3 sets them.
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Host.LoadScene (escena);
			Assert.True (AudioListener.pause);
			Assert.Equal (0, AudioListener.volume);
		}
		GuiMenuInicial.sonidoActivo = true;
		Host.LoadScene (2);
		Assert.False (AudioListener.pause);
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void Ayuda_EnElIdiomaDelJugador () {
		CultureInfo antes = CultureInfo.CurrentUICulture;
		try {
			// Spanish gets the es assets and French gets the en assets. The finally block restores
			// the culture for other tests.
			foreach (var (cultura, prefijo) in new[] { ("es-ES", "es"), ("fr-FR", "en") }) {
				CultureInfo.CurrentUICulture = new CultureInfo (cultura);
				Juego.Empezar ();
				Assert.Contains (prefijo + "_select_level.png", Juego.Visibles ());
				Juego.TocarSprite ("1b.png");
				Dispositivo.Esperar (3.2f);
				Assert.Equal (prefijo + "_ayuda", Juego.Objeto ("Ayuda").renderer.material.mainTexture.name);
			}
		} finally {
			CultureInfo.CurrentUICulture = antes;
		}
	}

	[Fact]
	public void GuiReajust_ColocaEnSuAncla_Escala_YFuerzaLaResolucion () {
		Host.Reset ();
		Screen.SetResolution (800, 600, true);
		GameObject textura = new GameObject ("textura");
		textura.AddComponent<GUITexture> ().pixelInset = new Rect (0, 0, 64, 32);
		GuiReajust ajuste = textura.AddComponent<GuiReajust> ();
		ajuste.position = ScreenPosition.Top_Right;
		ajuste.ReajustarPosicion ();
		// 800 - 64 = 736 and 600 - 32 = 568 put the 64x32 texture in the top-right corner. Mid_Mid
		// halves these to 368 and 284.
		Assert.Equal (new[] { 736f, 568f }, new[] { textura.guiTexture.pixelInset.x, textura.guiTexture.pixelInset.y });
		ajuste.position = ScreenPosition.Mid_Mid;
		ajuste.ReajustarPosicion ();
		Assert.Equal (new[] { 368f, 284f }, new[] { textura.guiTexture.pixelInset.x, textura.guiTexture.pixelInset.y });

		ajuste.escalado = 2;
		ajuste.desplazamientoY = 10;
		ajuste.ReajustarEscalado ();
		ajuste.position = ScreenPosition.Bottom_Mid;
		ajuste.ReajustarPosicion ();
		Rect escalada = textura.guiTexture.pixelInset;
		// Scale 2 makes the texture 128x64. Bottom_Mid centres it with (800 - 128) / 2 = 336, and
		// with desplazamientoY 10 the y is 20.
		Assert.Equal (new[] { 336f, 20f, 128f, 64f }, new[] { escalada.x, escalada.y, escalada.width, escalada.height });

		GameObject texto = new GameObject ("texto");
		texto.AddComponent<GUIText> ();
		GuiReajust ajusteTexto = texto.AddComponent<GuiReajust> ();
		ajusteTexto.position = ScreenPosition.Mid_Mid;
		ajusteTexto.desplazamientoX = 5;
		ajusteTexto.ReajustarPosicion ();
		// A GUIText is placed through pixelOffset: the centre (400, 300) plus desplazamientoX 5.
		Assert.Equal (new Vector2 (405, 300), texto.guiText.pixelOffset);

		GuiReajust forzar = new GameObject ("forzar").AddComponent<GuiReajust> ();
		forzar.modoForzarResolucion = true;
		forzar.forzadoResolucion = new Vector2 (1024, 768);
		Host.Step ();
		Assert.Equal (new[] { 1024, 768 }, new[] { Screen.width, Screen.height });
		// One step applies the forced resolution, and the GuiReajust component has removed itself.
		Assert.Null (forzar.gameObject.GetComponent<GuiReajust> ());
	}

	[Fact]
	public void Partida_SeCreaSiFalta_ConElNivel1Abierto_YSeLeeDeNuevo () {
		XMLManager xml = Juego.PartidaNueva ();
		bool[] abiertos = xml.LeerNiveles ();
		Assert.Equal (100, abiertos.Length);
		Assert.True (abiertos[0]);
		Assert.DoesNotContain (true, abiertos.Skip (1));
		// A new save has 100 level slots with only the first open, every time "999.9", no stars
		// and zero totals.
		Assert.All (xml.LeerScores (), tiempo => Assert.Equal ("999.9", tiempo));
		Assert.DoesNotContain (true, xml.LeerEstrellas ());
		Assert.Equal (new[] { 0, 0, 0 }, new[] { xml.scoreTotal, xml.pantallasPadas, xml.totalEstrellas });

		xml.EscribirScores (2, 12.3f);
		// Level numbers start at 1 and map to array index number - 1. Writing level 101 goes past
		// the 100 slots and must not break the later reads.
		xml.EscribirScores (100, 123.4f);
		xml.EscribirEstrellas (2);
		xml.EscribirNiveles (100);
		xml.EscribirNiveles (101);
		XMLStarter leida = new GameObject ("leida").AddComponent<XMLStarter> ();
		string[] tiempos = leida.LeerScores ();
		Assert.Equal (new[] { "12.3", "123.4" }, new[] { tiempos[1], tiempos[99] });
		Assert.True (leida.LeerEstrellas ()[1]);
		Assert.True (leida.LeerNiveles ()[99]);
		// 135 is 12 + 123 from the two recorded times. Two levels count as passed and one star is
		// counted.
		Assert.Equal (new[] { 135, 2, 1 }, new[] { leida.scoreTotal, leida.pantallasPadas, leida.totalEstrellas });
	}

	[Fact]
	public void MejorTiempo_SoloSeGuardaCuandoSeSupera () {
		XMLManager xml = Juego.PartidaNueva ();
		// A record is set only by a strictly lower time. 12.3 beats 999.9, 15 and an equal 12.3 do
		// not, and 9.9 does. newRecord is cleared before each write.
		foreach (var (tiempo, record, guardado) in new[] { (12.3f, true, "12.3"), (15f, false, "12.3"), (12.3f, false, "12.3"), (9.9f, true, "9.9") }) {
			xml.newRecord = false;
			xml.EscribirScores (1, tiempo);
			Assert.Equal (record, xml.newRecord);
			Assert.Equal (guardado, xml.LeerScores ()[0]);
		}
	}
}
