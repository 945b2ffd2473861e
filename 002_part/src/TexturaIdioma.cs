/*
 * Loads Help/prefix/prefix_imagen from Resources as this renderer's texture, with the prefix from
 * Herramientas.RegionPrefijo.
 */
using UnityEngine;

[System.Serializable]
public class TexturaIdioma : MonoBehaviour {

	public string idioma;
	public string imagen;
	
	// Use this for initialization
	public virtual void Start () {
		idioma = Herramientas.RegionPrefijo ();
		transform.renderer.material.mainTexture = (Texture)Resources.Load ("Help/" + idioma + "/" + idioma + "_" + imagen);
	}
}
