/*
 * On a Player collision, pushes the Player's rigidbody with an explosion force, plays a sound and
 * shows a UI explosion sprite at this object's edge facing the Player. Start must run first to
 * create the hidden sprite and its animation; FixedUpdate hides the sprite whenever that animation
 * is not playing.
 */
using UnityEngine;
[System.Serializable]
public class PiezaExplosiva : MonoBehaviour {
	public float poder;
	public float radio;
	public bool padre;
	public AudioClip audioExplosion;
	private Vector2 posicionWorldScreen;
	private Vector2 direccion;
	private UISprite explosion;
	private UISpriteAnimation anima;
	private float margenX;
	private float margenY;
	private float velCampo;
	private Vector2 sizeSprite;
	
	 public PiezaExplosiva(){
		poder = 120000;
		radio = 50;
		margenX = 8;
		margenY = 10;
		velCampo = 0.05f;
		sizeSprite = new Vector2 ((float)58.5000, (float)58.5000);
	}	
	
	// Use this for initialization
	public virtual void Start () {
		explosion= UI.firstToolkit.addSprite("explosion_sprite_9.png",0,0,0);
		anima=explosion.addSpriteAnimation("anim",velCampo,new string[]{"explosion_sprite_9.png","explosion_sprite_1.png","explosion_sprite_2.png","explosion_sprite_3.png","explosion_sprite_4.png","explosion_sprite_5.png","explosion_sprite_6.png","explosion_sprite_7.png","explosion_sprite_8.png"});
		explosion.hidden=true;
	}
	 
	public virtual void FixedUpdate(){
		if(!anima.isPlaying)explosion.hidden=true;
	}
	 public virtual void OnCollisionEnter(Collision collider)
	{
	
                          if (collider.gameObject.tag == "Player") {
							 direccion=(new Vector2(transform.position.x,transform.position.y) - new Vector2(collider.gameObject.transform.position.x,collider.gameObject.transform.position.y)).normalized;
						 // The edge point is half the x scale (the parent's if padre) back from
						 // the centre toward the Player; a scale of 2 puts it one unit away.
						 if(padre)direccion=new Vector2(transform.position.x,transform.position.y) - (direccion *  (transform.parent.localScale.x/2));
			else direccion=new Vector2(transform.position.x,transform.position.y) - (direccion * (transform.localScale.x/2));
							 posicionWorldScreen= Camera.main.WorldToScreenPoint(direccion);
							explosion.hidden=false;
							
							 if(!anima.isPlaying)explosion.playSpriteAnimation("anim",0);
							 // For example, screen point (500, 300) on a 640-high screen gives y
							 // -340, then sprite position (441.5, -281.5) after the size offsets.
							 posicionWorldScreen.y=posicionWorldScreen.y-Screen.height;
							 explosion.position=new Vector2( (posicionWorldScreen.x - sizeSprite.x),(posicionWorldScreen.y + sizeSprite.y));
                             collider.gameObject.rigidbody.AddExplosionForce(poder, transform.position, radio, 3.0f);
							 Camera.main.audio.PlayOneShot(audioExplosion);
		}
	}
	public virtual void OnDisable(){
		explosion.hidden=true;
	}
}
