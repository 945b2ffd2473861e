/*
 * Drives a level-select screen that shows one page of 20 level boxes (5 columns by 4 rows) out of
 * five pages, so a level's global index is its slot on the page plus indicePagina*20. Start loads
 * the unlocked-level, star and record arrays from xml, hands star data to fut, takes any page
 * index fut has stored, picks a screen mode in Plataforma, and then builds the page. The arrows
 * change indicePagina, fade everything out with OcultarTodo, and start Reconstruir, which after
 * the fade either rebuilds the page or shows a padlock with the stars needed. Choosing an open
 * level runs CambiarNivel, which fades out, shows the level number and loads that level's scene.
 * bloqueoBotones shuts out input for the length of each of these transitions.
 */
using UnityEngine;
using System.Collections;


public class GuiManagerSeleccionMenu : MonoBehaviour {

	//Constantes

	private int constanteSumarCambioNivel = 3;
	/// <summary>
	/// Static, so the page chosen here is still set when this scene is loaded again; Start can
	/// override it from fut, and DelayMenuInicio resets it to 0 when the current page is locked.
	/// </summary>
	static public int indicePagina =  0;
	/// <summary>
	/// Index of the last page, so there are five pages (0 to 4) and the level arrays are read up to
	/// index 4*20+19 = 99.
	/// </summary>
	private int maxIndicePagina = 4;
	/// <summary>
	/// Length in seconds of every fade in and fade out, and also the length of most coroutine
	/// waits, so the waits line up with the fades.
	/// </summary>
	private float tiempoHidden = 1.0f;
	
	//Variables Globales

	public XMLStarter xml;

	/// <summary>
	/// Indexed by global level index (slot + indicePagina*20); true means the level's box gets a
	/// tap handler and number digits instead of a padlock.
	/// </summary>
	public bool[] nivelesAbiertos;
	public bool[] estrellasConseguidas;
	/// <summary>
	/// Stars needed to open each page, compared against xml.totalEstrellas; a page whose entry is
	/// larger than the total is shown as a padlock and its level taps are refused.
	/// </summary>
	public int[] numEstrellasPagina;
	public AudioClip   audio1;
	public AudioClip   audio2;
	
	private UISprite cabecera;
	/// <summary>
	/// One dot per page; the dot at indicePagina uses the filled image and all the others use the
	/// empty one.
	/// </summary>
	private UISprite[] circulosPaginas;
	private UISprite candado;
	private UISprite[] estrellasNecesariasCandado;
	private UISprite cuadroEstrellasActuales;
	private UISprite[] numEstrellasActuales;
	private UISprite barra;
	private UISprite[] numEstrellasMaximas;
	private UIButton volver;
	private UIButton nextLevel;
	private UIButton prevLevel;
	/// <summary>
	/// The next arrays are indexed by slot on the page (0 to 19), not by global level, and are
	/// reused when the page changes: old entries are destroyed or repositioned before they are
	/// rebuilt.
	/// </summary>
	private UIButton[] botones;
	private UISprite[] estrellas;
	/// <summary>
	/// One record string per global level, in the forms "d.d", "dd.d" or "ddd.d"; ConstruirBotones
	/// splits it into four digit sprites.
	/// </summary>
	private string[] records;
	/// <summary>
	/// Per slot: three integer digits and one decimal digit of the record; puntoNumRecords holds
	/// the decimal point drawn between them.
	/// </summary>
	private UISprite[,] numRecords;
	private UISprite[] puntoNumRecords;
	/// <summary>
	/// Per slot, up to three digit buttons of the level number, filled from column 0; for a locked
	/// level column 0 holds the padlock button instead.
	/// </summary>
	private UIButton[,] numeros;
	private UISprite[] presentacionLevel;
	
	private UnityEngine.Vector2 extraPantalla = new UnityEngine.Vector2(0,0);
	private UnityEngine.Vector2 sizePizarra = new UnityEngine.Vector2 (960, 640);
	
	/// <summary>
	/// In mode 1 every sprite is set to half its size and every pixel offset is halved; the value
	/// stays 0 when Plataforma matches no size.
	/// </summary>
	private int pantalla;
	
	/* 0 iphone 960x640
	 * 1 iphone 480x320
	 * 2 ipad
	 * 3 iphone5
	 * */
	
	private string sufijoImagen = string.Empty;
	private string prefijoIdioma;

	/// <summary>
	/// Set when a page change or a level choice starts. Only Reconstruir clears it, so after a
	/// level is chosen input stays blocked until the scene changes.
	/// </summary>
	private bool bloqueoBotones;
	public FuturoStatic fut;
	// Use this for initialization
	public void Start () 
	{
		// The language prefix picks the localized header and "level" images.
		prefijoIdioma = Herramientas.RegionPrefijo();

		// The three reads must happen before anything is built, because ConstruirBotones and
		// ConstruirNumerosBotones index nivelesAbiertos, estrellasConseguidas and records.
		nivelesAbiertos = xml.LeerNiveles ();

		estrellasConseguidas = xml.LeerEstrellas ();

		records = xml.LeerScores ();

		SocialApi.Loguearte (
			xml.scoreTotal,
			xml.pantallasPadas,
			xml.totalEstrellas
			);

		
		
		// The star data is handed to fut before the screen is built.
		fut.SetNumEstrellasPagina (numEstrellasPagina);
		fut.SetEstrellasConseguidas(estrellasConseguidas);

		// A stored value of -1 means no page is pending. Otherwise the stored page is taken once
		// and reset to -1, so later visits use the static indicePagina.
		if (fut.GetIndicePagina () != -1) {
			indicePagina = fut.GetIndicePagina();
			fut.SetIndicePagina (-1);
		}

		// Must run before any sprite is sized or placed, since every layout branch below reads
		// pantalla.
		Plataforma ();

		// Arrays are sized for exactly 20 slots and five page dots; the build methods and
		// OcultarTodo loop over these fixed sizes.
		estrellasNecesariasCandado = new UISprite[2];
		numEstrellasMaximas = new UISprite[3];
		numEstrellasActuales = new UISprite[3];

		numRecords = new UISprite[20,4];
		puntoNumRecords = new UISprite[20];

		botones = new UIButton[20];
		estrellas = new UISprite[20];
		numeros = new UIButton[20,3];
		circulosPaginas = new UISprite[maxIndicePagina + 1];
		

		volver = UIButton.create ("volver.png", "volver.png");
		volver.onTouchDown += OnButtonMenuInicio;
		cabecera = UI.firstToolkit.addSprite (prefijoIdioma + "_select_level.png");
		// Mode 1 uses the same images at half size, and this pattern repeats for every sprite in
		// the class.
		if(pantalla == 1){
			cabecera.setSize(cabecera.width/2 ,cabecera.height/2);
			volver.setSize(volver.width/2 ,volver.height/2);
		}
		if(pantalla == 2){
			volver.positionFromTopLeft(0.12f,0.06f);
		}else if(pantalla == 3){
			volver.positionFromTopLeft(0.03f,0.091f);
		}else volver.positionFromTopLeft(0.03f,0.03f);

		int extraPantallaY = 20;
		int extraPantallaX = 26;

		if(pantalla == 2){
			extraPantallaY += 64;
		}
		if(pantalla == 1){
			extraPantallaY/=2;
			extraPantallaX/=2;
		}
		// Header top offset is 20 px, 84 in mode 2 and 10 in mode 1. It is centred horizontally:
		// on a 960 px wide screen a 400 px header starts at 480-200 = 280.
		cabecera.pixelsFromTopLeft(extraPantallaY, Screen.width/2-(int)cabecera.width/2);
		cabecera.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		nextLevel = UIButton.create("flecha_derecha.png","flecha_derecha.png"); 
		if(pantalla == 1){
			nextLevel.setSize(nextLevel.width/2 ,nextLevel.height/2);
		}
		nextLevel.onTouchDown += OnButtonEnterNextLevel;
		if(pantalla != 3){
			nextLevel.positionFromTopRight(0.4f,0.05f);
		}else nextLevel.positionFromTopRight(0.4f,0.095f);

		nextLevel.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		prevLevel = UIButton.create("flecha_izquierda.png","flecha_izquierda.png"); 
		if(pantalla == 1){
			prevLevel.setSize(prevLevel.width/2 ,prevLevel.height/2);
		}
		prevLevel.onTouchDown += OnButtonEnterPrevLevel;
		if(pantalla != 3){
			prevLevel.positionFromTopLeft(0.4f,0.05f);
		}else prevLevel.positionFromTopLeft(0.4f,0.095f);
		
		// Dots are placed left to right from 45.5% of the width in steps of 2%, so the five dots
		// sit at 0.455 to 0.535.
		float extraPosCirculoY  = 0.455f;

		// The loop bound 5 has to match the array size maxIndicePagina+1.
		for(int i = 0;i<(5);i++)
		{

			if(i == indicePagina){ circulosPaginas[i] =  UI.firstToolkit.addSprite("circulo_lleno.png"); }
			else { circulosPaginas[i] =  UI.firstToolkit.addSprite("circulo_vacio.png"); }

			if(pantalla != 2){
				circulosPaginas[i].positionFromTopLeft(0.95f,extraPosCirculoY);
			}else circulosPaginas[i].positionFromTopLeft(0.87f,extraPosCirculoY);

			circulosPaginas[i].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);

			extraPosCirculoY +=0.02f;

		}
		// On the first page the back arrow is hidden; Reconstruir unhides it once the page moves
		// away from 0.
		if(indicePagina == 0 && prevLevel!=null){
			prevLevel.hidden = true;
			prevLevel.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		}

		// ConstruirBotones must come first: ConstruirNumerosBotones places its digits and padlocks
		// from the positions of the boxes it creates.
		ConstruirBotones ();
		ConstruirNumerosBotones ();
		ConstruirTotalEstrellas ();
	}
	
	// Update is called once per frame
	public void Update () {
	
	}


	
	#region pulsarBotones
	/// <summary>
	/// Ignored during a transition or on the last page. Otherwise it moves the filled dot, locks
	/// input, advances the page, and then fades the page out so that Reconstruir can rebuild it
	/// after the fade.
	/// </summary>
	private void OnButtonEnterNextLevel(UIButton sender)
	{
		if(bloqueoBotones || indicePagina == maxIndicePagina)
			return;

		Camera.main.audio.PlayOneShot (audio2);

		// The dots are swapped before indicePagina changes, so the old index empties and the next
		// one fills.
		circulosPaginas[indicePagina].setSpriteImage("circulo_vacio.png");
		circulosPaginas[indicePagina+1].setSpriteImage("circulo_lleno.png");

		bloqueoBotones = true;



		indicePagina++;
		


		// Short pulse of the arrow: it scales to 1.25 over 0.3 s and autoreverse brings it back to
		// 1.
		UIAnimation uOut = nextLevel.scaleFromTo (0.3f, new UnityEngine.Vector3(1,1,1),new UnityEngine.Vector3(1.25f,1.25f,1), Easing.Linear.easeIn);
		uOut.autoreverse = true;

		OcultarTodo ();
		StartCoroutine(Reconstruir());
	}

	private void OnButtonEnterPrevLevel(UIButton sender)
	{
		if(bloqueoBotones || indicePagina == 0)
			return;
		
		Camera.main.audio.PlayOneShot (audio2);
		
		circulosPaginas[indicePagina].setSpriteImage("circulo_vacio.png");
		circulosPaginas[indicePagina-1].setSpriteImage("circulo_lleno.png");
		
		bloqueoBotones = true;
		
		indicePagina--;
		

		UIAnimation uOut = prevLevel.scaleFromTo (0.3f, new UnityEngine.Vector3(1,1,1),new UnityEngine.Vector3(1.25f,1.25f,1), Easing.Linear.easeIn);
		uOut.autoreverse = true;
		
		OcultarTodo ();
		StartCoroutine(Reconstruir());
	}

	/// <summary>
	/// sender.nameValue holds the slot 0 to 19, and digit buttons carry their box's slot too, so
	/// tapping the number acts like tapping the box. Any tap that reaches here while the page is
	/// locked by stars, or on a closed level, is rejected.
	/// </summary>
	private void OnButtonEnter(UIButton sender)
	{
		if (bloqueoBotones || numEstrellasPagina[indicePagina] > xml.totalEstrellas || !nivelesAbiertos[int.Parse(sender.nameValue)+indicePagina*20])
			return;

		bloqueoBotones = true;

		Camera.main.audio.PlayOneShot (audio1);
		StartCoroutine (CambiarNivel (sender));
	
	}

	/// <summary>
	/// Fades out the whole screen and pulses the chosen level's digits. After one fade it shows the
	/// "level" label with the 1-based level number, then fades that out and, after a third wait,
	/// loads the level's scene.
	/// </summary>
	public IEnumerator CambiarNivel(UIButton sender){

		
		volver.hidden = true;

		nextLevel.alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		prevLevel.alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);

		cabecera.alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		barra.alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);

		cuadroEstrellasActuales.alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		numEstrellasActuales[0].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		numEstrellasActuales[1].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		numEstrellasActuales[2].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		
		numEstrellasMaximas[0].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		numEstrellasMaximas[1].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		numEstrellasMaximas[2].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);

		for(int i = 0;i<(maxIndicePagina+1);i++)
		{
			
			circulosPaginas[i].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			
		}

		// Every slot's box, star, record and number digits fade out. Digit columns fill from 0, so
		// the inner loop stops at the first empty column.
		for(int i = 0;i<20;i++)
		{
			botones[i].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			if(estrellas[i]!=null)
				estrellas[i].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			if(numRecords[i,0]!=null)
			{
				numRecords[i,0].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				numRecords[i,1].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				numRecords[i,2].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				puntoNumRecords[i].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				numRecords[i,3].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			}
			for(int j = 0;j<3;j++)
			{
				if(numeros[i,j]!=null){
					numeros[i,j].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
					if(i == int.Parse(sender.nameValue)){
						// Turning this off before the scale pulse keeps the chosen digits from
						// moving while they grow and shrink.
						numeros[i,j].autoRefreshPositionOnScaling = false;
						UIAnimation ani = numeros[i,j].scaleFromTo (0.3f, new UnityEngine.Vector3(1,1,1),new UnityEngine.Vector3(1.25f,1.25f,1), Easing.Linear.easeIn);
						ani.autoreverse = true;
					}

				}else break;
			}
		}



		// Waits until the fade out is done before the level label appears.
		yield return new WaitForSeconds (tiempoHidden);

		presentacionLevel = new UISprite[4];


		// The level number is 1-based: slot 4 on page 1 gives 1+4+20 = 25, which is split into {2,
		// 5, -1}.
		int[] numbers = NumerosCentenaSeparados (1+int.Parse (sender.nameValue)+indicePagina*20);
		int pantallaCorridaX = 50;
		int huecoCorridaX = 10;
		if(pantalla == 1){pantallaCorridaX/=2; huecoCorridaX/=2;}

		// The label is placed left of the screen centre. The digits start pantallaCorridaX to the
		// right of centre, and each later digit goes after the widths of the earlier ones plus a
		// gap of huecoCorridaX.
		presentacionLevel [0] = UI.firstToolkit.addSprite (prefijoIdioma + "_level.png");
		if(pantalla == 1){
			presentacionLevel[0].setSize(presentacionLevel[0].width/2 ,presentacionLevel[0].height/2);
		}
		presentacionLevel[0].pixelsFromTopLeft((int)(Screen.height/2-presentacionLevel[0].height/2),(int)(Screen.width/2-presentacionLevel[0].width/2 - pantallaCorridaX/2  - huecoCorridaX*3));
		presentacionLevel[0].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);

		presentacionLevel[1] = UI.firstToolkit.addSprite(numbers[0] + "b.png");
		if(pantalla == 1){
			presentacionLevel[1].setSize(presentacionLevel[1].width/2 ,presentacionLevel[1].height/2);
		}
		presentacionLevel[1].pixelsFromTopLeft((int)(Screen.height/2-presentacionLevel[1].height/2), Screen.width/2 + pantallaCorridaX);
		presentacionLevel[1].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);

		// A -1 entry means the number has no such digit, so the second and third digit sprites
		// exist only for two- and three-digit levels.
		if (numbers[1] != -1)
		{
			presentacionLevel[2] = UI.firstToolkit.addSprite(numbers[1] + "b.png");
			if(pantalla == 1){
				presentacionLevel[2].setSize(presentacionLevel[2].width/2 ,presentacionLevel[2].height/2);
			}
			presentacionLevel[2].pixelsFromTopLeft((int)(Screen.height/2-presentacionLevel[1].height/2),(int)(Screen.width/2 + presentacionLevel[1].width + pantallaCorridaX + huecoCorridaX));
			presentacionLevel[2].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
			
			if (numbers[2] != -1)
			{
				presentacionLevel[3] = UI.firstToolkit.addSprite(numbers[2] + "b.png");
				if(pantalla == 1){
					presentacionLevel[3].setSize(presentacionLevel[3].width/2 ,presentacionLevel[3].height/2);
				}
				presentacionLevel[3].pixelsFromTopLeft((int)(Screen.height/2-presentacionLevel[1].height/2),(int)(Screen.width/2 + presentacionLevel[2].width + presentacionLevel[1].width + pantallaCorridaX + huecoCorridaX + huecoCorridaX));
				presentacionLevel[3].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
			}
		}

		// The label stays fully visible for one tiempoHidden before it fades out.
		yield return new WaitForSeconds (tiempoHidden);

		presentacionLevel [0].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		presentacionLevel [1].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		if (numbers[1] != -1)
		{
			presentacionLevel [2].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		
			if (numbers[2] != -1)
				presentacionLevel [3].alphaTo (tiempoHidden, 0, Easing.Linear.easeIn);
		}

		// The scene is loaded only after the label has finished fading.
		yield return new WaitForSeconds (tiempoHidden);

		// The scene index is 3 plus the 0-based global level, which is the shown level number plus
		// 2: level 25 (slot 4, page 1) loads scene 3+4+20 = 27.
		Application.LoadLevel(constanteSumarCambioNivel + int.Parse(sender.nameValue) + indicePagina*20);


	}
	#endregion


	#region Construccion Botones
	
	/// <summary>
	/// Lays out the 20 boxes for the current page. Open levels get a tap handler, a star if the
	/// level's star was earned, and their record drawn as digits unless the record is "999.9".
	/// Closed levels get only the box, and ConstruirNumerosBotones adds their padlock.
	/// </summary>
	private void ConstruirBotones()
	{

		// huecoY seeds the left offset and huecoX the top offset (see pixelsFromTopLeft below).
		// Base values are 151 left and 85 top; mode 2 gives 183 and 149, mode 3 gives 237 left,
		// and mode 1 halves them to 75 and 42 with gaps of 21 and 13.
		int huecoY = 151; int huecoX = 85; int extraPantallaX = 43; int extraPantallaY = 26;

		if(pantalla == 2){
			huecoY += 32;
			huecoX += 64;
		}
		if (pantalla == 3) {
			huecoY += 86;
		}
		if(pantalla == 1){
			huecoY/=2;
			huecoX/=2;
			extraPantallaX = 21;
			extraPantallaY = 13;
		}


		// itAux walks left to right within a row and is reset at the end of each row; itAux2 walks
		// down one row at a time.
		int itAux = huecoY;
		int itAux2 = huecoX;
		string[] nums = new string [4];
		
		for(int j = 0; j < 4; j++){
			for(int i = 0; i < 5; i++){

				// Boxes from the previous page are destroyed first so rebuilding does not stack
				// sprites.
				if(botones[i+j*5]!=null){botones[i+j*5].destroy();}
				botones[i+j*5] =  UIButton.create("cuadro_nivel.png","cuadro_nivel.png");

				if(pantalla == 1){
					botones[i+j*5].setSize(botones[i+j*5].width/2 ,botones[i+j*5].height/2);
				}

				// The first column stays at the base left offset; each later column moves right by
				// one box width plus the gap.
				if(i!=0)
					itAux+= extraPantallaX + (int)botones[i+j*5].width;
				// The slot is stored as text, and OnButtonEnter and CambiarNivel parse it back.
				botones[i+j*5].nameValue = ""+(i+j*5);
				botones[i+j*5].pixelsFromTopLeft(itAux2,itAux);
				botones[i+j*5].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
				
				// Only open levels receive the tap handler, so a closed box does not react even
				// before OnButtonEnter's own check.
				if(nivelesAbiertos[i+j*5+indicePagina*20]){
					botones[i+j*5].onTouchDown += OnButtonEnter;
				
					// The star sprite for a slot is created once and then only repositioned and
					// faded in on later pages.
					if(estrellasConseguidas[i+j*5+indicePagina*20]){
						if(estrellas[i+j*5] == null)
						{
							estrellas[i+j*5] = UI.firstToolkit.addSprite("estrella_miniatura.png");

						}

						var estrellaPos = (UnityEngine.Vector2)botones[i+j*5].position;
						if(pantalla == 1){
							estrellas[i+j*5].setSize(estrellas[i+j*5].width/2 ,estrellas[i+j*5].height/2);
							estrellaPos.x += 9.25f;
							estrellaPos.y -= 38.25f;
						}else{
							estrellaPos.x += 18.5f;
							estrellaPos.y -= 76.5f;
						}
						estrellas[i+j*5].position = estrellaPos;
						estrellas[i+j*5].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
					}
					// Default digits when the record string has none of the handled lengths.
					nums[0]="0";
					nums[1]="0";
					nums[2]="0";
					nums[3]="0";
					// The character at the point's position is skipped: "12.5" has length 4 and
					// gives the digits 0, 1, 2 and 5; "7.3" gives 0, 0, 7 and 3.
					if(records[i+j*5+indicePagina*20].Length == 3){
						nums[0]="0";
						nums[1]="0";
						nums[2]= records[i+j*5+indicePagina*20].Substring(0,1);
						nums[3]= records[i+j*5+indicePagina*20].Substring(2,1);
					}else if(records[i+j*5+indicePagina*20].Length == 4){
						nums[0]="0";
						nums[1]=records[i+j*5+indicePagina*20].Substring(0,1);
						nums[2]=records[i+j*5+indicePagina*20].Substring(1,1);
						nums[3]=records[i+j*5+indicePagina*20].Substring(3,1);
					}else if(records[i+j*5+indicePagina*20].Length == 5){
						nums[0]=records[i+j*5+indicePagina*20].Substring(0,1);
						nums[1]=records[i+j*5+indicePagina*20].Substring(1,1);
						nums[2]=records[i+j*5+indicePagina*20].Substring(2,1);
						nums[3]=records[i+j*5+indicePagina*20].Substring(4,1);
						// "999.9" is handled as no record: the digits are zeroed here, and the
						// check below draws nothing for it.
						if(records[i+j*5+indicePagina*20] == "999.9"){
							nums[0]="0";
							nums[1]="0";
							nums[2]="0";
							nums[3]="0";
						}
					}

					// A slot that had record sprites from an earlier page has all five destroyed
					// before new ones are made.
					if(records[i+j*5+indicePagina*20] != "999.9")
					{
						if(numRecords[i+j*5,0] != null)
						{
							numRecords[i+j*5,0].destroy();
							numRecords[i+j*5,1].destroy();
							numRecords[i+j*5,2].destroy();
							numRecords[i+j*5,3].destroy();
							puntoNumRecords[i+j*5].destroy();
						}

						// The first digit sits 37 px right of and 78.5 px below the box position
						// (half in mode 1). Each later digit is placed 12.5 px right of the
						// previous one, and the point 11.5 px right of the third digit.
						var numRecordsPos = (UnityEngine.Vector2)botones[i+j*5].position;
						numRecords[i+j*5,0] = UI.firstToolkit.addSprite(nums[0] + ".png");

						if(pantalla == 1){
							numRecords[i+j*5,0].setSize(numRecords[i+j*5,0].width/2 ,numRecords[i+j*5,0].height/2);
							numRecordsPos.x += 18.5f;
							numRecordsPos.y -= 39.25f;
						}else{
							numRecordsPos.x += 37;
							numRecordsPos.y -= 78.5f;
						}
						numRecords[i+j*5,0].position = numRecordsPos;
						numRecords[i+j*5,0].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
						numRecordsPos = (UnityEngine.Vector2)numRecords[i+j*5,0].position;
						numRecords[i+j*5,1] = UI.firstToolkit.addSprite(nums[1] + ".png");
						if(pantalla == 1){
							numRecords[i+j*5,1].setSize(numRecords[i+j*5,1].width/2 ,numRecords[i+j*5,1].height/2);
							numRecordsPos.x += 6.25f;
						}else{
							numRecordsPos.x += 12.5f;
						}
						numRecords[i+j*5,1].position = numRecordsPos;
						numRecords[i+j*5,1].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
						numRecordsPos = (UnityEngine.Vector2)numRecords[i+j*5,1].position;
						numRecords[i+j*5,2] = UI.firstToolkit.addSprite(nums[2] + ".png");
						if(pantalla == 1){
							numRecords[i+j*5,2].setSize(numRecords[i+j*5,2].width/2 ,numRecords[i+j*5,2].height/2);
							numRecordsPos.x += 6.25f;
						}else{
							numRecordsPos.x += 12.5f;
						}						
						numRecords[i+j*5,2].position = numRecordsPos;
						numRecords[i+j*5,2].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
						numRecordsPos = (UnityEngine.Vector2)numRecords[i+j*5,2].position;
						puntoNumRecords[i+j*5] = UI.firstToolkit.addSprite("punto.png");
						if(pantalla == 1){
							puntoNumRecords[i+j*5].setSize(puntoNumRecords[i+j*5].width/2 ,puntoNumRecords[i+j*5].height/2);
							numRecordsPos.x += 5.75f;
						}else{
							numRecordsPos.x += 11.5f;
						}
						puntoNumRecords[i+j*5].position = numRecordsPos;
						puntoNumRecords[i+j*5].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
						// The decimal digit is measured from the third integer digit, not from the
						// point.
						numRecordsPos = (UnityEngine.Vector2)numRecords[i+j*5,2].position;
						numRecords[i+j*5,3] = UI.firstToolkit.addSprite(nums[3] + ".png");
						if(pantalla == 1){
							numRecords[i+j*5,3].setSize(numRecords[i+j*5,3].width/2 ,numRecords[i+j*5,3].height/2);
							numRecordsPos.x += 6.25f;
						}else{
							numRecordsPos.x += 12.5f;
						}
						numRecords[i+j*5,3].position = numRecordsPos;
						numRecords[i+j*5,3].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
					}


				}

			}
			itAux = huecoY;
			// The row step uses the height of the last box in the row.
			itAux2 += extraPantallaY + (int)botones[4+j*5].height;
		}
	}
	
	/// <summary>
	/// Puts a centred padlock button on each closed level and the 1-based level number, as digit
	/// buttons, on each open level, placing both from the box positions ConstruirBotones set.
	/// </summary>
	private void ConstruirNumerosBotones()
	{
		for(int j = 0; j < 4; j++){
			for(int i = 0; i < 5; i++){

				// The padlock gets the slot in nameValue but no tap handler.
				if(!nivelesAbiertos[i+j*5+indicePagina*20]){
					if(numeros[i+j*5,0] != null)
					{
						numeros[i+j*5,0].destroy();
					}
					var posNumero = (UnityEngine.Vector2)botones[i+j*5].position;
					numeros[i+j*5,0]= UIButton.create ("candado_nivel.png", "candado_nivel.png");
					numeros[i+j*5,0].nameValue = ""+(i+j*5);

					if(pantalla == 1){
						posNumero.y += 7.5f;
						numeros[i+j*5,0].setSize(numeros[i+j*5,0].width/2 ,numeros[i+j*5,0].height/2);
					}else{
						posNumero.y += 15;
					}
					// The padlock is centred on the box: half the width difference to the right
					// and half the height difference down, after a shift of 15 px (7.5 in mode 1).
					posNumero.x += botones[i+j*5].width/2 - numeros[i+j*5,0].width/2 + 2;
					posNumero.y -= botones[i+j*5].height/2 - numeros[i+j*5,0].height/2;
					numeros[i+j*5,0].position = posNumero;
					numeros[i+j*5,0].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);

				}else{
					// The digits of the global level number go into numerosNivel, most significant
					// first, with -1 for unused entries.
					int numDigits = 1; 
					int numAux = 1+i+j*5+indicePagina*20; 
					int[] numerosNivel = new int[3]; numerosNivel[0]=-1;numerosNivel[1]=-1;numerosNivel[2]=-1;
					int numDigitsAux = 0;
					// Divides down to the leading digit: for 25 it stores 2 and ends with one more
					// place to fill; for 100 it stores 10 then 1, and the check below turns 10
					// into 1 and 0.
					while(numAux>=10){
						numerosNivel[numDigitsAux]=numAux/10;
						numAux /=10;
						numDigitsAux++;
						numDigits++;
					}
					if(numerosNivel[0]>=10){
						numerosNivel[1] = numerosNivel[0]%10;
						numerosNivel[0] = numerosNivel[0]/10;
					}
					// The last digit comes from the slot alone; because page*20 is a multiple of
					// 10, it equals the last digit of the global number (slot 4 on page 1: 5, and
					// 25 ends in 5).
					numerosNivel[numDigitsAux] = ((1+i+j*5)%10);
					numDigitsAux = 0;


					var posNumero= (UnityEngine.Vector2)botones[i+j*5].position;

					posNumero.y -= botones[i+j*5].height/2;
					// Two-digit numbers start 15 px further left and three-digit ones 30 px (half
					// in mode 1), so longer numbers stay centred.
					if(numDigits == 2){
						if(pantalla != 1)
							posNumero.x -= 15;
						else
							posNumero.x -= 7.5f;
					}
					else if(numDigits == 3){
						if(pantalla != 1)
							posNumero.x -= 30;
						else
							posNumero.x -= 15;
					}

					// Stops after three digits or at the first -1 entry.
					while(numDigitsAux != 3 && numerosNivel[numDigitsAux]!=-1)
					{

						float centenaY = posNumero.y;

						if(numeros[i+j*5,numDigitsAux]!=null){numeros[i+j*5,numDigitsAux].destroy();}

						numeros[i+j*5,numDigitsAux] = UIButton.create(numerosNivel[numDigitsAux] + "b.png",numerosNivel[numDigitsAux] + "b.png");
						numeros[i+j*5,numDigitsAux].nameValue = ""+(i+j*5);
						// Digit buttons use the same handler and slot as their box.
						numeros[i+j*5,numDigitsAux].onTouchDown += OnButtonEnter;
						if(pantalla == 1){
							numeros[i+j*5,numDigitsAux].setSize(numeros[i+j*5,numDigitsAux].width/2 ,numeros[i+j*5,numDigitsAux].height/2);

						}
						centenaY+=numeros[i+j*5,numDigitsAux].height;
						posNumero.x += botones[i+j*5].width/2 - numeros[i+j*5,numDigitsAux].width/2 + 2;
						numeros[i+j*5,numDigitsAux].position = new UnityEngine.Vector2(posNumero.x,centenaY);
						numeros[i+j*5,numDigitsAux].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);

						if(pantalla == 1){
							posNumero.x-= 5;
						}else{
							posNumero.x-= 10;
						}
						numDigitsAux++;

					}
				}
			}
		}
	}
	
	/// <summary>
	/// Fades out, without destroying, every per-slot sprite, the arrows, the header and the padlock
	/// with its two digits. The next build destroys them. The dots and the star counter are not
	/// touched.
	/// </summary>
	public void OcultarTodo()
	{
		for(int i = 0; i < 20; i++)
		{
			botones[i].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			if(estrellas[i]!=null)
				estrellas[i].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			if(numRecords[i,0]!=null)
			{
				numRecords[i,0].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				numRecords[i,1].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				numRecords[i,2].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				puntoNumRecords[i].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				numRecords[i,3].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			}
			for(int j = 0; j < 3; j++)
			{
				if(numeros[i,j]!=null)
					numeros[i,j].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
				else break;
			}
		}
		nextLevel.alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
		prevLevel.alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
		
		cabecera.alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
		// The padlock and its digits exist only after a locked page was shown, so they are faded
		// only when candado is set.
		if(candado!=null)
		{
			candado.alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			estrellasNecesariasCandado[0].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
			estrellasNecesariasCandado[1].alphaTo(tiempoHidden,0,Easing.Linear.easeIn);
		}

		

	}
	
	public IEnumerator EliminarCandado()
	{
		yield return new WaitForSeconds(tiempoHidden);

		
		if(candado!=null && numEstrellasPagina[indicePagina] <= xml.totalEstrellas)
		{
			candado.destroy();

		}
	}
	
	#endregion

	/// <summary>
	/// Draws the current star total in the top-right box as three digits, followed by a bar and the
	/// fixed digits 1, 0, 0. Each sprite after the first is placed one own width to the right of
	/// the previous one.
	/// </summary>
	public void ConstruirTotalEstrellas()
	{
		int extraPlataformaY = 20;
		int extraPlataformaX = 26;
		int extraSumarY = 0;

		
		if(pantalla == 2){
			extraSumarY = 20;
			extraPlataformaY += 64;
		}
		if (pantalla == 3) {
			extraSumarY = 64;
		}
		if(pantalla == 1){
			extraPlataformaY/=2;
			extraPlataformaX/=2;
		}


		cuadroEstrellasActuales = UI.firstToolkit.addSprite("numero_estrellas.png");
		if(pantalla == 1){
			cuadroEstrellasActuales.setSize(cuadroEstrellasActuales.width/2 ,cuadroEstrellasActuales.height/2);
		}
		cuadroEstrellasActuales.pixelsFromTopRight(extraPlataformaY,(int)cuadroEstrellasActuales.height + extraSumarY);
		cuadroEstrellasActuales.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		// The hundreds digit goes in numAux[0], the tens digit in [1] and the units digit in [2]:
		// 57 is drawn as 0, 5, 7.
		int numEstrellasAux = xml.totalEstrellas;
		int[] numAux = new int[3]; numAux[0] = 0; numAux[1] = 0;numAux[2] = 0;
		
		if(xml.totalEstrellas>=10){
			if(xml.totalEstrellas >=100){
				numAux[0]=numEstrellasAux/100;
				numEstrellasAux /=100;
			}
			if(numEstrellasAux >= 10){
				numAux[1] = numEstrellasAux/10;
			}
		}
			
		var posEstrellasActuales = (UnityEngine.Vector2)cuadroEstrellasActuales.position;
		
		// The units digit is taken from the full total.
		numAux[2] = xml.totalEstrellas%10;
		numEstrellasActuales[0] = UI.firstToolkit.addSprite(numAux[0] + ".png");
		if(pantalla == 1){
			numEstrellasActuales[0].setSize(numEstrellasActuales[0].width/2 ,numEstrellasActuales[0].height/2);
			posEstrellasActuales.x += 13.5f;
			posEstrellasActuales.y -= 6f;
		}else{
			posEstrellasActuales.x += 27;
			posEstrellasActuales.y -= 12;
		}
		numEstrellasActuales[0].position = posEstrellasActuales;
		numEstrellasActuales[0].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		numEstrellasActuales[1] = UI.firstToolkit.addSprite(numAux[1] + ".png");
		if(pantalla == 1){
			numEstrellasActuales[1].setSize(numEstrellasActuales[1].width/2 ,numEstrellasActuales[1].height/2);
		}
		// The position is moved by this sprite's own width before it is placed, and so on along
		// the row.
		posEstrellasActuales.x += numEstrellasActuales[1].width;
		numEstrellasActuales[1].position = posEstrellasActuales;
		numEstrellasActuales[1].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		numEstrellasActuales[2] = UI.firstToolkit.addSprite(numAux[2] + ".png");
		if(pantalla == 1){
			numEstrellasActuales[2].setSize(numEstrellasActuales[2].width/2 ,numEstrellasActuales[2].height/2);
		}
		posEstrellasActuales.x += numEstrellasActuales[2].width;
		numEstrellasActuales[2].position = posEstrellasActuales;
		numEstrellasActuales[2].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		barra = UI.firstToolkit.addSprite("barra.png");
		if(pantalla == 1){
			barra.setSize(barra.width/2 ,barra.height/2);
		}
		posEstrellasActuales.x += barra.width - 4;
		barra.position = posEstrellasActuales;
		barra.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		// The maximum shown is fixed by these image names and is not computed.
		numEstrellasMaximas[0] = UI.firstToolkit.addSprite("1.png");
		if(pantalla == 1){
			numEstrellasMaximas[0].setSize(numEstrellasMaximas[0].width/2 ,numEstrellasMaximas[0].height/2);
		}
		posEstrellasActuales.x += numEstrellasMaximas[0].width - 4;
		numEstrellasMaximas[0].position = posEstrellasActuales;
		numEstrellasMaximas[0].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		numEstrellasMaximas[1] = UI.firstToolkit.addSprite("0.png");
		if(pantalla == 1){
			numEstrellasMaximas[1].setSize(numEstrellasMaximas[1].width/2 ,numEstrellasMaximas[1].height/2);
		}
		posEstrellasActuales.x += numEstrellasMaximas[1].width;
		numEstrellasMaximas[1].position = posEstrellasActuales;
		numEstrellasMaximas[1].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		numEstrellasMaximas[2] = UI.firstToolkit.addSprite("0.png");
		if(pantalla == 1){
			numEstrellasMaximas[2].setSize(numEstrellasMaximas[2].width/2 ,numEstrellasMaximas[2].height/2);
		}
		posEstrellasActuales.x += numEstrellasMaximas[2].width;
		numEstrellasMaximas[2].position = posEstrellasActuales;
		numEstrellasMaximas[2].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
	}
	
	/// <summary>
	/// Back button: fades the page and the button, then returns to the previous scene after a short
	/// delay.
	/// </summary>
	public void OnButtonMenuInicio(UIButton sender)
	{

		OcultarTodo();
		volver.alphaFromTo(tiempoHidden/2,1,0f,Easing.Linear.easeIn);
		StartCoroutine(DelayMenuInicio());
	}

	public IEnumerator DelayMenuInicio()
	{

		// A locked page is not remembered: the static index goes back to 0 before leaving.
		if(numEstrellasPagina[indicePagina] > xml.totalEstrellas)
			indicePagina = 0;

		yield return new WaitForSeconds(0.7f);
		
		// Loads the scene whose index is one below the current one.
		Application.LoadLevel (Application.loadedLevel - 1);
	}
	
	/// <summary>
	/// Runs after a page change, once the fade out is done. An open page is rebuilt and loses any
	/// padlock; a locked page gets a padlock and the two-digit star requirement. The arrows and
	/// header fade back in, and input unlocks a third of tiempoHidden later.
	/// </summary>
	public IEnumerator Reconstruir(){

		yield return new WaitForSeconds(tiempoHidden);


		// The same star test as OnButtonEnter; the faded boxes of a locked page are left in place,
		// and their taps are refused there.
		if(numEstrellasPagina[indicePagina] <= xml.totalEstrellas)
		{
			ConstruirBotones();
			ConstruirNumerosBotones();

			if(candado!=null)
			{
				candado.destroy();
			}


		}else
		{
			// A padlock from an earlier locked page is destroyed with its digits before a new one
			// is drawn.
			if(candado!=null)
			{
				candado.destroy();
				estrellasNecesariasCandado[0].destroy();
				estrellasNecesariasCandado[1].destroy();
			}
			candado = UI.firstToolkit.addSprite("candado_pizarra.png");
			if(pantalla == 1){
				candado.setSize(candado.width/2 ,candado.height/2);
			}
			candado.positionFromTopLeft(0.25f,0.37f);
			candado.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
			
			// The requirement is split into tens and units: 35 gives "3" and "5", and 7 gives "0"
			// and "7".
			int aux = 0, num1 = 0, num2 = 0;
			
			aux = numEstrellasPagina[indicePagina];
			
			if(aux>=10){
				num1=aux/10;
			}
			num2 = numEstrellasPagina[indicePagina]%10;
			
			
			// The two digits sit side by side below the padlock, higher in mode 2.
			estrellasNecesariasCandado[0] = UI.firstToolkit.addSprite(num1 + ".png");
			if(pantalla == 1){
				estrellasNecesariasCandado[0].setSize(estrellasNecesariasCandado[0].width/2 ,estrellasNecesariasCandado[0].height/2);
			}
			if(pantalla == 2)
				estrellasNecesariasCandado[0].positionFromTopLeft(0.585f,0.515f);
			else
				estrellasNecesariasCandado[0].positionFromTopLeft(0.654f,0.515f);
			estrellasNecesariasCandado[0].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
			
			estrellasNecesariasCandado[1] = UI.firstToolkit.addSprite(num2 + ".png");
			if(pantalla == 1){
				estrellasNecesariasCandado[1].setSize(estrellasNecesariasCandado[1].width/2 ,estrellasNecesariasCandado[1].height/2);
			}
			if(pantalla == 2)
				estrellasNecesariasCandado[1].positionFromTopLeft(0.585f,0.525f);
			else
				estrellasNecesariasCandado[1].positionFromTopLeft(0.654f,0.525f);
			estrellasNecesariasCandado[1].alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
			
			
			
		}
		
		// The header fades back in on both branches.
		cabecera.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		
		// An arrow shows only when there is a page in its direction.
		if (indicePagina != 0) {
			prevLevel.hidden = false;
			prevLevel.alphaFromTo (tiempoHidden, 0, 1f, Easing.Linear.easeIn);
		}
		if(indicePagina!=maxIndicePagina){
			nextLevel.hidden = false;
			nextLevel.alphaFromTo(tiempoHidden,0,1f,Easing.Linear.easeIn);
		}

		// Input stays locked a little longer than the fade in.
		yield return new WaitForSeconds(tiempoHidden/3);

		bloqueoBotones = false;
	}
	/// <summary>
	/// Picks pantalla from the exact screen size: 1136x640 gives 3, 1024x768 gives 2 and sets the
	/// orthographic size to 384 (half of 768), and 480x320 gives 1.
	/// </summary>
	private void Plataforma(){
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			if(Screen.width == 1136 && Screen.height == 640){
				extraPantalla = new UnityEngine.Vector2(176,0);
				pantalla = 3;
			}else if(Screen.width == 1024 && Screen.height == 768){
				Camera.main.orthographicSize = 384;
				extraPantalla = new UnityEngine.Vector2(64,128);
				pantalla = 2;
			}else if(Screen.width == 480 && Screen.height == 320){
				pantalla = 1;
				sizePizarra.x = Screen.width;
				sizePizarra.y = Screen.height;
				sufijoImagen = "_SD";
			}
		}else{
			if(Screen.width == 1136 && Screen.height == 640){
				extraPantalla = new UnityEngine.Vector2(176,0);
				pantalla = 3;
			}else if(Screen.width == 1024 && Screen.height == 768){
				pantalla = 2;
				Camera.main.orthographicSize = 384;
				extraPantalla = new UnityEngine.Vector2(64,128);
			}else if(Screen.width == 480 && Screen.height == 320){
				pantalla = 1;
				sizePizarra.x = Screen.width;
				sizePizarra.y = Screen.height;
				sufijoImagen = "_sd";
			}else if(Screen.width == 960 && Screen.height == 640){
				// Only off iOS: 960x640 sets mode 0 explicitly and any other size asks for 960x640
				// full screen, with pantalla left at 0. On iOS an unmatched size also leaves 0.
				pantalla = 0;
			}else{
				Screen.SetResolution(960,640,true);
			}
		}
	}
	
	/// <summary>
	/// Splits a number from 1 to 999 into up to three digits, most significant first, with -1
	/// marking the places a shorter number does not use: 7 gives {7,-1,-1}, 25 gives {2,5,-1} and
	/// 123 gives {1,2,3}.
	/// </summary>
	private int[] NumerosCentenaSeparados(int numParametro)
	{
		int[] numeros = new int[3];
		
		numeros[0] = 0;
		numeros[1] = 0;
		numeros[2] = 0;
		
		// For numbers of three digits the units digit is stored first in [2] and removed; for two
		// digits [2] is -1. The tens digit then goes in [1] and the remaining digit in [0].
		if(numParametro >= 10)
		{
			if(numParametro >= 100){
				numeros[2]=numParametro % 10;
				numParametro /=10;
			}else
				numeros[2]= -1;
			
			if(numParametro>=10)
			{
				numeros[1] = numParametro %10;
				numParametro /= 10;
			}
			
			numeros[0] = numParametro %10;
		}else{
			numeros[0] = numParametro %10;
			numeros[1] = -1;
			numeros[2] = -1;
		}
		return numeros;
	}
}
