/*
 * Animates the material's texture offset through frames, timed from timeInicial.
 */
using UnityEngine;

[System.Serializable]
public class SpriteMaterial : MonoBehaviour {
		
		public Vector2[] frames;
		public float framesPorSegundo;
		public int index;
		public bool ciclo;
		public bool desactivarTrasCiclo;
		
		public float timeInicial;


		public SpriteMaterial(){
			framesPorSegundo =10;	
		}
		
		// Update is called once per frame
	
		public virtual void Update ()
		{
			index = (int)((Time.time - timeInicial) * framesPorSegundo);
			// For example, 2.5 s at 10 per second is 25; with 4 frames, index becomes 1.
			index %= frames.Length;
			   transform.renderer.material.mainTextureOffset = frames[index];
			if(index == (frames.Length-1))ciclo=true;else ciclo=false;
			// Deactivates only while the last frame shows.
			if(desactivarTrasCiclo && ciclo)transform.gameObject.active = false;
		}
}
