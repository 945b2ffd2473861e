/*
 * Marks itself passed the first time a player with no animation playing enters, playing a sound
 * and switching its texture frame. GameManager reads and resets zonaPasada.
 */
using UnityEngine;

[System.Serializable]
public class ZonaObligatoria : MonoBehaviour {

	
	
	public bool zonaPasada=false;

	
	public AudioClip audioZona;
	public virtual void Start () {
	}
	
	// Comprobar si el player paso por aqui
	public virtual void OnTriggerEnter (Collider collider) {
	
		if(collider.gameObject.tag=="Player" && collider.gameObject.animation.isPlaying==false && zonaPasada==false){
			
			Camera.main.audio.PlayOneShot(audioZona);
			
			zonaPasada=true;
			DibujoZonaPasada();
			
		}
	
	}
	
	public virtual void DibujoZonaSinPasada () {
		// Only the x offset differs between the unpassed and passed frames.
		renderer.material.mainTextureOffset=new Vector2(0,0.664f);
		zonaPasada=false;
	}
	
	public virtual void DibujoZonaPasada () {
		renderer.material.mainTextureOffset=new Vector2(0.332f,0.664f);
		zonaPasada=true;
	}
	
	public virtual void Main () {
	}
}
