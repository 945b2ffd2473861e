using UnityEngine;

/// <summary>
/// Carries from the level selection to the levels, and back, what both need: the page of the level
/// being played, the stars that each page needs and the stars taken (level n at n-1).
/// </summary>
[System.Serializable]
public class FuturoStatic : MonoBehaviour {

	// -1: no page asked for
	public static int indicePagina = -1;
	public static int[] numEstrellasPagina;
	public static bool[] estrellasConseguidas;

	public virtual int CountEstrellasConseguidas () {
		return System.Array.FindAll (estrellasConseguidas, cogida => cogida).Length;
	}

	public virtual void SetNumEstrellasPagina (int[] numEstrellas) {
		numEstrellasPagina = numEstrellas;
	}

	public virtual void SetEstrellasConseguidas (bool[] estrellas) {
		estrellasConseguidas = estrellas;
	}

	public virtual int GetIndicePagina () {
		return indicePagina;
	}

	public virtual void SetIndicePagina (int indice) {
		indicePagina = indice;
	}
}
