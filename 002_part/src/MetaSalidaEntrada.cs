using UnityEngine;
using System;

[System.Serializable]
//clase auxiliar de gestion de la meta
public class MetaSalidaEntrada: MonoBehaviour
{
	//si ya ha pasado por las entradas de la meta
	public bool pasado=false;
	
	//poner pasado a true si alguna vez pasa por dentro y luego por debajo
	public virtual void OnTriggerEnter (Collider collider){
		// pasado is true only while the ball is inside this trigger.
		if(collider.gameObject.tag=="Player"){
			pasado=true;
		}
		
	}
	//quitar pasado
	public virtual void OnTriggerExit (Collider collider){
		if(collider.gameObject.tag=="Player"){
			pasado=false;
		}
		
	}
//no tiene
		public virtual void Main (){}
}
