/*
 * Moves the object back and forth between its start position and posicionFinal, taking
 * segundosMoverse seconds per leg, and spins it by rotar every frame. The time for each leg is
 * counted from tiempo, minus tiempoDesactivoRestar. OnDisable and OnEnable build up that total, so
 * time spent disabled does not advance the movement and the object resumes where it paused.
 */
using UnityEngine;

[System.Serializable]
public class AnimationObjects : MonoBehaviour {

	private float tiempo;
	public bool activeMovimiento=true;
	public bool loopMovimiento=true;
	private Vector3 posicionInicial;
	public Vector3 posicionFinal;
	public float segundosMoverse;
	private bool direccionIendo=true;//saber si voy hacia posicioninicial o posicionfinal
	private bool movimientoHecho=false;

	private float tiempoDesactivo;
	private float tiempoDesactivoRestar=0;
	
	
	//Rotacion
	public bool activeRotacion=true;
	public Vector3 rotar;
	private float calc;
	private Vector3 posicionPausa = new Vector3(-1,-1,-1);


	public virtual void Start () {
		posicionInicial=transform.position;
	    		posicionPausa=transform.position;
		
		tiempo=Time.time ;
	}
	
	public virtual void Update () {
		
		
		//Movimiento
		if(activeMovimiento){
			if(loopMovimiento || (!loopMovimiento && movimientoHecho==false) ){
				if(direccionIendo){
					movimientoHecho=false;
					// This is the fraction of the current leg done. For example, tiempo 10, now 11
					// and segundosMoverse 2 give 0.5, which is halfway. Lerp clamps values above
					// 1.
					calc=( (Time.time-tiempoDesactivoRestar)-tiempo )  /segundosMoverse;
					
					transform.position=Vector3.Lerp(posicionInicial,posicionFinal,calc);
					if(calc>1){
						direccionIendo=false;
						tiempo=Time.time;
						tiempoDesactivoRestar=0;
						movimientoHecho=true;
					}
				}else{
					movimientoHecho=false;
					calc=( (Time.time-tiempoDesactivoRestar)-tiempo)  /segundosMoverse;
					transform.position=Vector3.Lerp(posicionFinal,posicionInicial,calc);
					if(calc>1){
						direccionIendo=true;
						tiempo=Time.time;
						tiempoDesactivoRestar=0;
						movimientoHecho=true;
					}
				}
			}
		}
		
		
		//Rotacion
		if(activeRotacion){
			transform.Rotate(rotar);
		}
	
	}
	
	public virtual void OnDisable () {
		
		tiempoDesactivo=Time.time;
		posicionPausa=transform.position;
	}
	
	public virtual void OnEnable () {
		
		// OnEnable runs before Start on the first enable, while posicionPausa still holds this
		// marker, so no pause is counted.
		if(posicionPausa==new Vector3(-1,-1,-1)) return;
		
		tiempoDesactivoRestar=tiempoDesactivoRestar+(Time.time-tiempoDesactivo);
		transform.position=posicionPausa;
	}
	
	public virtual void Main () {
	}
}
