/*
 * Holds an arrow object and an input reference, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class Rotacion : MonoBehaviour {

	public GameObject flecha;
	public InputManager input;	


	public virtual void Start () {
	
	}
	
	public virtual void Main () {
	}
}
