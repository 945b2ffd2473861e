using UnityEngine;
using System;

[System.Serializable]
//clase para las primeras escenas del juego que necesitan el audioListener del juego principal
public class SoloMusica: MonoBehaviour
{
	//objeto del audioListener para desactivarlo y activarlo dependiendo del estado en OptionScreen y en la primera escena
	public AudioListener audioListener;

	//para el sonido
	public virtual void Awake(){
		
		// Reads a static flag from GuiMenuInicial. Muting pauses and zeroes the global listener,
		// which silences all audio.
		if(!GuiMenuInicial.sonidoActivo){
			
			AudioListener.pause=(true);
			AudioListener.volume=(0);
			
		}else{
			
			AudioListener.volume=(1);
			AudioListener.pause=(false);
			
			
		}
	}

	//no tiene
	public virtual void Main (){}
}
