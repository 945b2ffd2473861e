using UnityEngine;
using System;

[System.Serializable]
//clase para gestionar la animacion del tutorial de dobletap
public class TutorialDobleTap: MonoBehaviour
{
	//objeto del juegoManager y del player
	public GameManager game;
	public Player player;
	//objetos de textos, el padre y tambien ha sido usado para desactivar objetos de la animacion en OnAnimationEnd()
	public GameObject textos;
	//tiempo de espera para que no aparezca de sopeton
	public float tiempoEspera = 0.4f;
	//actualiza el objeto, necesita s√≥lo actualizarse si el jugador ha tocado la pantalla y si ha pasado ese minimo de tiempo, con que eso pase y ha ganado pues desaparece del todo
	public virtual void Update (){
		// Once the ball has been in flight longer than tiempoEspera, the hint is shown and Play is
		// called every frame.
		if(player.bolaLanzada&& !(Time.time-player.tiempoInicioBolaLanza<=tiempoEspera)){
			renderer.enabled=true;
			animation.Play();
			textos.SetActiveRecursively(true);
		}
		if(game.victoriaAlgunaVez){
			Destruir();
		}
	}

	public virtual void Destruir (){
		// Destroys the parent object, so this object must have a parent.
		Destroy(transform.parent.gameObject);
	}

	//no tiene
	public virtual void Main (){}
}
