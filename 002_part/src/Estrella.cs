/*
 * Acts once per trigger pass: when a Player-tagged object whose animation is not playing enters,
 * it restarts the effect's sprite timing, shows the effect, hides its own renderer and plays a
 * clip on the main camera.
 */
using UnityEngine;

[System.Serializable]
public class Estrella : MonoBehaviour {
	public bool zonaPasada = false;
	public GameManager game;
	public GameObject efecto;
	public AudioClip audioEstrella;
	// Use this for initialization
	 public virtual void Awake(){
		efecto.active = false;
	}	
	
	 public virtual void Start () {
	  
	}
 public virtual void OnTriggerEnter (Collider collider)
	{
		if (!zonaPasada && collider.gameObject.tag == "Player" && !collider.gameObject.animation.isPlaying) {
			// Nothing in this class resets the flag, so later entries do nothing.
			zonaPasada = true;
			((SpriteMaterial)efecto.GetComponent (typeof(SpriteMaterial))).timeInicial = Time.time;
			((SpriteMaterial)efecto.GetComponent (typeof(SpriteMaterial))).ciclo = false;
			
			efecto.active = true;
			this.DesactivarEstrella ();
			Camera.main.audio.PlayOneShot (audioEstrella);
		}
	}
	public virtual void ActivarEstrella(){
		efecto.active = false;
		renderer.enabled = true;
	}
	public virtual void DesactivarEstrella(){

		renderer.enabled = false;
	}
	public virtual void DesactivarEfecto(){
	
		efecto.active = false;
	}
}
