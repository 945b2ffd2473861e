/*
 * Places a GUITexture, or the GUIText when no texture exists, at one of nine screen anchors plus
 * pixel offsets. Awake records which of the two the object uses. ReajustarEscalado enlarges the
 * texture inset. ReajustarPosicion reads that inset's size, so scaling first makes the anchor use
 * the scaled size. Update can instead force a fullscreen resolution once.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GuiReajust: MonoBehaviour
{
	public bool modoForzarResolucion = false;
	private bool tipoTexto;
	public Vector2 forzadoResolucion = new Vector2(0,0);
	public ScreenPosition position = new ScreenPosition ();
	public int desplazamientoX = 0;
	public int desplazamientoY = 0;
	public float escalado=1f;

	public virtual void Awake(){

		// True means no GUITexture, so every later branch treats the object as a GUIText.
		tipoTexto =  (this.guiTexture == null);


	}

	public virtual void Start (){




	}

	public virtual void Update (){

		if(modoForzarResolucion){
			Screen.SetResolution(((int)(forzadoResolucion.x)),((int)(forzadoResolucion.y)),true);
			// Removing only this component stops Update from calling SetResolution again on later
			// frames.
			DestroyObject(this);
		}

	}

	public virtual void ReajustarEscalado(){

		// A factor of 1 changes nothing. Any other factor compounds on each call: two calls at 1.5
		// give 2.25.
		if(escalado==1){
			return;
		}

		if(!tipoTexto){
			Rect inset=this.guiTexture.pixelInset;
			inset.width*=escalado;
			inset.height*=escalado;
			this.guiTexture.pixelInset=inset;
			// Only the vertical offset is scaled, and truncated: 10 at 1.5 becomes 15.
			desplazamientoY=(int)(desplazamientoY*escalado);

		}



	}

	public virtual void ReajustarPosicion (){
		
		int alturaPantalla=Screen.height;
		int anchuraPantalla=Screen.width;
		int posX=0;
		int posY=0;

		// Textures subtract all or half of their size so an edge or centre meets the anchor. With
		// screen width 800 and inset width 100, Bottom_Mid gives 400-50=350. Texts use the raw
		// anchor.
		switch(position){
			case ScreenPosition.Bottom_Left:
				posX=(0);
				posY=(0);
			break;
			case ScreenPosition.Bottom_Mid:
				posX=(anchuraPantalla/2);
				posY=(0);
				if(!tipoTexto){
					posX=(int)(posX-this.guiTexture.pixelInset.width/2);
				}
			break;
			case ScreenPosition.Bottom_Right:
				posX=(anchuraPantalla);
				posY=(0);
				if(!tipoTexto){
					posX=(int)(posX-this.guiTexture.pixelInset.width);
				}
			break;	
			case ScreenPosition.Mid_Left:
				posX=(0);
				posY=(alturaPantalla/2);
				if(!tipoTexto){
					posY=(int)(posY-this.guiTexture.pixelInset.height/2);
				}
			break;
			case ScreenPosition.Mid_Mid:
				posX=(anchuraPantalla/2);
				posY=(alturaPantalla/2);
				if(!tipoTexto){
					posX=(int)(posX-this.guiTexture.pixelInset.width/2);
					posY=(int)(posY-this.guiTexture.pixelInset.height/2);
				}
			break;		
			case ScreenPosition.Mid_Right:
				posX=(anchuraPantalla);
				posY=(alturaPantalla/2);
				if(!tipoTexto){
					posX=(int)(posX-this.guiTexture.pixelInset.width);
					posY=(int)(posY-this.guiTexture.pixelInset.height/2);
				}
			break;	
			case ScreenPosition.Top_Left:
				posX=(0);
				posY=(alturaPantalla);
				if(!tipoTexto){
					posY=(int)(posY-this.guiTexture.pixelInset.height);	
				}
			break;
			case ScreenPosition.Top_Mid:
				posX=(anchuraPantalla/2);
				posY=(alturaPantalla);
				if(!tipoTexto){
					posX=(int)(posX-this.guiTexture.pixelInset.width/2);
					posY=(int)(posY-this.guiTexture.pixelInset.height);
				}
			break;	
			case ScreenPosition.Top_Right:
				posX=(anchuraPantalla);
				posY=(alturaPantalla);
				if(!tipoTexto){
					posX=(int)(posX-this.guiTexture.pixelInset.width);
					posY=(int)(posY-this.guiTexture.pixelInset.height);
				}
			break;	
		}

		if(!tipoTexto){

			posX+=desplazamientoX;
			// Rect is a struct, so it is copied, changed and assigned back.
			Rect inset=this.gameObject.guiTexture.pixelInset;
			inset.x=posX;
			this.gameObject.guiTexture.pixelInset=inset;
			posY+=desplazamientoY;
			inset=this.gameObject.guiTexture.pixelInset;
			inset.y=posY;
			this.gameObject.guiTexture.pixelInset=inset;

		}else{

			posX+=desplazamientoX;
			Vector2 offset=this.gameObject.guiText.pixelOffset;
			offset.x=posX;
			this.gameObject.guiText.pixelOffset=offset;
			posY+=desplazamientoY;
			offset=this.gameObject.guiText.pixelOffset;
			offset.y=posY;
			this.gameObject.guiText.pixelOffset=offset;

		}


	}

	public virtual void Main (){}
}
