using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Tracks up to maxMultiTouch touches per frame. Each slot keeps the object hit at touch start, the
/// start and current positions, the phase and the delta.
/// </summary>
[System.Serializable]
//Clase /*InputManager*/
public class InputManager: MonoBehaviour
{
	/// <summary>
	/// Sets the size of every per-touch array in Awake. Touches past this many in a frame are left
	/// out.
	/// </summary>
	private int maxMultiTouch = 5;
	//pulsado: boolean de si la pantalla est√° pulsada o no
	public bool pulsado;
	//objetoPulsado: objeto(se hace un array para multitouch) que esta situado bajo la posicion del dedo donde se invoc√≥ por primera vez el touch
	//posicionInicialTouch: posicion en la pantalla donde se pulso por primera vez la pantalla(para multitouch)
	//posicionActualTouch: posici√≥n actual de cada toque
	//inputPhase: estado del inputManager
	//deltaPosition: (para multitouch) posicion diferencial
	private GameObject[] objetoPulsado;
	private Vector2[] posicionInicialTouch;
	private Vector2[] posicionActualTouch;
	private InputPhase[] inputPhase;
	private Vector2[] deltaPosition;
	//numeroTouch: varible que se usar√° para invocar al objeti touch donde se encuentra el InputManager
	public int numeroTouch;
	//numTouchsMismoTiempo: n√∫mero de touchs que hay en ese frame
	//ultimoIndiceAccedido: ultimo indice al que se accedi√≥ en el array
	//touchDeGui: boolean de si el toque es en la gui(inputmanager en gui especifico)
	private int numTouchsMismoTiempo;
	private int ultimoIndiceAccedido = 0;
	public bool touchDeGui;

	private Vector2 posicionActualAnteriorTouch;
	//objetoSobre: objeto mientras se toca la pantalla(me sirve para soncronizar con el NO PULSADO y si estan el mismo, mover)
	private GameObject objetoSobre;

	public GameObject ultimoObjetoPulsado;


	//plataform: la plataforma del juego, para variaciones espec√≠ficas para un soporte concreto
	public Plataform plataform;

	//tiempoInicioPulsado: tiempo en el que empez√≥ el ultimo toque a la pantalla
	//tiempoPulsado: tiempo en el que estuvo pulsado
	//anteriorTiempoPulsado: tiempo anterior de tiempoPulsado
	//sensibilidadDoubleTouch: umbral para considerarse un dobletap
	//doubleTouch: dice si en el ultimo toque se marc√≥ doubleTouch
	private float tiempoInicioPulsado;
	private float tiempoPulsado;
	public float anteriorTiempoPulsado;
	public float sensibilidadDoubleTouch = 0.5f;

	public bool doubleTouch;
	public bool congelar;

	private int i;
	private int prevNumTouchsMismoTiempo = 1;
	private int j;

	public virtual void Awake(){
		objetoPulsado = new GameObject[maxMultiTouch];
		posicionInicialTouch = new Vector2[maxMultiTouch];
		posicionActualTouch = new Vector2[maxMultiTouch];
		inputPhase = new InputPhase[maxMultiTouch];
		deltaPosition = new Vector2[maxMultiTouch];
	}

	public virtual void Start (){
		if(Application.platform== RuntimePlatform.IPhonePlayer){
			plataform = Plataform.iPhone;
		}else if(Application.platform == RuntimePlatform.Android){
			plataform = Plataform.Android;
		}else{
			plataform = Plataform.PC;
		}	

	}

	public virtual void Update (){

		if(!congelar){
			ManejoEventos();
		}

	}
	
	
	public virtual void ManejoEventos (){

		// Slot i follows the order of Input.touches in this frame, not a finger id.
		if(Input.touchCount>0){ //comienzo de deteccion de toque
			pulsado=true;
			numTouchsMismoTiempo=Math.Min(Input.touchCount,maxMultiTouch);
			i=0;
			foreach (Touch touch in Input.touches){
				if(i==maxMultiTouch)
					break;

				//double tap?
				doubleTouch = touch.tapCount>1;

				//estado del input (began,moved,ended)
				inputPhase[i]=EquivState(touch.phase);
				//si es began calculo que objeto ha sido tocado y por tanto al que afectar√°  el gesto
				if(inputPhase[i]==InputPhase.Began){
					// The touched object is picked only on Began and stays in the slot for the
					// whole gesture. Later phases refresh only objetoSobre.
					objetoPulsado[i]=IdentificaObjetoPulsado(touch.position);
					objetoSobre=objetoPulsado[i];
					//guardo la posicion del primer toque
					posicionInicialTouch[i] = touch.position;
					tiempoInicioPulsado=Time.time;
				}else{ //si no es began (moved o ended) miro si es el mismo y si no lo es (esta encima de un objeto nuevo) cambio el objetoSobre
					objetoSobre=IdentificaObjetoPulsado(touch.position);
				}

				prevNumTouchsMismoTiempo = numTouchsMismoTiempo;

				posicionActualTouch[i] = touch.position;
				deltaPosition[i] = touch.deltaPosition;

				if(inputPhase[i]==InputPhase.Ended){
					// Compaction runs one frame later, so readers still see the ended slot during
					// this frame.
					StartCoroutine(EndState(i));
					tiempoPulsado=Time.time-tiempoInicioPulsado;
					touchDeGui=false;
				}
				i++;

				
			}
			

		}else{
			// With no touches the count drops to zero, so the GetObjetoPulsado loops find nothing.
			numTouchsMismoTiempo=0;
			pulsado=false;
			objetoSobre = null;
			doubleTouch=false;
		}
		
		
		
	}
	
	//funcion para cuando la consulta es cuantos touchs a la vez tenemos en la pantalla
	public int GetNumTouchsMismoTiempo (){
		return numTouchsMismoTiempo;
	}
	
	//funcion para el metodo Ended que lo que hace es eliminar el objeto de la lista de objetos y mover todos los demas una posicion en el array, para que no se queden huecos libres que luego cogen los touchs no terminados
	public IEnumerator EndState (int x){
		// The count is captured before yielding because ManejoEventos changes it on the next
		// frame.
		int auxNumTouchs=(int)numTouchsMismoTiempo;
		yield return null;
		// Shifts later slots down by one to fill the hole, and the last slot keeps its old value.
		// Example: with 3 touches and x=0, slot0 takes slot1 and slot1 takes slot2.
		for(int m=x;m<auxNumTouchs-1;m++){
			objetoPulsado[m]=objetoPulsado[m+1];
			posicionInicialTouch[m]=posicionInicialTouch[m+1];
            Debug.Log("WOLA " + objetoPulsado[m]);
        }
	}

	//funcion que devuelve el estado enumerado del inputManager
	public InputPhase EquivState (TouchPhase phase){
		switch(phase){
			case TouchPhase.Began:
				return InputPhase.Began;
			case TouchPhase.Moved:
				return InputPhase.Moved;
			case TouchPhase.Stationary:
				return InputPhase.Stationary;
			case TouchPhase.Ended:
				return InputPhase.Ended;
			default:
				// Canceled and any other phase count as Ended.
				return InputPhase.Ended;
			
		}
		
	}

	/// <summary>
	/// Raycasts from the main camera and returns the object under the screen point, or null when
	/// nothing is hit.
	/// </summary>
	public GameObject IdentificaObjetoPulsado (Vector2 posicion){	
		
		Ray ray = Camera.main.ScreenPointToRay(posicion);
		RaycastHit hit= new RaycastHit();
		if(Physics.Raycast(ray,out hit)){
			return hit.transform.gameObject;
		}else{
			return null;
		}
		
		
	}

	public Vector3 LanzarRayoScreenToWorld (Vector2 posicion){		

		// Uses minus the camera's z as depth, which puts the result on the z=0 plane for a camera
		// facing along +z.
		Vector3 posicion3d = new Vector3(posicion.x,posicion.y,-(Camera.main.transform.position.z));

		return Camera.main.ScreenToWorldPoint(posicion3d);

	}

	//funciones de getters
	public bool isDoubleTouch (){
		return doubleTouch;
	}

	//dice si se ha invocado alguna llamada al input en este frame
	public bool isUsed (){
		return numeroTouch!=0;
	}

	public bool isPulsado (){
		return pulsado;
	}

	//devuelve la posicion en la que se encuentra el objeto que se ha pulsado
	public int GetObjetoPulsado (GameObject gameObject){

		// Only the slots of this frame's touches are searched. The index found, or -1, is also
		// kept in ultimoIndiceAccedido.
		for(ultimoIndiceAccedido=-1,j=0;j<numTouchsMismoTiempo;j++){
			if(objetoPulsado[j]==gameObject){
				ultimoIndiceAccedido=j;
				return j;
			}
		}

		return -1;
	}

	public int GetObjetoPulsado (string tag){
		for(ultimoIndiceAccedido=-1,j=0;j<numTouchsMismoTiempo;j++){
			// Empty slots hold null, so they are skipped before CompareTag.
			if(objetoPulsado[j]!=null && objetoPulsado[j].CompareTag(tag)){
				ultimoIndiceAccedido=j;
				return j;
			}
		}

		return -1;
	}
	
	//funcion de control para este bucle
	public bool isObjectPulsado (){
		for(j=0;j<numTouchsMismoTiempo;j++){
			if(objetoPulsado[j]!=null){
				return true;
			}
		}

		return false;
	}
	
	//este no esta comprobado, es necesario control de errores en su uso
	public int GetUltimoIndiceAccedido (){
		return ultimoIndiceAccedido;
	}

	public GameObject GetObjetoSobre(){
		return objetoSobre;
	}

	//llamada poco comun, fuerza la posicion de un objeto pulsado en la posicion indica del touch indice
	public void SetObjetoPulsado (GameObject go, int indice){
		// There is no bounds check, so indice must be below maxMultiTouch.
		objetoPulsado[indice]=go;
		ultimoObjetoPulsado=go;
	}

	//getters de los atributos de inputManager

	public Vector2 GetDeltaTouchPosition (int index){
		return deltaPosition[index];
	}

	public Vector2 GetInitialTouchPosition (int index){
		return posicionInicialTouch[index];
	}	

	public Vector2 GetActualTouchPosition (int index){
		return posicionActualTouch[index];
	}
	
	public InputPhase GetInputPhase (int index){
		return inputPhase[index];
	}

	public bool isTouchDeGui (){
		return touchDeGui;
	}

	public float GetTimePulsado (){
		return tiempoPulsado;
	}

	public float GetTimeActualPulsado (){
		if(isPulsado()){
			return Time.time-tiempoInicioPulsado;
		}else{
			return -1;
		}
	}

	public int GetNum(){
		return numeroTouch;
	}


	public void SetCongelar (bool b){
		congelar=b;
	}

	public bool GetCongelar (){
		return congelar;
	}

	public virtual void Main (){}
}
