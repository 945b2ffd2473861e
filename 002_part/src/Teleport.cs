/*
 * Spins this entrance and teleSalida in opposite directions on each physics step. When a player
 * with no animation playing enters, it moves the player to the exit at z 5, restarts two sprite
 * effects as one-shots and plays a sound.
 */
using UnityEngine;

[System.Serializable]
public class Teleport : MonoBehaviour {


	//salir del teleport
	public GameObject teleSalida;
	
	public GameObject efecto;
	public GameObject efecto2;
	public AudioClip audioTele;
	
	private Vector3 rotar = new Vector3(0,0,4.5f);
	private Player playerScript;
	
	public virtual void Awake () {
		efecto.active=false;
		efecto2.active=false;
	}

	public virtual void FixedUpdate () {
			transform.Rotate(rotar);
			teleSalida.transform.Rotate(-rotar);
	}
	
	public virtual void OnTriggerEnter (Collider collider) {
		
		
		if(collider.gameObject.tag=="Player" && collider.gameObject.animation.isPlaying==false  ){
			
			// The Player component is fetched once, from the first player to enter, and reused
			// afterwards.
			if(playerScript==null) playerScript=(Player)collider.gameObject.GetComponent(typeof(Player));
			
			playerScript.SetRestaurarPosicionConPocoMovimiento(false);
			
			collider.gameObject.transform.position=teleSalida.transform.position;
			// Only z is forced. The x and y values come from the exit.
			int posTemp=5;
			Vector3 temp=collider.gameObject.transform.position;
			temp.z=posTemp;
			collider.gameObject.transform.position=temp;
			((SpriteMaterial)efecto.GetComponent(typeof(SpriteMaterial))).timeInicial=Time.time;
			((SpriteMaterial)efecto.GetComponent(typeof(SpriteMaterial))).ciclo=false;
			efecto.active=true;
			
			((SpriteMaterial)efecto2.GetComponent(typeof(SpriteMaterial))).timeInicial=Time.time;
			((SpriteMaterial)efecto2.GetComponent(typeof(SpriteMaterial))).ciclo=false;
			efecto2.active=true;
			
			
			Camera.main.audio.PlayOneShot(audioTele);	
			
		}
		
		
	}
	
	public virtual void OnEnable () {
		efecto.active=false;
		efecto2.active=false;
	}
	
	public virtual void Main () {
	}
}
