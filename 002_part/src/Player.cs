using UnityEngine;
using System;

/// <summary>
/// Ball controller. While the ball is held it draws an aim arrow and a power bar. On release it
/// pushes the ball opposite to the drag, and it resets the ball when it stops or leaves the play
/// area.
/// </summary>
[System.Serializable]
//Clase /*Player*/
public class Player: MonoBehaviour
{
	public InputManager input;
	public GuiManager gui;
	public GameManager game;
	public bool lanzarBola;
	public bool bolaLanzada=false;
	public float tiempoInicioBolaLanza;
	public int fuerzaLanzamiento=400;
	public int caparFuerzaMaxima=40000;
	public int fuerzaAplicar;
	
	public Vector3 posicionInicio=new Vector3(0,0,-1);
	public Vector3 escalaInicio;

	public GameObject flecha;
	public GameObject fuerzaLinea;
	public AudioClip audioChoque;
	public AudioClip[] audioLanzamiento;
	

	private int indexAudioLanzamiento=0;

	private Vector2 extraDistancia;
	private Vector2 minimoDistanciaComputable;
	private int maximoDistanciaComputable=200;
	private int distanciaActual;
	private Vector2 vectorDireccion;
	private Vector3 posicionMundoClick;
	private Vector3 posicionRaton;
	private Vector2 posicionRaton2D;
	private Vector2 posicionFlecha2D;
	private Vector2 vectorHaciaRaton;
	private Vector2 vectorUnitarioHaciaRaton;
	private Quaternion newRotation;
	private bool nextFrame=false;
	private int contadorFrames=0;
	private bool restaurarPosicionConPocoMovimiento=true;
	private int maxVel=1700;

	private PhysicMaterial materialFisico;
	private LineRenderer lineRenderer;
	private float tiempoInicio;
	private float ultimoTimeLinea;
	private int sizeLine=2;
	private Vector2 inicioPosicionRaton;
	private Vector2 ultimaPosicionRaton;
	public int indice;
	public Vector3 vec;

	public virtual PhysicMaterial GetMaterialFisico(){
		return materialFisico;	
	}
	
	public virtual void Start ()
	{
		//pongo el tiempo a cero para el linerenderer
		tiempoInicio=Time.time;
		lineRenderer=((LineRenderer)(GetComponent(typeof(LineRenderer))));
		//inicializo la posicion y la escala para luego poder volver a ellas
		escalaInicio=this.gameObject.transform.localScale;	
		posicionInicio=this.gameObject.transform.position;
		materialFisico=this.gameObject.collider.material;
		
		//valores para inicializar el vectorRenderer	
		lineRenderer.SetPosition(0,this.transform.position);
		lineRenderer.SetPosition(1,this.transform.position);
		rigidbody.isKinematic=true;
	}
	
	public virtual void Update (){
		
		// Runs before input handling, so a reset this frame clears bolaLanzada before it is read.
		ComprobarParada();


		if(!this.gameObject.rigidbody.isKinematic){
			// Clamps the speed to maxVel and keeps the direction.
			if(this.gameObject.rigidbody.velocity.magnitude>maxVel){
				this.gameObject.rigidbody.velocity=(gameObject.rigidbody.velocity.normalized*maxVel);
			}

		}

				// Once launched, only the trail updates and touches are ignored until
				// PosicionOriginal.
				if(bolaLanzada){
					ActivarRastro();
					return;
				}
		
				if(input.isPulsado()){
					//si he pulsado alguna vez encima o muevo la pantalla y estoy encima suyo	

					indice=input.GetObjetoPulsado(this.gameObject);
		
		 			// The ball is grabbed by a touch that started on it, or by a single finger
		 			// sliding onto it. In the second case it is stored in slot 0.
		 			if(indice!=-1||(input.GetObjetoSobre()==this.gameObject && input.GetNumTouchsMismoTiempo()==1)){
						if(indice==-1){
							indice=0;
							input.SetObjetoPulsado(this.gameObject,indice);
						}

						lanzarBola=true;
						//muestro la barra de potencia
						gui.DrawPowerBar();
						//utilizar el indice
						PintarFlecha(input.LanzarRayoScreenToWorld(input.GetActualTouchPosition(indice)));
						
						ultimaPosicionRaton=input.GetActualTouchPosition(indice);
						inicioPosicionRaton=input.GetInitialTouchPosition(indice);

						return;

					}
	
				}

				// Reached on the first frame the ball is no longer held, which fires the launch.
				if(lanzarBola){
					ReiniciarRastro();
					ActivarRastro();
					gui.HidePowerBar();
					LanzarBola();
					lanzarBola=false;
					flecha.SetActiveRecursively(false);
				}else if(flecha.active){
					gui.HidePowerBar();
					flecha.SetActiveRecursively(false);
					lanzarBola=false;
				}
		
				
		
		
		
	}
	
	//funcion para re-inicializar el linerenderer pera que la trayectoria se muevan corectamente
	public virtual void ReiniciarRastro (){
		ultimoTimeLinea=Time.time-tiempoInicio;
		sizeLine=2;
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetPosition(0,this.transform.position);
		lineRenderer.SetPosition(1,this.transform.position);
	}

	public virtual void ActivarRastro (){

		// Adds a trail vertex at most every 50 ms, flattened to z=0.
		if(Time.time-tiempoInicio>ultimoTimeLinea+.050f){
			ultimoTimeLinea=Time.time-tiempoInicio;
			lineRenderer.SetVertexCount(sizeLine);
			vec=transform.position;
			vec.z=0;
			lineRenderer.SetPosition(sizeLine-1,vec);
			sizeLine++;
		}
	}
	
	//comprobar cuando se ha parado la pelota la restaura a su posicion inicial
	public virtual void ComprobarParada (){
		//para salirse de los margenes de la pantalla tambien reposicionar la pelota a los origenes de nuevo

		if(this.transform.position.y>=800||this.transform.position.y<=0||this.transform.position.x>=1100||this.transform.position.x<=-100){
			PosicionOriginal();
		}


		//nada mas empezar o parar comprueba la restauracion en una posicion con poco movimiento, aunque es discutible
		if(!restaurarPosicionConPocoMovimiento){
			return;
		}
		// After launch, the ball counts as stopped after 12 frames in a row below speed 12. The
		// reset comes on the 13th slow frame.
		if(bolaLanzada && this.gameObject.rigidbody.velocity.magnitude<12 && contadorFrames<12){
			contadorFrames++;
			return;
		}else if(bolaLanzada && this.gameObject.rigidbody.velocity.magnitude<12 && contadorFrames==12){
			PosicionOriginal();
			return;
		}else{
			contadorFrames=0;
			// nextFrame, set by PosicionOriginal, makes the body kinematic again one frame later.
			if(nextFrame){
				nextFrame=false;
				this.gameObject.rigidbody.isKinematic=true;
			}
		}
	}

	//funcion para restaurar la posiciony escala origial de la bola, se supone que es el principio de nivel pero no se comprueba
		
	public virtual void PosicionOriginal (){
		contadorFrames=0;
		nextFrame=true;
		restaurarPosicionConPocoMovimiento=true;
		bolaLanzada=false;
		lanzarBola=false;
		this.gameObject.collider.material=materialFisico;

		this.gameObject.rigidbody.isKinematic=true;
		this.gameObject.transform.position=posicionInicio;

		renderer.enabled=true;
		game.ResetearVarios();	
		//devuelvo la escala a su tama√±o base
		this.transform.localScale=escalaInicio;
	}
	
	//funcion que lanza la bola
	public virtual void LanzarBola (){
		// A release at the start point launches nothing, which also avoids normalizing a zero
		// vector.
		if(inicioPosicionRaton!=ultimaPosicionRaton){
			this.gameObject.rigidbody.isKinematic=false;
			tiempoInicioBolaLanza=Time.time;
			//calculo del vector de direccion
			posicionMundoClick=input.LanzarRayoScreenToWorld(ultimaPosicionRaton);
			posicionMundoClick.z=0;
			vectorDireccion=(gameObject.transform.position-posicionMundoClick).normalized;
			//calculo de la fuerza a aplicar con la distancia
			fuerzaAplicar= (int)((float)fuerzaLanzamiento*((float)distanciaActual*2.5f));
			//calculo de la fuerza maxima
			if(fuerzaAplicar>caparFuerzaMaxima){
				fuerzaAplicar=caparFuerzaMaxima;
			}
			//redondeo del vector
			vectorDireccion.x=(Mathf.Round(vectorDireccion.x*100f)/100f);
			vectorDireccion.y=(Mathf.Round(vectorDireccion.y*100f)/100f);
			//aplicacion de la fuerza a la pelota
			gameObject.rigidbody.AddForce(((Vector3)(vectorDireccion*(float)fuerzaAplicar)));
			bolaLanzada=true;

			Camera.main.audio.PlayOneShot(audioLanzamiento[indexAudioLanzamiento]);
			indexAudioLanzamiento++;
			if(indexAudioLanzamiento==audioLanzamiento.Length){
				indexAudioLanzamiento=0;
			}
		}
	}
	
	//funcion para pintar la flecha
	public virtual void PintarFlecha (Vector3 posicionMundoClick){
		//muestro la flecha obviamente
		flecha.SetActiveRecursively(true);
		//calculo la posicion del raton y la flecha en 2d
		posicionRaton=input.LanzarRayoScreenToWorld(input.GetActualTouchPosition(indice));
		posicionRaton2D=new Vector2(posicionRaton.x,posicionRaton.y);
		posicionFlecha2D=new Vector2(transform.position.x,transform.position.y);
		//calculo vector direccion global y el unitario de la flecha
		vectorHaciaRaton=(posicionRaton2D-posicionFlecha2D);
		// These are squared components, so they are never negative. The offset built from them
		// always points up and right, whatever the drag direction.
		vectorUnitarioHaciaRaton=new Vector2((vectorHaciaRaton.normalized.x*vectorHaciaRaton.normalized.x),(vectorHaciaRaton.normalized.y*vectorHaciaRaton.normalized.y));
		//pongo la posicion de la flecha despues de calcularla porque primero necesito cierto calculo de ello
		flecha.transform.position=transform.position+((Vector3)(vectorHaciaRaton.normalized*100));
		//giro la flecha al lado
		newRotation=Quaternion.LookRotation(transform.position-input.LanzarRayoScreenToWorld(input.GetActualTouchPosition(indice)),-Vector3.forward);
		// Zeroing x and y leaves a turn about z only. The quaternion is not renormalized.
		newRotation.x=0;
		newRotation.y=0;
		flecha.transform.rotation=newRotation;
		//calculo la distancia computable, es decir como un vector situado a la distancia de la flecha lo cual nos da una posicion sobre la cual restarle la posicion del raton para calcular la distancia exacta, y no cuando coindiduen entonces hay un error de NaN(no es un numero, es que no se pueden normalizar)
		extraDistancia=(vectorUnitarioHaciaRaton*2f);
		minimoDistanciaComputable=(new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y)+extraDistancia);
		//calculo la distancia del minimo computable con la posci√≥n del rat√≥n con valor absoluto para calcular la distancia
		distanciaActual=(int)(Mathf.Abs((posicionRaton2D-minimoDistanciaComputable).magnitude));
		if(maximoDistanciaComputable<distanciaActual){
			distanciaActual=maximoDistanciaComputable;
		}
		//como si la distancia m√°xima computable se pusiera de 100% a esta distancia, recalculando la distancia en porcentajes y tambien la fuerza calculada es directamente la distancia en %
		CalculoBarraPorcentaje();
	}
	
	
	//funcion para el calculo de la barra de distancia y por tanto de la fuerza etc
	public virtual void CalculoBarraPorcentaje (){
		
		// Integer math: a distance of 150 gives 150*100/200 = 75.
		gui.SetPorcentajePowerBar((distanciaActual*100)/maximoDistanciaComputable);

	}


	public virtual void SetRestaurarPosicionConPocoMovimiento (bool b){

		restaurarPosicionConPocoMovimiento=b;

	}

	public virtual void EscalaOriginal (){
		this.gameObject.transform.localScale=escalaInicio;
	}
	
	public virtual void OnCollisionEnter (Collision c){
		//si no colisiona contra una figura explosiva suena el choque
		if(c.gameObject.tag!="FiguraExplosiva"){
			Camera.main.audio.PlayOneShot(audioChoque);
		}
	}

	public virtual void Main (){}
}
