/*
 * While the Player is inside the trigger, strips the physic material from its collider and
 * restores the saved one when it leaves.
 */
using UnityEngine;
[System.Serializable]
public class MediaLuna : MonoBehaviour {
	private PhysicMaterial materialFisico;
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	public virtual void OnTriggerEnter(Collider c){
		
		if (c.gameObject.tag == "Player") {
			materialFisico = c.gameObject.collider.material;
			c.gameObject.collider.material = null;
		}
	}
	public virtual void OnTriggerExit(Collider c){
		 
		if (c.gameObject.tag == "Player") 
			c.gameObject.collider.material=materialFisico;
	}
}
