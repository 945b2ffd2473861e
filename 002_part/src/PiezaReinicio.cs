/*
 * When the player enters this trigger and its animation is not playing, moves it onto this object
 * with z set to 5 and freezes its body. It then plays its "Agujeronegro" animation, restarts the
 * effect's SpriteMaterial timing and plays a sound.
 */
using System;
using UnityEngine;


[System.Serializable]
public partial class PiezaReinicio : MonoBehaviour
{
	public GameObject efecto;
	private Player playerScript;
	public AudioClip audioBlack;
	
	public virtual void Awake (){
	efecto.active = false;
	}
	public virtual void  FixedUpdate (){
	
}


public virtual void  OnTriggerEnter ( Collider  collider  ){
	
	
	// The isPlaying check stops a second entry from restarting this while the animation runs.
	if(collider.gameObject.tag == "Player" && collider.gameObject.animation.isPlaying  == false){
	if(playerScript == null)
	playerScript = (Player)collider.gameObject.GetComponent(typeof(Player));
	playerScript.SetRestaurarPosicionConPocoMovimiento(false);
	
	collider.gameObject.transform.position = transform.position;
	//necesario para el efecto de pantalla negra
	Vector3 positio = collider.gameObject.transform.position;
	positio.z = 5;
	collider.gameObject.transform.position = positio;
	
	collider.gameObject.rigidbody.isKinematic = true;
	
	collider.gameObject.animation.Play("Agujeronegro");
	
	((SpriteMaterial)efecto.GetComponent(typeof(SpriteMaterial))).timeInicial = Time.time;
	((SpriteMaterial)efecto.GetComponent(typeof(SpriteMaterial))).ciclo = false;
	
	efecto.active = true;
	
	Camera.main.audio.PlayOneShot(audioBlack);
}
}
}
