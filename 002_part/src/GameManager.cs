/*
 * Runs one level. It records the starting transforms of the player and of the padreObjetos
 * children, checks for victory once cruzoMeta is set, and restarts the player on a double tap.
 * Victory needs every ZonaObligatoria in zonasObligatoriasPasada to be marked passed. It then
 * stops the GUI timer, starts the win coroutine and resets the star. RestartPositions writes back
 * the transforms saved in Start, in the same child order.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour {
	private InputManager input;
	private GuiManager gui;
	
	
	// Datos del nivel
	public int nivel;

	
	//oro plata 
	public float[] tiemposBuenos;
	


	public GameObject player;
	public Player scriptPlayer;
	
	public GameObject meta;
	
	public GameObject padreObjetos;
	public GameObject padreVarios;
	
	public Vector3[] posiciones;
	public Quaternion[] rotaciones;
	
	
	//escenario
	public int numEscenario=1;
	
	// estrella
	public Estrella estrella;
	
	//victoria
	public bool cruzoMeta=false;
	
	public ZonaObligatoria[] zonasObligatoriasPasada;
	public bool victoria=false;
	public float victoriaTiempo;
	
	public bool estrellaCogida=false;
	
	public AudioClip audioWin1;
	public AudioClip audioWin2;
	
	
	//efecto sonido gui
	public AudioClip audioDoubleTap;
	private float tiempoAudioDoubleTap;
	
	public bool victoriaAlgunaVez=false;
	
	public virtual void Awake () {
		// The level number is the loaded scene index counted from the menu scene. For example,
		// scene 5 with a menu index of 2 gives level 3.
		nivel=Application.loadedLevel-GuiManager.EscenaMenu;
		
		//sonido doubletap
		
		audioDoubleTap =(AudioClip)Resources.Load("Audio/dobletap");
		// Starting the cooldown here means a double tap within the first second after load plays
		// no sound.
		tiempoAudioDoubleTap=Time.time;
		
		//silenciar sonido
		if(GuiMenuInicial.sonidoActivo==false){
			AudioListener.pause=true;
			AudioListener.volume=0;
		}
	}
	
	
	public virtual void Start () {
	
		Application.targetFrameRate = 60;
		// An orthographic size is half the view height, so 384 at 768 pixels high makes one world
		// unit equal one pixel.
		if(Screen.width==1024 && Screen.height==768)
			Camera.main.orthographicSize=384;
		
		input = (InputManager)GetComponent(typeof(InputManager));
		
 	 	gui=(GuiManager)GetComponent(typeof(GuiManager));
		
		// Slot 0 holds the player and slots from 1 follow the padreObjetos child order, so that
		// group can hold at most 29 children. RestartPositions reads them back in the same order.
		posiciones=new Vector3[30];
		rotaciones=new Quaternion[30];
 		posiciones[0]=player.transform.position;
   		rotaciones[0]=player.transform.localRotation;
		
		
		int i =1;
		Transform objetoTemp;
		foreach(Transform obj in padreObjetos.transform ){
			objetoTemp=obj;

			posiciones[i]=objetoTemp.position;
		    rotaciones[i]=objetoTemp.localRotation;
			
			i++;
		}
	}
	
	public virtual void Update () {

		
		// Passed zones are redrawn as not passed during this check, whatever the result. If a zone
		// is missing, cruzoMeta stays set and the check repeats every frame.
		if(cruzoMeta && victoria==false ){
			 
			victoriaTiempo=gui.GetTiempo();
			
			victoria=true;
		
			int i=0;
			
			foreach(ZonaObligatoria zona in zonasObligatoriasPasada){
					if(zona.zonaPasada==false){
						victoria=false;
					}else{
						zona.DibujoZonaSinPasada();
					}
			}
			if(victoria==true){
				
				victoriaAlgunaVez=true;
				
				// estrellaCogida is latched here, before ResetearEstrella clears the star's
				// zonaPasada.
				if(estrella.zonaPasada)
					estrellaCogida=true;
				
				SonidoGanar();
				gui.pararTimer=true;
				StartCoroutine(gui.MostrarEscenarioGanado());
				
				ResetearEstrella();
				
				victoria=false;
				cruzoMeta=false;
				
				
			}
		}
		
		
		// The restart needs no object pressed and no player animation playing. The timestamp is
		// refreshed after EfectoDobleTap, so the sound plays only if the previous double tap was
		// more than a second ago.
		if(input.isDoubleTouch() && input.isObjectPulsado()==false && player.animation.isPlaying==false){
			RestartPositionPlayer();
			
			EfectoDobleTap();
			tiempoAudioDoubleTap=Time.time;
		}
		
	}
	
	public virtual void EfectoDobleTap () {
			if(Time.time-tiempoAudioDoubleTap>1)
			Camera.main.audio.PlayOneShot(audioDoubleTap, 0.5f);
	}

	
	
	public virtual void DesactivarObjetos () {
		player.active=false;
		meta.SetActiveRecursively(false);
		
		foreach(Transform objHijoTemp in padreObjetos.transform ){
			
			objHijoTemp.gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void DesactivarVarios () {
		
		foreach(Transform varioTemp in padreVarios.transform ){
			
			varioTemp.gameObject.SetActiveRecursively(false);
		}
	}
	public virtual void ActivarVarios () {
		
		foreach(Transform varioTemp in padreVarios.transform ){
			
			varioTemp.gameObject.SetActiveRecursively(true);
		}
	}
	
	public virtual void ActivarObjetos () {
		player.active=true;
		meta.SetActiveRecursively(true);
		foreach(Transform objHijoTemp in padreObjetos.transform ){
			
			objHijoTemp.gameObject.SetActiveRecursively(true);
		}
	}
	
	public virtual void RestartPositions () {
		// Kinematic mode stops physics from moving the player while its transform is written back.
		player.rigidbody.isKinematic=true;
		
		
	
		player.transform.position=posiciones[0];
		player.transform.localRotation=rotaciones[0];
		
		((Player)player.GetComponent(typeof(Player))).bolaLanzada=false;
		
		player.transform.localScale=((Player)player.GetComponent(typeof(Player))).escalaInicio;
		player.collider.material=((Player)player.GetComponent(typeof(Player))).GetMaterialFisico();
		int i =1;
		Transform objetoTemp;
		foreach(Transform obj in padreObjetos.transform ){
			objetoTemp=obj;
		    objetoTemp.position=posiciones[i];
		    objetoTemp.localRotation=rotaciones[i];
			
			i++;
		}
		
		
	}
	public virtual void RestartPositionPlayer () {
		scriptPlayer.PosicionOriginal();
	}
	
	
	public virtual void SetFiguraPulsable (GameObject go, bool b) {
		go.active=b;
	}
	
	public virtual void ResetearVarios () {
		ResetZonasObligatorias();
		ResetearEstrella();
	}
	
	public virtual void ResetZonasObligatorias () {
		foreach(ZonaObligatoria zona in zonasObligatoriasPasada){
			zona.DibujoZonaSinPasada();;
		}
	}
	
	public virtual void ResetearEstrella () {
		estrella.DesactivarEfecto();
		estrella.ActivarEstrella();
		estrella.zonaPasada=false;
	}
	
	public virtual void SonidoGanar () {
		Camera.main.audio.PlayOneShot(audioWin1);	
		Camera.main.audio.PlayOneShot(audioWin2);	
	}
	
	public virtual void Main () {
	}
}
