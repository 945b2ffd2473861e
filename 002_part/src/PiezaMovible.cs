/*
 * Drags a piece toward the point a player touches, using a ConstantForce and Rigidbody on this
 * object or, if it has none, on its parent. On each physics step, FixedUpdate freezes the piece
 * once the ball is launched or when no touch is on it: the force goes off, the body becomes
 * kinematic and the arrow is hidden. Otherwise MovimientoPieza turns on a force toward the touch,
 * and PintarFlecha aims the arrow.
 */
using System;
using UnityEngine;



[System.Serializable]
public partial class PiezaMovible : MonoBehaviour
{
	
	public InputManager input;
	
	
	
	public int fuerzaMovimiento = 1700;
	// se que no hace falta que sea un metodo plublico, pero para comprobar en fase de debug me viennen bien las traza de console sobre la misma variable
	public Vector3 ultimaDirecFuerza = new Vector3(0,0,0);
	
	private ConstantForce constantForceInternal;
	private Rigidbody rigidBody;
	
	private Player player;
	
	private GameObject objetoComparacion;
	
	public GameObject flecha;
	
	 
	int indice;
	public virtual void  Start (){
	// Expects a scene object named __Player that carries a Player component.
	player = (Player)GameObject.Find("__Player").GetComponent(typeof(Player));
		if(gameObject.constantForce)
		{
			
			constantForceInternal =  gameObject.constantForce;
			rigidBody = gameObject.rigidbody;
			// objetoComparacion is the object the input manager tests touches against.
			objetoComparacion = gameObject;
			
		}
		else
		{
			constantForceInternal =  transform.parent.gameObject.constantForce;
			rigidBody = transform.parent.gameObject.rigidbody;
			objetoComparacion = transform.parent.gameObject;
		}
	}
	
	
	public virtual void  FixedUpdate (){

    	if (player.bolaLanzada){
			//desactivamos los sistemas de fuerzas y fisicas
			constantForceInternal.enabled= false;
			rigidBody.rigidbody.isKinematic = true;
			flecha.active = false;
			return;
		}
		else if (input.isPulsado() && input.GetObjetoPulsado(objetoComparacion)!= -1)
   {

           indice= input.GetUltimoIndiceAccedido();

           if(indice != -1)
        	MovimientoPieza();

       
        }
     	else
		{
			//desactivamos los sistemas de fuerzas y fisicas
			constantForceInternal.enabled= false;
			rigidBody.rigidbody.isKinematic = true;
			flecha.active = false;
		}
 

}
	public virtual void  MovimientoPieza (){
		
       // A touch that has not left its start point changes nothing here.
       if ( input.GetInitialTouchPosition(indice) != input.GetActualTouchPosition(indice)){
		
		 Vector3 posicionMundoClick= input.LanzarRayoScreenToWorld(input.GetActualTouchPosition(indice));
            
            posicionMundoClick.z = 0;
            PintarFlecha(posicionMundoClick);
           
        // Piece at (0,0) and touch at (3,4) give (-0.6,-0.8); times -1700 this is a force of
        // (1020,1360), toward the touch.
        Vector3 direccionMovimiento = (gameObject.transform.position-posicionMundoClick).normalized;
        
        // Dividing by 1.1 cuts the x and y velocity by about 9% on each step that the force is
        // steered.
        if(!rigidBody.isKinematic)
        rigidBody.velocity = new Vector3 ((rigidBody.velocity.x /1.1f), (rigidBody.velocity.y/1.1f),rigidBody.velocity.z);
        constantForceInternal.force = (direccionMovimiento*-fuerzaMovimiento);
        constantForceInternal.enabled= true;
        rigidBody.isKinematic = false;
        
}
	}
	
	
	
	public virtual void  PintarFlecha (Vector3 posicionMundoClick){
	// A stationary touch leaves the arrow where it was last drawn.
	if (input.GetInputPhase(indice) == InputPhase.Stationary){
		return;
			}
	flecha.active = true;
	
	//Colocamos la flecha en la posicion de la pieza
	flecha.transform.position= gameObject.transform.position;
	
	//percepcion de 3D
	Vector3 posicion = flecha.transform.position;
	posicion.z = 55;
	flecha.transform.position = posicion;
	
	posicionMundoClick.z = 55;
	Quaternion miQua;

	miQua = Quaternion.LookRotation (flecha.transform.position - posicionMundoClick, -Vector3.forward);
	
	
	// Zeroing x and y keeps only the turn about the z axis.
	miQua.x=0;
	miQua.y=0;
	
	flecha.transform.rotation = miQua;
	
	}

}
