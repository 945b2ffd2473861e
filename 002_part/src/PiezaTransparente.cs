/*
 * While the input reports this object pressed, it becomes a trigger at alpha 0.2 and every other
 * child of the target transform is deactivated. After release it turns solid and opaque again and
 * reactivates them, once, unless the player is still inside its trigger. With no renderer of its
 * own, both the material and the child set come from the parent, so its siblings are the ones
 * hidden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PiezaTransparente : MonoBehaviour {


	public InputManager input;
	private Material materialOriginal;
	public bool bloquearVueltaColision=false;
	private Transform child;
	private Transform[] transformsChilds;
	/// <summary>
	/// This is true once the solid state has been restored, which keeps the restore branch from
	/// running on every step.
	/// </summary>
	private bool hecho=true;
	private Material material;
	private GameObject objetoComparado;
	private object transformObjetivo;
	private int indice=0;
		
	public virtual void Start () {
		
		if(!gameObject.renderer){
			material= transform.parent.gameObject.renderer.material;
			materialOriginal=material;
			objetoComparado=gameObject;
			transformObjetivo=transform.parent;
		}
		else{
			material= gameObject.renderer.material;
			objetoComparado=gameObject;
			materialOriginal=gameObject.renderer.material;
			transformObjetivo=transform;
		
		}
	}
	
	public virtual void FixedUpdate () {
		
		Transform transformH;
		Transform child;
		if((input.isPulsado() &&  input.GetObjetoPulsado(objetoComparado)!=-1 ) ) {
			gameObject.collider.isTrigger=true;
			float tempalpha=0.2f;
			Color tempColor = material.color;
			tempColor.a = tempalpha;
			material.color = tempColor;
			
			foreach(Transform transformTemp in (IEnumerable)transformObjetivo){ // transform de cada child
				transformH=(Transform)transformTemp;
				
				if(transformH.gameObject != gameObject){
					transformH.gameObject.active=false;
				}
			}
			hecho=false;
		}else if(!bloquearVueltaColision && !hecho){
			gameObject.collider.isTrigger=false;
			int alpha=1;
			Color tempColor = material.color;
			tempColor.a = alpha;
			material.color = tempColor;
			
			
			foreach(Transform transformTemp in (IEnumerable)transformObjetivo){ // transform de cada child
				child=(Transform)transformTemp;
				
				
				if(child.gameObject != gameObject){
					child.gameObject.active=true;
					
				
				}
			}
			
			hecho=true;
			
		}
	}
	
	public virtual void OnTriggerStay (Collider collider) {
		if(collider.gameObject.tag=="Player"){
			bloquearVueltaColision=true;
		}
		
	}
	
	public virtual void OnTriggerExit (Collider collider) {
		if(collider.gameObject.tag=="Player"){
			bloquearVueltaColision=false;
		}
	}
	
	/// <summary>
	/// Clearing both flags makes the first unpressed step after re-enabling restore the solid state
	/// and the children.
	/// </summary>
	public virtual void OnDisable () {
		bloquearVueltaColision=false;
		hecho=false;
	}
	
	public virtual void Main () {
	}
}
