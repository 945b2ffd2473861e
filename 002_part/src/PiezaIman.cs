/*
 * Draws a magnet's field as up to eight animated UI sprites around its parent and, while the
 * player ball is inside its trigger after launch, pushes that ball along the line to the parent on
 * each physics step. OnTriggerEnter caches the player and sets campoActivo, OnTriggerExit clears
 * it, and FixedUpdate applies the force. FixedUpdate also removes the sprites once the parent's
 * rigidbody stops being kinematic, then rebuilds them at the new screen position once it is
 * kinematic again. rayitosActivos chooses which sprites exist and needs at least eight entries.
 */
using System;
using UnityEngine;



[System.Serializable]
public partial class PiezaIman : MonoBehaviour
{
	private GameObject player;
	private Player playerScript;
	private Vector2 direccion;
	public bool campoActivo;
	/// <summary>
	/// Signed strength: a positive value pulls the ball toward the parent, a negative one pushes it
	/// away, and zero or below also selects the repel frames in CrearSprites.
	/// </summary>
	public float intensidad = 2;
	private Vector2 posicionWorldScreen;
	/// <summary>
	/// Slot i holds a sprite only when rayitosActivos[i] is true; the other slots stay null, so
	/// every loop checks that flag first.
	/// </summary>
	private UISprite[] rayitos;
	private UISpriteAnimation[] anima;
	
	
	private GameObject imanPadre;
	/// <summary>
	/// Screen offsets that CrearSprites uses to spread the sprites around the parent's screen
	/// point.
	/// </summary>
	private float margenX = 8;
	private float margenY=10;
	private float velCampo = 0.05f;
	public bool[] rayitosActivos;
	/// <summary>
	/// True while the sprites are removed because the parent body is moving; it makes the removal
	/// and the rebuild each run once per switch.
	/// </summary>
	private bool cambiarPosicionSprites;
	
	/// <summary>
	/// CrearSprites changes this to "repel", and nothing sets it back.
	/// </summary>
	private String prefijo = "atrac";
	
	
public virtual void  Start (){
		// CrearSprites reads the parent's scale, so this must be set before it runs.
		imanPadre = transform.parent.gameObject;
		rayitos = new UISprite[8];
		anima = new UISpriteAnimation[8];
		CrearSprites();
		
	}
	
public virtual void  FixedUpdate (){
		// The force applies only after playerScript.bolaLanzada is true, even while the ball is
		// inside the field.
		if (campoActivo &&  player!=null && playerScript.bolaLanzada)
			CalculosAtraccionRepulsion();
		// The sprites sit at fixed screen points, so they are removed rather than left behind
		// while the parent moves.
		if (transform.parent.rigidbody!=null && !transform.parent.rigidbody.isKinematic && !cambiarPosicionSprites){
			DestroySprites();
			cambiarPosicionSprites = true;
		}	
		if (transform.parent.rigidbody!=null && transform.parent.rigidbody.isKinematic && cambiarPosicionSprites){
			cambiarPosicionSprites = false;
			CrearSprites();
	
		}
	
}
	
private void  CalculosAtraccionRepulsion (){
		// Unit vector from the ball to the parent. Example: ball at (0,0,0), parent at (0,3,0) and
		// intensidad 2 give a force of (0,2,0) toward the parent; intensidad -2 gives (0,-2,0),
		// away from it.
		direccion = (transform.parent.gameObject.transform.position-player.transform.position).normalized;
		player.rigidbody.AddForce(direccion*intensidad);
	
}

	public virtual void OnTriggerEnter (Collider c){
		if (c.gameObject.tag == "Player")
			{
				campoActivo=true;
				// The first player to enter is cached; later entries only set campoActivo again.
				if(player==null)
				{player=c.gameObject;
				playerScript = (Player)player.GetComponent(typeof(Player));
				}
			
			}
	}
	public virtual void OnTriggerExit (Collider c){
		if (c.gameObject.tag == "Player")
			campoActivo=false;
	
	}
	
	
	
	
	public virtual void  OnEnable (){
		campoActivo = false;
		// Unity calls OnEnable before Start on first activation, so rayitos is still null then and
		// Start builds the sprites instead.
		if (rayitos == null)
			return;
		
		int i =0;
		// On re-enable the old sprites are destroyed and rebuilt at the parent's current screen
		// position.
		foreach ( UISprite sprite in rayitos){
			if (rayitosActivos[i] == true)
				sprite.destroy();
			i = i + 1; 
		}
		CrearSprites ();
		
	}
	
	/// <summary>
	/// The sprites are only hidden here; OnEnable later destroys and rebuilds them.
	/// </summary>
	public virtual void  OnDisable (){
		int i =0;
		foreach ( UISprite sprite in rayitos){
			if (rayitosActivos[i] == true)
				sprite.hidden = true;
			i = i + 1; 
		}
		
	}
	
public virtual void  CrearSprites (){
	if(!(intensidad>0))
		prefijo = "repel";
	

	// WorldToScreenPoint measures y up from the bottom; each position below subtracts
	// Screen.height from it, so on a 480 tall screen a parent at y 300 gives values near -180.
	posicionWorldScreen = Camera.main.WorldToScreenPoint (transform.parent.position);
	if ( rayitosActivos[0]){
	
	//primer rayito arriba:
	rayitos[0] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	// The frames run 1 to 5 and back down to 2, so the looped animation swings back and forth
	// instead of jumping from frame 5 to frame 1.
	anima[0] = rayitos[0].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[0].SetLoop(true);
	 // Example: parent at screen (200,300), height 480 and y scale 2 give (200-8, 300-480-3-1) =
	 // (192,-184).
	 rayitos[0].position = new Vector2 (posicionWorldScreen.x-margenX,posicionWorldScreen.y-Screen.height-(margenY*0.3f)-(imanPadre.transform.localScale.y/2));
	 rayitos[0].centerize();
	 // The slots turn by 180, 120, 210, 90, -90, 0, 30 and -30 degrees about z.
	 rayitos[0].eulerAngles = new Vector3(0,0,180);
	 rayitos[0].playSpriteAnimation("anim",0);
	}
	//segundo rayito arriba diagonal
	if (rayitosActivos[1]){
	rayitos[1] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	anima[1] = rayitos[1].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[1].SetLoop(true);
	 rayitos[1].position = new Vector2 (posicionWorldScreen.x-(margenX*2.5f)-(imanPadre.transform.localScale.x/2),posicionWorldScreen.y-Screen.height-(margenY*2.2f)-(imanPadre.transform.localScale.y/2));
	 
	 rayitos[1].eulerAngles = new Vector3(0,0,120);
	 rayitos[1].playSpriteAnimation("anim",0);
	}
	//tercer rayito arriba diagonal
	if (rayitosActivos[2]){
	rayitos[2] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	anima[2] = rayitos[2].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[2].SetLoop(true);
	 rayitos[2].position = new Vector2 (posicionWorldScreen.x-(margenX*-0.1f)+(imanPadre.transform.localScale.x/2),posicionWorldScreen.y-Screen.height-(margenY*0.1f)-(imanPadre.transform.localScale.y/2));
	 rayitos[2].centerize();
	 rayitos[2].eulerAngles = new Vector3(0,0,210);
	 rayitos[2].playSpriteAnimation("anim",0);
	}
	//rayito abajo izq
	if (rayitosActivos[3]){
	rayitos[3] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	anima[3] = rayitos[3].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[3].SetLoop(true);
	 rayitos[3].position = new Vector2 (posicionWorldScreen.x-(margenX*3.5f)-(imanPadre.transform.localScale.x/2),posicionWorldScreen.y-Screen.height-(margenY));
	 rayitos[3].eulerAngles = new Vector3(0,0,90);
	 rayitos[3].playSpriteAnimation("anim",0);
	}
	//rayito abajo der
	if (rayitosActivos[4]){
	rayitos[4] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	anima[4] = rayitos[4].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[4].SetLoop(true);
	 // Here the margin sits inside the parentheses, so it is added: y - (Screen.height - 10/3)
	 // equals y - Screen.height + 3.33.
	 rayitos[4].position = new Vector2 (posicionWorldScreen.x+(margenX*3.5f)+(imanPadre.transform.localScale.x/2),posicionWorldScreen.y-(Screen.height-(margenY/3)));
	 rayitos[4].eulerAngles = new Vector3(0,0,-90);
	 rayitos[4].playSpriteAnimation("anim",0);
	}
	//primer abajo
	if (rayitosActivos[5]){
	rayitos[5] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	anima[5] = rayitos[5].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[5].SetLoop(true);
	 rayitos[5].position = new Vector2 (posicionWorldScreen.x-(margenX),posicionWorldScreen.y-(Screen.height-(margenY*2.5f)-(imanPadre.transform.localScale.y/2)));
	 rayitos[5].playSpriteAnimation("anim",0);
	}
	//rayito abajo diagonal 1
	if (rayitosActivos[6]){
	rayitos[6] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	anima[6] = rayitos[6].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[6].SetLoop(true);
	 rayitos[6].position = new Vector2 (posicionWorldScreen.x-(margenX*2.5f)-(imanPadre.transform.localScale.x/2),posicionWorldScreen.y-(Screen.height-(margenY*1.5f)-(imanPadre.transform.localScale.y/2))	);
	 
	 rayitos[6].eulerAngles = new Vector3(0,0,30);
	 rayitos[6].playSpriteAnimation("anim",0);
	}
	//rayito abajo diagona 2
	if (rayitosActivos[7]){
	rayitos[7] = UI.firstToolkit.addSprite("iman_"+prefijo+"_sprite_1.png",0,0,0);
	anima[7] = rayitos[7].addSpriteAnimation("anim",velCampo,new String[]{"iman_"+prefijo+"_sprite_1.png","iman_"+prefijo+"_sprite_2.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_5.png","iman_"+prefijo+"_sprite_4.png","iman_"+prefijo+"_sprite_3.png","iman_"+prefijo+"_sprite_2.png"});
	anima[7].SetLoop(true);
	 rayitos[7].position = new Vector2 (posicionWorldScreen.x+(margenX*1)+(imanPadre.transform.localScale.x/2),posicionWorldScreen.y-(Screen.height-(margenY*2.2f)-(imanPadre.transform.localScale.y/2	)));
	 
	 rayitos[7].eulerAngles = new Vector3(0,0,-30);
	 rayitos[7].playSpriteAnimation("anim",0);
	}
	}
	/// <summary>
	/// Only active slots are torn down, and the array keeps their references; the
	/// cambiarPosicionSprites flag stops FixedUpdate from calling this twice in a row.
	/// </summary>
	void DestroySprites(){
	for (int i =0; i < rayitos.Length; i++)
	if (rayitosActivos[i]){
	rayitos[i].hidden = true;
	anima[i].stop();
	anima[i].SetLoop(false);
	
	rayitos[i].destroy();
	}
	}
}
