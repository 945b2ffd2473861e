using UnityEngine;
using System;

/// <summary>
/// Single persistent music player. The first instance survives scene loads and cycles through
/// canciones.
/// </summary>
[System.Serializable]
public class Musica: MonoBehaviour
{
	public static bool creado = false;
	//array de canciones
	public AudioClip[] canciones;
	//√≠ndice de la canci√≥n actual
	private int indice = 0;
	//boolean para pausar la m√∫sica
	private bool pausado = false;


	public virtual void Awake(){
		// Any later copy destroys its own object. creado stays true for the first one.
		if(creado){
			Destroy(this.gameObject);
		}
		creado = true;
	}
	
	public virtual void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	public virtual void Update ()
	{

		//si la m√∫sica est√° en pausa se para todo
		if(pausado){
			return;
		}

		//si en este frame la m√∫sica no est√° sonando se cambia la cancion seg√∫n el √≠ndice y se reproduce
		if(!this.audio.isPlaying){
			// The index advances before playing, so the first clip is canciones[1] when there are
			// two or more. It wraps to 0 at the end, and an empty array throws.
			indice++;
			if(indice==canciones.Length){
				indice=0;
			}
			this.audio.clip=canciones[indice];
			this.audio.Play();
		}
	}

	//no tiene
	public virtual void Orden ()
	{}

	//funci√≥n auxiliar no usada, pausa autom√°tica para la aplicaci√≥n
	public virtual void Pausar (){
		pausado=true;
		this.audio.Pause();
	}

	//si se quisiera reanudar  la m√∫sica manualmente
	public virtual void Despausar (){
		pausado=false;
		this.audio.Play();
		//reaudioa la escucha absolurta de TODOS los audioListener del juego, POR SI EMPIE LA CASA POR EL TEJADO Y NO ME FUNCIONA LA API DE OPTIONSMUSICAJUEGO
		AudioListener.volume=1;
	}

	//no tima funci√≥n para que no puedan a√±adirse individualmente a objetos
	public virtual void Main (){}
}
