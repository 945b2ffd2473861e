/*
 * Exercises the level pieces during play. Each test starts with Juego.JugarNivel1, drives frames
 * with Host.Step and the Dispositivo touch and wait helpers, then checks scene objects that it
 * looks up by name through Juego. The ball is read in two ways: Bola gives its Rigidbody for
 * velocity and kinematic state, and Juego.Bola gives its position. The pieces covered are a block
 * dragged by a finger, a magnet field, an explosive block, a black hole, a teleport, a half-moon
 * zone that changes the ball's physics material, and an animated object whose effect steps through
 * frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PiezasTests {

	/// <summary>
	/// Resolved through Juego.De on every access rather than held in a field.
	/// </summary>
	static Rigidbody Bola { get { return Juego.De<Rigidbody> ("__Player"); } }

	/// <summary>
	/// The condition is checked before each step, so no frame runs if it already holds. The loop
	/// stops after 100 steps, and the final assert then fails the test instead of looping forever.
	/// </summary>
	static void PasosHasta (System.Func<bool> condicion) {
		for (int i = 0; i < 100 && !condicion (); i++)
			Host.Step ();
		Assert.True (condicion ());
	}

	[Fact]
	public void FiguraMovible_VaHaciaElDedoAntesDeLanzar_ConFlecha_Transparente_YConLaZonaProhibida () {
		Juego.JugarNivel1 ();
		GameObject figura = Juego.Objeto ("FiguraMovible");
		Host.Step (Dispositivo.Dedo (TouchPhase.Began, 300, 520, 0, 0, 1));
		for (int i = 0; i < 10; i++)
			Host.Step (Dispositivo.Dedo (TouchPhase.Moved, 400, 520, 10, 0, 1));
		// The finger moves from x 300 toward 400, so a block x between 320 and 400 means it
		// followed the finger without having to reach it.
		Assert.InRange (figura.transform.position.x, 320, 400);
		Assert.True (Juego.Objeto ("FlechaFigura").active);
		Assert.Equal (0.2f, figura.renderer.material.color.a);
		Assert.True (figura.collider.isTrigger);
		Assert.True (Juego.Objeto ("ZonaProhibida").renderer.enabled);

		// The finger that holds the block slides over the ball: the zone in front keeps the ball out of it.
		Host.Step (Dispositivo.Dedo (TouchPhase.Moved, 150, 320, -250, -200, 1));
		Host.Step (Dispositivo.Dedo (TouchPhase.Ended, 150, 320, 0, 0, 1));
		// The wait lets any launch from the release take effect before the test checks that the
		// ball was not launched.
		Dispositivo.Esperar (0.1f);
		Assert.False (Juego.De<Player> ("__Player").bolaLanzada);
		Vector3 soltada = figura.transform.position;
		Assert.True (figura.rigidbody.isKinematic);
		Assert.Equal (1, figura.renderer.material.color.a);
		Assert.False (figura.collider.isTrigger);
		Assert.False (Juego.Objeto ("ZonaProhibida").renderer.enabled);
		Assert.False (Juego.Objeto ("FlechaFigura").active);

		// With the ball in flight, a drag starting on the dropped block must leave the block
		// exactly where it was released.
		Juego.Lanzar (-100, 320, 20);
		Dispositivo.Arrastrar (soltada.x, soltada.y, soltada.x + 100, soltada.y);
		Assert.Equal (soltada, figura.transform.position);
	}

	[Fact]
	public void Iman_AtraeOEmpujaLaBolaLanzadaEnSuCampo_ConSusRayos () {
		Juego.JugarNivel1 ();
		Assert.Equal (8, Juego.Visibles ().Count (s => s.StartsWith ("iman_atrac_sprite_")));
		// The first pass uses a positive intensity and expects the ball to be pulled toward the
		// magnet at (620, 520); the second uses a negative intensity and expects it to be pushed
		// away.
		foreach (var (intensidad, sentido) in new[] { (2000f, 1), (-2000f, -1) }) {
			Juego.De<PiezaIman> ("CampoIman").intensidad = intensidad;
			Juego.Lanzar (620, 520);
			Vector3 lanzada = Bola.velocity;
			Dispositivo.Esperar (0.55f);
			Vector3 cambio = Bola.velocity - lanzada;
			Vector3 haciaIman = new Vector3 (620, 520, 0) - Juego.Bola.position;
			// Dot product in x and y only. For example, cambio (10, 0) and haciaIman (50, 0) give
			// 500, which passes with sentido 1 and fails with sentido -1.
			Assert.True (sentido * (cambio.x * haciaIman.x + cambio.y * haciaIman.y) > 0);
			Dispositivo.DobleToque (500, 50);
		}
	}

	[Fact]
	public void FiguraExplosiva_EchaLaBolaYMuestraLaExplosion () {
		Juego.JugarNivel1 ();
		Juego.Lanzar (450, 120);
		Vector3 lanzada = Bola.velocity;
		Dispositivo.Esperar (0.4f);
		Vector3 cambio = Bola.velocity - lanzada;
		// A positive dot product with the vector from the block at (450, 120) means the velocity
		// change points away from it.
		Vector3 desdeFigura = Juego.Bola.position - new Vector3 (450, 120, 0);
		Assert.True (cambio.x * desdeFigura.x + cambio.y * desdeFigura.y > 0);
		Assert.Contains (Juego.Visibles (), s => s.StartsWith ("explosion_sprite_"));
		// The explosion sprite is visible 0.4 s after the launch and gone after another 0.5 s.
		Dispositivo.Esperar (0.5f);
		Assert.DoesNotContain (Juego.Visibles (), s => s.StartsWith ("explosion_sprite_"));
	}

	[Fact]
	public void AgujeroNegro_SeTragaLaBola_YElDobleToqueEsperaASuAnimacion () {
		Juego.JugarNivel1 ();
		Juego.Lanzar (650, 130);
		// The ball is caught when it turns kinematic, and it is then held at the hole's centre
		// with z 5.
		PasosHasta (() => Bola.isKinematic);
		Assert.Equal (new Vector3 (650, 130, 5), Juego.Bola.position);
		Assert.True (Juego.Objeto ("__Player").animation.isPlaying);
		Assert.True (Juego.Objeto ("EfectoAgujero").active);
		// A double tap while the swallow animation plays must not move the ball, neither at once
		// nor 1.2 s later.
		Dispositivo.DobleToque (500, 50);
		Assert.Equal (new Vector3 (650, 130, 5), Juego.Bola.position);
		Dispositivo.Esperar (1.2f);
		Assert.Equal (new Vector3 (650, 130, 5), Juego.Bola.position);
	}

	[Fact]
	public void Teleport_LlevaLaBolaASuSalida () {
		Juego.JugarNivel1 ();
		Juego.Lanzar (300, 130);
		Vector3 lanzada = Bola.velocity;
		// z becoming 5 marks the arrival. The ball must appear at the exit with its launch
		// velocity unchanged.
		PasosHasta (() => Juego.Bola.position.z == 5);
		Assert.Equal (new Vector3 (880, 560, 5), Juego.Bola.position);
		Assert.Equal (lanzada, Bola.velocity);
		Assert.True (Juego.Objeto ("EfectoTeleport").active);
		Assert.True (Juego.Objeto ("EfectoSalida").active);
	}

	[Fact]
	public void MediaLuna_QuitaElBoteMientrasLaBolaEstaDentro () {
		Juego.JugarNivel1 ();
		Collider bola = Juego.De<Collider> ("__Player");
		// The original material is kept so the last check can require the same instance back, not
		// just an equal one.
		PhysicMaterial bote = bola.material;
		Juego.Lanzar (150, 600);
		PasosHasta (() => Juego.Bola.position.y > 520);
		Assert.Null (bola.material);
		PasosHasta (() => Juego.Bola.position.y > 620);
		Assert.Same (bote, bola.material);
	}

	[Fact]
	public void ObjetoAnimado_VaYVuelveGirando_YElEfectoPasaSusFotogramas () {
		Juego.JugarNivel1 ();
		Transform movil = Juego.Objeto ("Movil").transform;
		float inicio = movil.position.y;
		Dispositivo.Esperar (0.5f);
		// After 0.5 s the object has risen 24 to 26 units and turned; after 2 s more it is back
		// below y 200.
		Assert.InRange (movil.position.y - inicio, 24, 26);
		Assert.NotEqual (Quaternion.identity.w, movil.rotation.w);
		Dispositivo.Esperar (2);
		Assert.True (movil.position.y < 200);

		GameObject efecto = Juego.Objeto ("EfectoEstrella");
		Juego.Lanzar (800, 320);
		PasosHasta (() => efecto.active);
		// The texture offset starts at 0 and moves by 0.25 in x after 0.1 s. The effect is
		// switched off 0.25 s after that.
		Assert.Equal (new Vector2 (0, 0), efecto.renderer.material.mainTextureOffset);
		Dispositivo.Esperar (0.1f);
		Assert.Equal (new Vector2 (0.25f, 0), efecto.renderer.material.mainTextureOffset);
		Dispositivo.Esperar (0.25f);
		Assert.False (efecto.active);
	}
}
