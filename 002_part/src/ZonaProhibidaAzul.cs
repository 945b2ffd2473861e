using UnityEngine;
using System;

[System.Serializable]
//clase principal de la zona prohibida, basdante auxiliar en componentes
public class ZonaProhibidaAzul: MonoBehaviour
{
	//necesita comunicarse con el input manager para mirar cuando lo toca y el objeto player para ver si la pelota est√° ya lanzada
	public InputManager input;
	public Player player;
	//objeto auxiliar
	private GameObject ob;
	//indice variable temporals
	private int index;
	public virtual void Start (){
	}

	//por cada frame, mirar si se pulsa al mismo tiempo figura movible y esta zona para invocar a un objeto especifico
	public virtual void Update (){
		// The collider and renderer stay on only while a FiguraMovible is held and the ball is not
		// launched. In every other case they are switched off each frame.
		if(input.isPulsado()&&!player.bolaLanzada){//primero combprobar que hay algun toque en esta situ
			index=input.GetObjetoPulsado("FiguraMovible");//tag que existe ya en unity (pasa de los tags de la futura figuraMantenible
			if(index!=-1){
				//si lo hace entonces se activan los objetos para detectar la superficie inclinada donde mover la figura
				collider.enabled=true;
				if(renderer!=null)
				renderer.enabled=true;
			}else{
				collider.enabled=false;
				if(renderer!=null)
				renderer.enabled=false;
			}
		}else{
			collider.enabled=false;
			if(renderer!=null)
			renderer.enabled=false;
		}
	}

	//no tiene
	public virtual void Main (){}
}
