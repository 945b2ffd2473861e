using UnityEngine;
using System;

[System.Serializable]
//clase principal de los componentes de la meta de cada nivel, uno entre poste 1 y poste 2
public class Meta: MonoBehaviour
{
	//objetos usados en la metax
	//lineRendered para que la banda de la meta al fondo de los postes, dos postes mas el array de trayectoria de los mismos y si est√° la bola cruzada, √∫nico booleano de la clase.
	public LineRenderer lineRenderer;
	public GameObject poste1;
	public GameObject poste2;
	public bool cruzada;
	//objeto de clase MetaSalidaEntrada para las interacciones de la meta con el objeto single gameObject de la bola
	public MetaSalidaEntrada entradaMeta;
	public MetaSalidaEntrada salidaMeta;
	//objeto global de la clase
	public GameManager game;
	

	public virtual void Start (){
		lineRenderer.SetPosition(0,poste1.transform.position);
		lineRenderer.SetPosition(1,poste2.transform.position);
	}


	//funci√≥n para saber si est√° la pelota al fondo de la meta
	public virtual void OnTriggerStay (Collider collider){

		// Counts as crossed only while both the entry and exit sensors report the ball inside
		// them.
		if(collider.gameObject.tag=="Player"&&entradaMeta.pasado==true&&salidaMeta.pasado==true){
			cruzada=true;
			game.cruzoMeta=cruzada;
		}
	}

	public virtual void OnTriggerExit (Collider collider)
	{
		
		// Leaving the trigger clears the flag, so the game only ever sees the current state.
		if(collider.gameObject.tag=="Player"){
		
			cruzada=false;
			game.cruzoMeta=cruzada;
		}
	}
	//no tiene
	public virtual void Main (){}
}
