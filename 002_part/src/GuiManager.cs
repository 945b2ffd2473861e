/*
 * Runs the in-level HUD and menus of a Unity scene built from UIToolkit sprites and buttons. Start
 * lays out a pause button and a four-digit elapsed-time display, and FixedUpdate advances that
 * display every physics step from tiempoInicio. Pressing pause deactivates the level through
 * GameManager and builds or reshows the pause menu. Its buttons fade the menu out before they
 * resume, restart, skip or load another scene. When a level is won, MostrarEscenarioGanado shows
 * the finish screen with time, rating, star, next-level digits and share buttons, and records
 * score, star and progress through XMLManager. Every layout choice reads the screen index that
 * Plataforma sets, so Start runs it before creating any sprite.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class GuiManager : MonoBehaviour {

    
    private InputManager input;
    private GameManager game;
    private XMLManager xml;
    
    //DECLARAMOS VARIABLES PARA GENERAR LA OPTION BAR PARA EL MENU
    public bool[] 	pulsadosBotones;		//PARA SABER SI SE HA PULSADO O NO UN BOTON
    /// <summary>
    /// Build index of the menu scene. Level numbers are taken as scene index minus this value, so
    /// with 2 the share texts call scene 7 level 5.
    /// </summary>
    public static int	EscenaMenu = 2;		//ESCENA DONDE ESTA EL MENU, POR SI SE CAMBIA EL NUMERO EN LA ESCENA ACTUAL
    

    //DECLARAMOS VARIABLES PARA GENERAR EL TIMER
    //////*******************************************
    public UIButton pauseButton;
    /// <summary>
    /// While true, FixedUpdate returns at once, and neither the digit sprites nor tiempoVisible
    /// change. The finished-level restart sets it back to false.
    /// </summary>
    public bool		pararTimer;
    /// <summary>
    /// Four digit sprites: index 0 is hundreds, 1 tens, 2 units and 3 tenths. The punto sprite sits
    /// between units and tenths.
    /// </summary>
    public UISprite[]timer;
    public UISprite punto;

    /// <summary>
    /// Digits last written to timer, in the same index order. The finish screen and both share
    /// texts rebuild the time from them rather than from tiempoVisible.
    /// </summary>
    public int[] 	numerosTimerReal;
    /// <summary>
    /// Time.time value that elapsed time counts from. Resume and restart move this value rather
    /// than stopping or resetting a clock.
    /// </summary>
    public float	tiempoInicio;
    private FuturoStatic futuro;
    //*************************************************
    
    private int pantalla; //INDICE DE PANTALLA : 0 IPHONE4 - 1 IPHONE3GS - 2 IPAD - 3 IPHONE5
    private UISprite powerBarBox;
    private UISprite powerBar;
    private int porcentaje;
    /// <summary>
    /// Power bar width in pixels at 100 percent. SetPorcentajePowerBar scales it.
    /// </summary>
    private int maxBarra = 216;
    
    private UIButton returnMenuButton;
    private UIButton resumeGameButton;
    private UIButton restartButton;
    private UIButton skipLevelButton;
    
    private UIButton returnMenuButtonFinishedLevel;
    private UIButton nextLevelButtonFinishedLevel;
    private UIButton restartButtonFinishedLevel;
    
    private UISprite brillant;
    /// <summary>
    /// Rating shown on the last finish screen, 0 to 3 once set. It stays -1 before the first win in
    /// the scene, so the first rating always counts as a change.
    /// </summary>
    private int tipoImagenBrillant = -1;
    private UISprite newRecordSprite;
    private UISprite[] tiempoRealizado;
    private UISprite timeSprite;
    private UISprite starSprite;
    
    /// <summary>
    /// Elapsed seconds from the last FixedUpdate, pinned at 999. GetTiempo returns it, the pause
    /// menu saves it, and the win screen rates and saves it.
    /// </summary>
    private float tiempoVisible;
    private float tiempo;
    /// <summary>
    /// Elapsed seconds at the moment the pause menu opened. The first FixedUpdate after
    /// corregirTiempoPause is set rebuilds tiempoInicio from it.
    /// </summary>
    private float forzadoTimeResta;
    private bool  corregirTiempoPause;
    
    private UISprite[] numerosNextLevel;
    private UISprite[] tutorialPause;
    
    private UISprite[] numerosActualLevel;
    
    /// <summary>
    /// Keeps whether the star was taken in the last win after game.estrellaCogida has been cleared,
    /// so the share texts can say with or without. The finished-level restart clears it.
    /// </summary>
    private bool	centinelaEstrellaCogida;
    
    public AudioClip audioBoton;
    
    
    ///////////////////////////////////TWITTER - FACEBOOK
    private UISprite textoShare;
    private UIButton botonFacebook;
    private UIButton botonTwitter;
    
    /// <summary>
    /// Each share button opens its URL at most once per scene load, because nothing in this class
    /// clears these flags after they are set.
    /// </summary>
    private bool botonFacebookPulsado;
    private bool botonTwitterPulsado;
    
    /// <summary>
    /// Rating word placed in the share texts. MenuFinishedImagenBrillant overwrites it on each win.
    /// </summary>
    private string resultadoTexto = "Excellent Game";
    private string tiempoTexto;
    private string starTexto = "without";
    
    private string textoFinal;
    
    private string texto;

	/// <summary>
	/// Comma-separated list sent, URL-escaped, as the Twitter intent's hashtags parameter.
	/// </summary>
	private string tagsTwitter = "CrosstheLine,CTL,CTLScore";
    /////////////////////////////////////////////////////

	//numLevelCalendario
	private UISprite[] 	numLevelCalendario;
	/// <summary>
	/// Digits of a level number as returned by NumerosCentenaSeparados, shared by the pause menu
	/// and the finish screen.
	/// </summary>
	private int[] 	num;
	/// <summary>
	/// Set when a three-digit level filled all three sprites, so the branch for one- and two-digit
	/// levels is skipped.
	/// </summary>
	private bool	saltar;
	
	
    // Use this for initialization
    public void Start () {
	
        // Looks the object up by absolute hierarchy path. GameObject.Find returns null when no
        // such object exists, and the GetComponent call then throws.
        futuro = (FuturoStatic)GameObject.Find("/Futuro").GetComponent(typeof(FuturoStatic));//Encuentra script

        // Integer division groups scenes into pages of 20, counted from the scene after the menu.
        // With EscenaMenu 2, scenes 3 to 22 give page 0, and scene 42 gives (42 - 3) / 20 = 1.
        FuturoStatic.indicePagina = (Application.loadedLevel - (EscenaMenu+1)) / 20;

        // Must come before any layout below, since every size and position branch reads pantalla.
        Plataforma();

        tiempoRealizado = new UISprite[5];

        numerosTimerReal = new int[4];
        // FixedUpdate subtracts this from Time.time, so the count starts from zero at scene start.
        tiempoInicio =Time.time;//Starts the timer automatically


        // All three are looked up on this same GameObject. game must be set before the level
        // digits below read game.nivel.
        input = (InputManager)gameObject.GetComponent(typeof(InputManager));
        game = (GameManager)gameObject.GetComponent(typeof(GameManager));
        xml = (XMLManager)gameObject.GetComponent(typeof(XMLManager));
       
        // The slots are filled in the order 2, 1, 0, 3 below. Each index keeps a fixed screen
        // position, so the creation order does not matter.
        timer = new UISprite[4];

        //CREAMOS EL BOTON DE PAUSE Y COLOCAMOS DONDE CORRESPONDE
        if (pantalla == 2)
            pauseButton = UIButton.create("pause_ipad.png", "pause_ipad.png", 0, 0);
        else
            pauseButton = UIButton.create("pause.png", "pause.png", 0, 0);
        
        // Layout 1 (480x320) uses the same images at half their pixel size. The same halving
        // recurs for every sprite and button in this class.
        if (pantalla == 1)
            pauseButton.setSize(pauseButton.width / 2, pauseButton.height / 2);

        // Touch down opens the pause menu. Touch up inside only clears the input manager's
        // touchDeGui flag.
        pauseButton.onTouchUpInside += OnPauseButtonExit;
        pauseButton.onTouchDown += OnPauseButtonEnter;

        // Positions are fractions of the screen measured from the top-left corner. Layout 2
        // (1024x768) and layout 3 (1136x640) each use their own offsets.
        if (pantalla == 2)
            pauseButton.positionFromTopLeft(0.011f, 0.0175f);
        else if (pantalla == 3)
            pauseButton.positionFromTopLeft(0.035f, 0.1f);
        else
            pauseButton.positionFromTopLeft(0.035f, 0.025f);


        ///////////*************************LETRAS DE CONTADOR DE TIEMPO EN PANTALLA - SE HA CREADO UNA COMPOSICION
        ////////*************************** CADA DÍGITO ES UNA IMAGEN *T*
        punto = UI.firstToolkit.addSprite("point.png", 0 , 0, 0);
        
        if(pantalla == 1)
            punto.setSize(punto.width/2,punto.height/2);

        // From the top-right edge leftwards the order is tenths (timer[3]), point, units
        // (timer[2]), tens (timer[1]) and hundreds (timer[0]), so the digits read like 123.4.
        // Layout 3 moves the whole group further from the right edge.
        if (pantalla == 3)
            punto.positionFromTopRight(0.025f, 0.098f);
        else
            punto.positionFromTopRight(0.025f, 0.04f);

        // The units slot starts with the 9 image. FixedUpdate overwrites it on its first run
        // unless pararTimer is already set.
        timer[2] = UI.firstToolkit.addSprite("9.png", 0 , 0, 0);
        if (pantalla == 1)
            timer[2].setSize(timer[2].width/2,timer[2].height/2);

        if (pantalla == 3)
            timer[2].positionFromTopRight(0.025f, 0.108f);
        else
            timer[2].positionFromTopRight(0.025f, 0.055f);
        
        timer[1] = UI.firstToolkit.addSprite("0.png", 0 , 0, 1);
        if (pantalla == 1)
            timer[1].setSize(timer[1].width/2,timer[1].height/2);

        if (pantalla == 3)
            timer[1].positionFromTopRight(0.025f, 0.123f);
        else
            timer[1].positionFromTopRight(0.025f, 0.075f);
        

        
        timer[0] = UI.firstToolkit.addSprite("0.png", 0 , 0, 1);
        if (pantalla == 1)
            timer[0].setSize(timer[0].width/2,timer[0].height/2);

        if (pantalla == 3)
            timer[0].positionFromTopRight(0.025f, 0.138f);
        else
            timer[0].positionFromTopRight(0.025f, 0.095f);
        


        timer[3] = UI.firstToolkit.addSprite("0.png", 0 , 0, 1);		
        if (pantalla == 1)
            timer[3].setSize(timer[3].width/2,timer[3].height/2);

        if (pantalla == 3)
            timer[3].positionFromTopRight(0.025f, 0.088f);
        else
            timer[3].positionFromTopRight(0.025f, 0.025f);

        // Only the 1024x768 layout builds numLevelCalendario. The same three-place padding used by
        // the pause menu and the finish screen is applied here.
        if(pantalla == 2) 
        {
            numLevelCalendario = new UISprite[3];
			// Level 7 gives num {7,-1,-1}, 42 gives {4,2,-1} and 123 gives {1,2,3}. The branches
			// below turn these into 007, 042 and 123.
			int[] num = NumerosCentenaSeparados(game.nivel);	
			
			numLevelCalendario = new UISprite[3];
			// num[2] is -1 for levels below 100, so the leading slot gets a zero image, and the
			// block after this one fills the other two slots.
			if ( num[2] == -1 )
			{
				numLevelCalendario[0] = UI.firstToolkit.addSprite("0.png",0,0,1);
				if (pantalla==1)
					numLevelCalendario[0].setSize(numLevelCalendario[0].width/2,numLevelCalendario[0].height/2);
			}
			else
			{
				numLevelCalendario[0] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
				numLevelCalendario[1] = UI.firstToolkit.addSprite(num[1]+".png",0,0,1);
				numLevelCalendario[2] = UI.firstToolkit.addSprite(num[2]+".png",0,0,1);
				if (pantalla==1)
				{
					numLevelCalendario[0].setSize(numLevelCalendario[0].width/2,numLevelCalendario[0].height/2);
					numLevelCalendario[1].setSize(numLevelCalendario[1].width/2,numLevelCalendario[1].height/2);
					numLevelCalendario[2].setSize(numLevelCalendario[2].width/2,numLevelCalendario[2].height/2);
				}
				saltar = true;
			}
			if (!saltar)
			{
				// num[1] is -1 only for a single digit, which gives two leading zeros. Otherwise
				// the two digits fill slots 1 and 2.
				if ( num[1] == -1 )
				{
					numLevelCalendario[1] = UI.firstToolkit.addSprite("0.png",0,0,1);
					numLevelCalendario[2] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
					if (pantalla==1)
					{
						numLevelCalendario[1].setSize(numLevelCalendario[1].width/2,numLevelCalendario[1].height/2);
						numLevelCalendario[2].setSize(numLevelCalendario[2].width/2,numLevelCalendario[2].height/2);
					}
				}
				else
				{	
					numLevelCalendario[1] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
					numLevelCalendario[2] = UI.firstToolkit.addSprite(num[1]+".png",0,0,1);
					if (pantalla==1)
					{
						numLevelCalendario[1].setSize(numLevelCalendario[1].width/2,numLevelCalendario[1].height/2);
						numLevelCalendario[2].setSize(numLevelCalendario[2].width/2,numLevelCalendario[2].height/2);
					}
				}
			}
			// Pixel offsets applied after the fractional placement, halved on layout 1 like the
			// sprites.
			int posY = 35;
			int posX = 10;
			if(pantalla == 1)
			{
				posY = posY/2;
				posX = posX/2;	
			}
			// Slot 0 is placed first. Each following slot starts from the previous slot's position
			// and is moved along x by that slot's width, so the digits sit edge to edge whatever
			// their image widths.
			numLevelCalendario[0].positionFromTopRight(-0.015f, 0.163f);
			MoverX(numLevelCalendario[0], -posX);
			MoverY(numLevelCalendario[0], -posY);
			numLevelCalendario[1].position = numLevelCalendario[0].position;
			MoverX(numLevelCalendario[1], numLevelCalendario[0].width);
			numLevelCalendario[2].position = numLevelCalendario[1].position;
			MoverX(numLevelCalendario[2], numLevelCalendario[1].width);
			numLevelCalendario[0].color = Color.black;
			numLevelCalendario[1].color = Color.black;
			numLevelCalendario[2].color = Color.black;
	
        }

    }

	/// <summary>
	/// Converts elapsed time into the four timer digits each physics step, after applying any
	/// pending resume correction. It writes numerosTimerReal in step with the sprites.
	/// </summary>
	public void FixedUpdate ()
	{
      
        if (pararTimer == true)
        {
            return;
        }
        
        // Set by OcultarMenuPause and OcultarMenuFinished. It moves tiempoInicio so that elapsed
        // time resumes from the value saved when the pause menu opened. Paused at 12.5 s and
        // resumed at Time.time 40, tiempoInicio becomes 27.5 and the next elapsed value is 12.5.
        if( corregirTiempoPause == true )
        {
            float tiempoAntiguo = forzadoTimeResta;
            float tiempoActual = Time.time;
            float tiempoResta = tiempoActual - tiempoAntiguo;
            
            corregirTiempoPause = false;
            tiempoInicio = tiempoResta;     
        }

        // Keeps elapsed time from going negative: a start time in the future is pulled back to
        // now, which gives zero.
        if( tiempoInicio > Time.time )
            tiempoInicio = Time.time;		//RESETEA EL TIEMPO

        tiempo = Time.time - tiempoInicio;	//calculates the time in seconds

        tiempoVisible = tiempo;
        // Past 999 s the visible time is pinned at 999, and the sprites keep their last digits,
        // since three integer places cannot show more.
        if (tiempo > 999)	//The timer stops at 999 seconds
        {
            tiempoVisible = 999;
            return;
        }
        // Digits are taken from the units upward by dividing by ten. At 123.4 s the units digit is
        // 3, then 12.34 gives tens 2, then 1.234 gives hundreds 1.
        int digit = (int)(tiempo % 10);
        tiempo = tiempo /10;
        timer[2].setSpriteImage(digit + ".png");
        numerosTimerReal[2] = digit;
          
        // Tens and hundreds are computed only while the quotient is above 1. Otherwise they are
        // written as zero in both the sprites and numerosTimerReal.
        if (tiempo > 1)			//If we can still convert the whole number...
        {
            digit = (int)(tiempo % 10);
            tiempo = tiempo /10;
            timer[1].setSpriteImage(digit + ".png");
            numerosTimerReal[1] = digit;
            if (tiempo > 1)		//If we can still convert the whole number...
            {
                digit = (int)(tiempo % 10);
                tiempo = tiempo /10;
                timer[0].setSpriteImage(digit + ".png");
                numerosTimerReal[0] = digit;
            }
            else
            {
                timer[0].setSpriteImage("0.png");
                numerosTimerReal[0] = 0;
            }
        }
        else	//if not, the higher digits are 0
        {
            timer[1].setSpriteImage("0.png");
            timer[0].setSpriteImage("0.png");
            numerosTimerReal[0] = 0;
            numerosTimerReal[1] = 0;
        }
        // Tenths come from the fractional part of the raw elapsed time: 123.47 s gives (int)(0.47
        // * 10) = 4.
        int integerTime = (int) (Time.time - tiempoInicio);
        int decs = (int)(((Time.time - tiempoInicio) - integerTime) * 10);
        digit = decs % 10;
        timer[3].setSpriteImage(digit + ".png");
        numerosTimerReal[3] = digit;

    }
    
    /// <summary>
    /// Returns the last visible elapsed time in seconds, never above 999. Right after a win it
    /// includes the 0.05 s subtraction made there, until FixedUpdate next writes it.
    /// </summary>
    public float GetTiempo()
    {
        return tiempoVisible;
    }
    
    /// <summary>
    /// Hides the HUD timer and saves the elapsed time for the later resume. On first use it builds
    /// the pause menu; afterwards it unhides and fades in the existing pieces. The caller
    /// deactivates the game objects.
    /// </summary>
    public void MostrarMenuPause()
    {
        pauseButton.hidden = true;
        punto.hidden = true;
        foreach (UISprite s in timer)
        {
            s.hidden = true;
        }

        // FixedUpdate reads this after the menu closes to restart the count from here.
        forzadoTimeResta = tiempoVisible;

        // - no hay que crearlos de nuevo cada vez que haces un pause...
        if (returnMenuButton == null)
        {
			// Reached only on the first pause of a scene, since returnMenuButton is created
			// further down and never cleared. These are pixel offsets from the screen centre for
			// the level digits. Layout 3 widens x from 10 to 17, because 17.5 is cast to int.
			int distanceY = 35;
			int distanceX = 10;
	        if(pantalla == 1)
			{
				distanceY = distanceY/2;
				distanceX = distanceX/2;	
			}
			if(pantalla == 3)
			{
				distanceX = (int)(distanceX + 7.5f);	
			}
	 			
			// saltar must be cleared before reuse, because a three-digit level in Start or an
			// earlier call leaves it set.
			saltar = false;
			num = NumerosCentenaSeparados(game.nivel);	
			
			// Same three-place padding as in Start: level 9 shows 009 and level 42 shows 042.
			numerosActualLevel = new UISprite[3];
			if ( num[2] == -1 )
			{
				numerosActualLevel[0] = UI.firstToolkit.addSprite("0.png",0,0,1);
				if (pantalla==1)
					numerosActualLevel[0].setSize(numerosActualLevel[0].width/2,numerosActualLevel[0].height/2);
			}
			else
			{
				numerosActualLevel[0] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
				numerosActualLevel[1] = UI.firstToolkit.addSprite(num[1]+".png",0,0,1);
				numerosActualLevel[2] = UI.firstToolkit.addSprite(num[2]+".png",0,0,1);
				if (pantalla==1)
				{
					numerosActualLevel[0].setSize(numerosActualLevel[0].width/2,numerosActualLevel[0].height/2);
					numerosActualLevel[1].setSize(numerosActualLevel[1].width/2,numerosActualLevel[1].height/2);
					numerosActualLevel[2].setSize(numerosActualLevel[2].width/2,numerosActualLevel[2].height/2);
				}
				saltar = true;
			}
			if (!saltar)
			{
				if ( num[1] == -1 )
				{
					numerosActualLevel[1] = UI.firstToolkit.addSprite("0.png",0,0,1);
					numerosActualLevel[2] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
					if (pantalla==1)
					{
						numerosActualLevel[1].setSize(numerosActualLevel[1].width/2,numerosActualLevel[1].height/2);
						numerosActualLevel[2].setSize(numerosActualLevel[2].width/2,numerosActualLevel[2].height/2);
					}
				}
				else
				{	
					numerosActualLevel[1] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
					numerosActualLevel[2] = UI.firstToolkit.addSprite(num[1]+".png",0,0,1);
					if (pantalla==1)
					{
						numerosActualLevel[1].setSize(numerosActualLevel[1].width/2,numerosActualLevel[1].height/2);
						numerosActualLevel[2].setSize(numerosActualLevel[2].width/2,numerosActualLevel[2].height/2);
					}
				}
			}
			// The digits are centred, moved by the offsets, and then chained edge to edge by
			// width.
			numerosActualLevel[0].positionCenter();
			MoverX(numerosActualLevel[0], -distanceX);
			MoverY(numerosActualLevel[0], -distanceY);
			numerosActualLevel[1].position = numerosActualLevel[0].position;
			MoverX(numerosActualLevel[1], numerosActualLevel[0].width); 
			numerosActualLevel[2].position = numerosActualLevel[1].position;
			MoverX(numerosActualLevel[2], numerosActualLevel[1].width); 
   
	        // UIToolkit's alphaFromTo takes the duration, then the start and end alpha, so these
	        // fade the sprites in from 0 to 1 over one second.
	        numerosActualLevel[0].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
			numerosActualLevel[1].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
			numerosActualLevel[2].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
	
            resumeGameButton = UIButton.create("resume.png", "resume.png", 0, 0);
            if (pantalla == 1)
                resumeGameButton.setSize(resumeGameButton.width / 2, resumeGameButton.height / 2);

            resumeGameButton.onTouchUpInside += OnResumeGameButtonExit;
            
            resumeGameButton.positionFromTopLeft(0.1f, 0.45f);

			// Equals (loadedLevel - EscenaMenu) / 20. At scene 42 this is 2 and the remainder is
			// 0, so skip needs numEstrellasPagina[2] stars. At scene 43 the remainder is 1 and
			// skip is offered. indice != 5 is tested before the array is indexed.
			int indice = (Application.loadedLevel+1 - EscenaMenu -1 ) / 20 ;	//Indice de la página donde estamos
			// Skip is offered on every level that is not a multiple of 20. On levels 20, 40 and so
			// on, it is offered only once the star count reaches numEstrellasPagina for the page
			// the following level is on. Level 100 has no following page, and no skip.
			if (	( ((Application.loadedLevel-EscenaMenu) % 20 != 0) 
				||	( ((Application.loadedLevel-EscenaMenu) % 20 == 0) && indice != 5 && futuro.CountEstrellasConseguidas() >= FuturoStatic.numEstrellasPagina[indice]) ) )
			{
				skipLevelButton = UIButton.create("skip_level.png", "skip_level.png", 0, 0);
				if (pantalla == 1)
					skipLevelButton.setSize(skipLevelButton.width / 2, skipLevelButton.height / 2);
				
				skipLevelButton.onTouchUpInside += OnSkipLevelButtonExit;
				
				skipLevelButton.positionFromTopLeft(0.35f, 0.45f);
				
		        skipLevelButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
			}

            returnMenuButton = UIButton.create("menu.png", "menu.png", 0, 0);
            if (pantalla == 1)
                returnMenuButton.setSize(returnMenuButton.width / 2, returnMenuButton.height / 2);

            returnMenuButton.onTouchUpInside += OnReturnMenuButtonExit;

            returnMenuButton.positionFromTopRight(0.35f, 0.15f);
                
            restartButton = UIButton.create("restart.png", "restart.png", 0, 0);
                
            if (pantalla == 1)
                restartButton.setSize(restartButton.width / 2, restartButton.height / 2);
                
            restartButton.onTouchUpInside += OnRestartButtonExit;
                
            restartButton.positionFromTopLeft(0.35f, 0.15f);


            resumeGameButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            returnMenuButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            restartButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
	        numerosActualLevel[0].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
			numerosActualLevel[1].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
			numerosActualLevel[2].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

        	//TUTORIAL EN EL PAUSE
	        TutorialMenuPause();
	
        }
        else
        {
            // Whether skip exists is decided on the first pause only. Later pauses reshow it if it
            // was created and never add it.
            if (skipLevelButton != null)
            {
                skipLevelButton.hidden = false;
                skipLevelButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            }

            // Reshowing needs both hidden = false and a new fade-in, because HideButtonMenuPause
            // left these at alpha 0 and OcultarMenuPause hid them.
            numerosActualLevel[0].hidden = false;
            numerosActualLevel[1].hidden = false;
            numerosActualLevel[2].hidden = false;

            numerosActualLevel[0].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            numerosActualLevel[1].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            numerosActualLevel[2].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

            resumeGameButton.hidden = false;
            returnMenuButton.hidden = false;
            restartButton.hidden = false;
            resumeGameButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            returnMenuButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            restartButton.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

            TutorialMenuPause();
        }
    }
	
	/// <summary>
	/// Shows the six pause-screen hints, revealing more as the level rises. Level 2 or below shows
	/// none, 3 to 9 the first, 10 to 15 two, 16 to 22 three, 23 to 34 four, 35 to 53 five, and
	/// above 53 all six.
	/// </summary>
	public void TutorialMenuPause()
	{
    	// Builds the sprites on the first call. Later calls unhide all six, hide again by level
    	// band and fade them in.
    	if ( tutorialPause == null || tutorialPause[0] == null) 
		{
    		tutorialPause = new UISprite[6];

		    // The hints sit on one row at 0.78 of the height from the top, each 0.135 of the width
		    // right of the previous one.
		    tutorialPause[0] = UI.firstToolkit.addSprite("info_1.png",0,0,1);
		    if(pantalla == 1)
		    {
		        tutorialPause[0].setSize(tutorialPause[0].width/2,tutorialPause[0].height/2);
		    }
		    tutorialPause[0].positionFromTopLeft(0.78f, 0.095f);

		    tutorialPause[0].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
		    
		    tutorialPause[1] = UI.firstToolkit.addSprite("info_2.png",0,0,1);
		    if(pantalla == 1)
		    {
		        tutorialPause[1].setSize(tutorialPause[1].width/2,tutorialPause[1].height/2);
		    }
		    tutorialPause[1].positionFromTopLeft(0.78f, 0.23f);

		    tutorialPause[1].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
		    
		    tutorialPause[2] = UI.firstToolkit.addSprite("info_3.png",0,0,1);
		    if(pantalla == 1)
		    {
		        tutorialPause[2].setSize(tutorialPause[2].width/2,tutorialPause[2].height/2);
		    }

		    tutorialPause[2].positionFromTopLeft(0.78f, 0.365f);

		    tutorialPause[2].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
		    
		    tutorialPause[3] = UI.firstToolkit.addSprite("info_4.png",0,0,1);
		    if(pantalla == 1)
		    {
		        tutorialPause[3].setSize(tutorialPause[3].width/2,tutorialPause[3].height/2);
		    }

		    tutorialPause[3].positionFromTopLeft(0.78f, 0.5f);

		    tutorialPause[3].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
		    
		    tutorialPause[4] = UI.firstToolkit.addSprite("info_5.png",0,0,1);
		    if(pantalla == 1)
		    {
		        tutorialPause[4].setSize(tutorialPause[4].width/2,tutorialPause[4].height/2);
		    }

		    tutorialPause[4].positionFromTopLeft(0.78f, 0.635f);

		    tutorialPause[4].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
		    
		    tutorialPause[5] = UI.firstToolkit.addSprite("info_6.png",0,0,1);
		    if(pantalla == 1)
		    {
                tutorialPause[5].setSize(tutorialPause[5].width/2,tutorialPause[5].height/2);
		    }

		    tutorialPause[5].positionFromTopLeft(0.78f, 0.77f);

		    tutorialPause[5].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
	        
		    // Visibility is set after the fades start, and these level bands must match the ones
		    // in the reuse branch below.
		    if (game.nivel <= 2)
		    {
                tutorialPause[0].hidden = true;
                tutorialPause[1].hidden = true;
                tutorialPause[2].hidden = true;
                tutorialPause[3].hidden = true;
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
        	}
	        else if (game.nivel > 2 && game.nivel <= 9)
	        {
	            tutorialPause[1].hidden = true;
	            tutorialPause[2].hidden = true;
	            tutorialPause[3].hidden = true;
	            tutorialPause[4].hidden = true;
	            tutorialPause[5].hidden = true;
	        }
		    else if (game.nivel > 9 && game.nivel <= 15)
	        {
		        tutorialPause[2].hidden = true;
		        tutorialPause[3].hidden = true;
		        tutorialPause[4].hidden = true;
		        tutorialPause[5].hidden = true;
		    }
		    else if (game.nivel > 15 && game.nivel <= 22)
		    {
                tutorialPause[3].hidden = true;
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
		    }
		    else if (game.nivel > 22 && game.nivel <= 34)
		    {
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
		    }
		    else if (game.nivel > 34 && game.nivel <= 53) 
                tutorialPause[5].hidden = true; 
    	
		}
		else
		{
    		// All six are unhidden first, so that each level band only has to hide its own set.
    		tutorialPause[0].hidden = false;
    		tutorialPause[1].hidden = false;
    		tutorialPause[2].hidden = false;
    		tutorialPause[3].hidden = false;
    		tutorialPause[4].hidden = false;
    		tutorialPause[5].hidden = false;
            if (game.nivel <= 2)
            {
                tutorialPause[0].hidden = true;
                tutorialPause[1].hidden = true;
                tutorialPause[2].hidden = true;
                tutorialPause[3].hidden = true;
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
            }
            else if (game.nivel > 2 && game.nivel <= 9)
            {
                tutorialPause[1].hidden = true;
                tutorialPause[2].hidden = true;
                tutorialPause[3].hidden = true;
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
            }
            else if (game.nivel > 9 && game.nivel <= 15)
            {
                tutorialPause[2].hidden = true;
                tutorialPause[3].hidden = true;
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
            }
            else if (game.nivel > 15 && game.nivel <= 22)
            {
                tutorialPause[3].hidden = true;
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
            }
            else if (game.nivel > 22 && game.nivel <= 34)
            {
                tutorialPause[4].hidden = true;
                tutorialPause[5].hidden = true;
            }
            else if (game.nivel > 34 && game.nivel <= 53)
                tutorialPause[5].hidden = true; 
    		
        
            tutorialPause[0].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            tutorialPause[1].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            tutorialPause[2].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            tutorialPause[3].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            tutorialPause[4].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            tutorialPause[5].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
		
        }
	}
	
    /// <summary>
    /// Hides the pause menu and the hints, shows the HUD timer again, and flags the clock
    /// correction for the next FixedUpdate. It needs MostrarMenuPause to have built the menu, since
    /// it indexes the arrays directly.
    /// </summary>
    public void OcultarMenuPause()
    {
        corregirTiempoPause = true;
        resumeGameButton.hidden = true;
        returnMenuButton.hidden = true;
        restartButton.hidden = true;
        if (skipLevelButton != null)
            skipLevelButton.hidden = true;
        
        numerosActualLevel[0].hidden = true;
        numerosActualLevel[1].hidden = true;
        numerosActualLevel[2].hidden = true;
        pauseButton.hidden = false;
        punto.hidden = false;
        foreach (UISprite s in timer)
        {
            s.hidden = false;
        }
        tutorialPause[0].hidden = true;
        tutorialPause[1].hidden = true;
        tutorialPause[2].hidden = true;
        tutorialPause[3].hidden = true;
        tutorialPause[4].hidden = true;
        tutorialPause[5].hidden = true;
    }
    
    /// <summary>
    /// Coroutine for the win screen. It hides the HUD, deactivates the level and marks the star,
    /// then builds or reshows the finish widgets. It saves results through XMLManager and, after
    /// 0.3 s, shows the new-record sprite if XMLManager's flag is set.
    /// </summary>
    public IEnumerator MostrarEscenarioGanado()
    {
        //Hay que esconder el menu pause
        pauseButton.hidden = true;
        punto.hidden = true;
        foreach (UISprite s in timer)
        {
            s.hidden = true;
        }
        
        //Desactiva todos los efectos de la pantalla de juego.
        game.DesactivarObjetos();
        game.DesactivarVarios();
        // Star flags are indexed from zero, so level 1 uses index 0.
        if (game.estrellaCogida == true && FuturoStatic.estrellasConseguidas[game.nivel - 1] == false)
            FuturoStatic.estrellasConseguidas[game.nivel - 1] = true;
        
        //Miramos si ya hemos pasado uno de los niveles desbloqueables y si estamos en la pagina donde estaba el desbloqueable 
        //si es que pasamos de pagina hacemos pasar el nivel que hayamos conseguido
        bool pasarNivelPorDesbloqueo = false;

		// Levels 1 to 19 give page 0, 20 to 39 page 1, and so on. Page 5 starts at level 100.
		int indice = game.nivel / 20;	//Indice de pagina donde estamos en el espacio de menos
		
		// The next-level button is withheld when this page differs from FuturoStatic.indicePagina
		// and the star count is below the page's numEstrellasPagina entry, and always from page 5
		// on. At level 40 indice is 2, so with indicePagina 1 the button needs
		// numEstrellasPagina[2] stars.
		if ( indice != 5)
		{
			//Si ya estamos en la pagina donde se ha desbloqueado. No se salta el nivel.
			if ( FuturoStatic.indicePagina == indice )
				pasarNivelPorDesbloqueo = false;
			//Si aun no hemos conseguido todas las estrellas de la pagina donde estamos no se pasa el nivel.
			else if (futuro.CountEstrellasConseguidas() < FuturoStatic.numEstrellasPagina[indice])
				pasarNivelPorDesbloqueo = true;
		}
		else
			pasarNivelPorDesbloqueo = true;
		
        //Mostramos los botones para pasar al siguiente nivel o volver al menu principal
        if (returnMenuButtonFinishedLevel == null)
        {
            // Reached on the first win of a scene, since returnMenuButtonFinishedLevel is never
            // cleared once created. These pixel offsets place the next-level digits below the
            // next-level button, halved on layout 1.
            int distanceY = 10;
            int distanceX = 25;
            if(pantalla == 1)
            {
                distanceY = distanceY/2;
                distanceX = distanceX/2;	
            }
			

        	if (pasarNivelPorDesbloqueo == false)
	        {
	            nextLevelButtonFinishedLevel = UIButton.create("next_level.png", "next_level.png", 0, 0);
	            if (pantalla == 1)
	                nextLevelButtonFinishedLevel.setSize(nextLevelButtonFinishedLevel.width / 2, nextLevelButtonFinishedLevel.height / 2);
	            nextLevelButtonFinishedLevel.onTouchUpInside += OnNextLevelButtonFinishedExit;
	            nextLevelButtonFinishedLevel.positionFromTopRight(0.35f, 0.1f);
            }

            returnMenuButtonFinishedLevel = UIButton.create("select_level.png", "select_level.png", 0, 0);
            if (pantalla == 1)
                returnMenuButtonFinishedLevel.setSize(returnMenuButtonFinishedLevel.width / 2, returnMenuButtonFinishedLevel.height / 2);
            returnMenuButtonFinishedLevel.onTouchUpInside += OnReturnMenuButtonFinishedExit;

            returnMenuButtonFinishedLevel.positionFromTopLeft(0.35f, 0.1f);

            restartButtonFinishedLevel = UIButton.create("restart_mini.png", "restart_mini.png", 0, 0);
            if (pantalla == 1)
                restartButtonFinishedLevel.setSize(restartButtonFinishedLevel.width / 2, restartButtonFinishedLevel.height / 2);
            if (pantalla == 2)
                restartButtonFinishedLevel.positionFromTopLeft(0.7f, 0.425f);
            else
                restartButtonFinishedLevel.positionFromTopLeft(0.75f, 0.425f);
            
            restartButtonFinishedLevel.onTouchUpInside += OnRestartButtonFinishedExit;

			if (pasarNivelPorDesbloqueo == false)
				nextLevelButtonFinishedLevel.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
			
            returnMenuButtonFinishedLevel.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            restartButtonFinishedLevel.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

            // On layout 1 the sprite is first shifted by (55, -25). The common (-110, 50) below
            // then leaves it at (-55, 25), half the other layouts' offset from centre.
            timeSprite = UI.firstToolkit.addSprite("time.png",0,0,1);
            if (pantalla == 1)
            {
                timeSprite.setSize(timeSprite.width/2,timeSprite.height/2);
                timeSprite.positionCenter();
                MoverX(timeSprite, 110/2);
                MoverY(timeSprite, -50/2);    
            }
            else
                timeSprite.positionCenter();

            MoverX(timeSprite, -110);
            MoverY(timeSprite, 50);

            timeSprite.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

            // Empty-star image unless the star was taken in this run.
            string path = "estrella_vacia.png";
            if (game.estrellaCogida)
                path = "star_1.png";
            starSprite = UI.firstToolkit.addSprite(path,0,0,1);
            if (pantalla == 1)
            {
                starSprite.setSize(starSprite.width/2,starSprite.height/2);
            }
            starSprite.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            starSprite.positionFromTopLeft(0.475f, 0.475f);

            if ( pasarNivelPorDesbloqueo == false)
            {
                saltar = false;
				// Shows the level that follows, padded to three places: after level 41 the digits
				// read 042.
				num = NumerosCentenaSeparados(game.nivel+1);	
				
				numerosNextLevel = new UISprite[3];
				if ( num[2] == -1 )
				{
					numerosNextLevel[0] = UI.firstToolkit.addSprite("0.png",0,0,1);
					if (pantalla==1)
						numerosNextLevel[0].setSize(numerosNextLevel[0].width/2,numerosNextLevel[0].height/2);
				}
				else
				{
					numerosNextLevel[0] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
					numerosNextLevel[1] = UI.firstToolkit.addSprite(num[1]+".png",0,0,1);
					numerosNextLevel[2] = UI.firstToolkit.addSprite(num[2]+".png",0,0,1);
					if (pantalla==1)
					{
						numerosNextLevel[0].setSize(numerosNextLevel[0].width/2,numerosNextLevel[0].height/2);
						numerosNextLevel[1].setSize(numerosNextLevel[1].width/2,numerosNextLevel[1].height/2);
						numerosNextLevel[2].setSize(numerosNextLevel[2].width/2,numerosNextLevel[2].height/2);
					}
					saltar = true;
				}
				if (!saltar)
				{
					if ( num[1] == -1 )
					{
						numerosNextLevel[1] = UI.firstToolkit.addSprite("0.png",0,0,1);
						numerosNextLevel[2] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
						if (pantalla==1)
						{
							numerosNextLevel[1].setSize(numerosNextLevel[1].width/2,numerosNextLevel[1].height/2);
							numerosNextLevel[2].setSize(numerosNextLevel[2].width/2,numerosNextLevel[2].height/2);
						}
					}
					else
					{	
						numerosNextLevel[1] = UI.firstToolkit.addSprite(num[0]+".png",0,0,1);
						numerosNextLevel[2] = UI.firstToolkit.addSprite(num[1]+".png",0,0,1);
						if (pantalla==1)
						{
							numerosNextLevel[1].setSize(numerosNextLevel[1].width/2,numerosNextLevel[1].height/2);
							numerosNextLevel[2].setSize(numerosNextLevel[2].width/2,numerosNextLevel[2].height/2);
						}
					}
				}


                // Placed relative to the next-level button: distanceX along x and the button
                // height plus distanceY along y. The other two digits are chained edge to edge.
                numerosNextLevel[0].position = nextLevelButtonFinishedLevel.position;
                MoverX(numerosNextLevel[0], distanceX);
                MoverY(numerosNextLevel[0], -(nextLevelButtonFinishedLevel.height+distanceY));
                numerosNextLevel[1].position = numerosNextLevel[0].position;
                MoverX(numerosNextLevel[1], numerosNextLevel[0].width); 
                numerosNextLevel[2].position = numerosNextLevel[1].position;
                MoverX(numerosNextLevel[2], numerosNextLevel[1].width); 
            }

            //SHARE EN PANTALLA
            textoShare = UI.firstToolkit.addSprite("share.png",0,0,1);
            textoShare.positionFromBottomRight(0.15f, 0.28f);

            // Both share buttons are wired through anonymous delegates that drop the sender. Each
            // handler ignores any press after the first.
            botonFacebook = UIButton.create("facebook.png", "facebook.png", 0, 0);
            botonFacebook.positionFromBottomRight(0.125f, 0.19f);
            botonFacebook.onTouchUp += delegate { OnBotonFacebookEnter(); };

            botonTwitter = UIButton.create("twitter.png", "twitter.png", 0, 0);
            botonTwitter.positionFromBottomRight(0.125f, 0.09f);
            botonTwitter.onTouchUp += delegate { OnBotonTwitterEnter(); };

            // Layout 1 halves the three sprites and gives them their own corner offsets. Layout 3
            // only repositions them, and layout 2 keeps the defaults shifted 50 pixels in y.
            if (pantalla == 1)
            {
                botonFacebook.setSize(botonFacebook.width/2,botonFacebook.height/2);

                textoShare.setSize(textoShare.width/2,textoShare.height/2);

                botonTwitter.setSize(botonTwitter.width/2,botonTwitter.height/2);
                botonFacebook.positionFromBottomRight(0.125f, 0.16f);
                textoShare.positionFromBottomRight(0.15f, 0.25f);
                botonTwitter.positionFromBottomRight(0.125f, 0.06f);
            }
            else if (pantalla == 3)
            {
                textoShare.positionFromBottomRight(0.162f, 0.32f);
                botonFacebook.positionFromBottomRight(0.1235f, 0.24f);
                botonTwitter.positionFromBottomRight(0.1235f, 0.15f);
            }
            else if (pantalla == 2)
            {
                MoverY(textoShare, 50);	
                MoverY(botonFacebook, 50);
                MoverY(botonTwitter, 50);
            }
        }
        else
        {
            // Later wins reuse the widgets built on the first one. The next-level button is
            // created here if an earlier win withheld it.
            if(pasarNivelPorDesbloqueo == false)
            {
                if(nextLevelButtonFinishedLevel == null)
                {
                    nextLevelButtonFinishedLevel = UIButton.create("next_level.png", "next_level.png", 0, 0);
                    if (pantalla == 1)
                        nextLevelButtonFinishedLevel.setSize(nextLevelButtonFinishedLevel.width / 2, nextLevelButtonFinishedLevel.height / 2);
                    nextLevelButtonFinishedLevel.onTouchUpInside += OnNextLevelButtonFinishedExit;
                    nextLevelButtonFinishedLevel.positionFromTopRight(0.35f, 0.1f);
                }
                nextLevelButtonFinishedLevel.hidden = false;
            }
            returnMenuButtonFinishedLevel.hidden = false;
            restartButtonFinishedLevel.hidden = false;
            
            if(pasarNivelPorDesbloqueo == false)
            {
                nextLevelButtonFinishedLevel.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            }
            returnMenuButtonFinishedLevel.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            restartButtonFinishedLevel.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

            textoShare.hidden = false;
            botonFacebook.hidden = false;
            botonTwitter.hidden = false;
            textoShare.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            botonFacebook.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            botonTwitter.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

            // The time digits change between wins, so the old sprites are destroyed and rebuilt
            // below. The star sprite is rebuilt for the same reason.
            tiempoRealizado[0].destroy();
            tiempoRealizado[1].destroy();
            tiempoRealizado[2].destroy();
            tiempoRealizado[3].destroy();
            tiempoRealizado[4].destroy();

            timeSprite.hidden = false;
            timeSprite.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            
            starSprite.destroy();
            string path = "estrella_vacia.png";
            if (game.estrellaCogida)
                path = "star_1.png";
            starSprite = UI.firstToolkit.addSprite(path,0,0,1);
            if (pantalla == 1)
            {
                starSprite.setSize(starSprite.width/2,starSprite.height/2);
            }
            starSprite.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            starSprite.positionFromTopLeft(0.475f, 0.475f);
        }

        // Score digits use the b image set and read left to right as hundreds, tens, units, point
        // and tenths, at +15, +65, +110, +137.5 and +167.5 pixels from centre. On layout 1 each is
        // first shifted by minus half that x and by -25 in y, so the net offset is exactly half.
        tiempoRealizado[0] = UI.firstToolkit.addSprite((numerosTimerReal[0])+"b.png",0,0,1);
        if (pantalla == 1)
        {
            tiempoRealizado[0].setSize(tiempoRealizado[0].width/2,tiempoRealizado[0].height/2);
            tiempoRealizado[0].positionCenter();
            MoverX(tiempoRealizado[0], -7.5f);
            MoverY(tiempoRealizado[0], -25);
        }
        else
            tiempoRealizado[0].positionCenter();

        MoverX(tiempoRealizado[0], 15);
        MoverY(tiempoRealizado[0], 50);
        
        tiempoRealizado[1] = UI.firstToolkit.addSprite((numerosTimerReal[1])+"b.png",0,0,1);
        if (pantalla == 1)
        {
            tiempoRealizado[1].setSize(tiempoRealizado[1].width/2,tiempoRealizado[1].height/2);
            tiempoRealizado[1].positionCenter();
            MoverX(tiempoRealizado[1], -32.5f);
            MoverY(tiempoRealizado[1], -25);
        }
        else
            tiempoRealizado[1].positionCenter();

        MoverX(tiempoRealizado[1], 65);
        MoverY(tiempoRealizado[1], 50);
        
        tiempoRealizado[2] = UI.firstToolkit.addSprite((numerosTimerReal[2])+"b.png",0,0,1);
        if (pantalla == 1)
        {
            tiempoRealizado[2].setSize(tiempoRealizado[2].width/2,tiempoRealizado[2].height/2);
            tiempoRealizado[2].positionCenter();
            MoverX(tiempoRealizado[2], -55);
            MoverY(tiempoRealizado[2], -25);
        }
        else
            tiempoRealizado[2].positionCenter();

        MoverX(tiempoRealizado[2], 110);
        MoverY(tiempoRealizado[2], 50);
        
        
        // Index 4 holds the point, which sits between units (index 2) and tenths (index 3).
        tiempoRealizado[4] = UI.firstToolkit.addSprite("pointb.png",0,0,1);
        if (pantalla == 1)
        {
            tiempoRealizado[4].setSize(tiempoRealizado[4].width/2,tiempoRealizado[4].height/2);
            tiempoRealizado[4].positionCenter();
            MoverX(tiempoRealizado[4], -68.75f);
            MoverY(tiempoRealizado[4], -25);
        }
        else
            tiempoRealizado[4].positionCenter();

        MoverX(tiempoRealizado[4], 137.5f);
        MoverY(tiempoRealizado[4], 50);
        
        tiempoRealizado[3] = UI.firstToolkit.addSprite((numerosTimerReal[3])+"b.png",0,0,1);
        if (pantalla == 1)
        {
            tiempoRealizado[3].setSize(tiempoRealizado[3].width/2,tiempoRealizado[3].height/2);
            tiempoRealizado[3].positionCenter();
            MoverX(tiempoRealizado[3], -83.75f);
            MoverY(tiempoRealizado[3], -25);
        }
        else
            tiempoRealizado[3].positionCenter();

        MoverX(tiempoRealizado[3], 167.5f);
        MoverY(tiempoRealizado[3], 50);
        
        tiempoRealizado[0].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
        tiempoRealizado[1].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
        tiempoRealizado[2].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
        tiempoRealizado[3].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
        tiempoRealizado[4].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);

        // The rating is chosen from tiempoVisible before the 0.05 s subtraction below.
        MenuFinishedImagenBrillant();
        
        //Escribimos el score
        //El -0.05f es porque cuando se calcula el tiempo la primera vez, el tiempo no va al milisegundo exacto en el que cruza la linea, sino que se guarda en la persistencia un tiempo algo mayor del
        //deseado, probablemente esto se deba a la desubicacion del juego en la escena y el momento en el que cruza la linea, 0.05 segundos de diferencia es imperceptible para el jugador, por lo que lo restamos aqui
        tiempoVisible -= 0.05f ;
        // Rounds to one decimal through a string before saving: 12.41 becomes 12.36 after the
        // subtraction, formats as 12.4 and is parsed back to 12.4.
        xml.EscribirScores(game.nivel,float.Parse(tiempoVisible.ToString("f1")));
        if (game.estrellaCogida)
        {
            xml.EscribirEstrellas(game.nivel);
            centinelaEstrellaCogida = true;
        }
        //Y los niveles pasados
        xml.EscribirNiveles(game.nivel+1);
        
        //Y efectos si hay de estrella cogida
        if (game.estrellaCogida)
        {
            // Moved to a separate spot for the pulse, which keeps looping until the sprite is
            // hidden.
            starSprite.positionFromTopLeft(0.46f, 0.45f); 
            StartCoroutine(LoopEscala(starSprite));
        }
        // Cleared so a restart does not carry the star over. centinelaEstrellaCogida keeps the
        // value for the share texts.
        game.estrellaCogida = false;

        // The digits are built only with the first screen's button, not with one added on a later win.
        if(numerosNextLevel != null)
        {
            numerosNextLevel[0].hidden = false;
            numerosNextLevel[1].hidden = false;
            numerosNextLevel[2].hidden = false;
            numerosNextLevel[0].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            numerosNextLevel[1].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            numerosNextLevel[2].alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
		}

        // The new-record check waits 0.3 s, so that sprite appears after the other widgets have
        // begun to fade in.
        yield return new WaitForSeconds(0.3f);

        // xml.newRecord is read here and cleared after use, so it must be set again before a later
        // win in the same scene shows the sprite.
        if (xml.newRecord)
        {
            if (newRecordSprite == null)
            {
                newRecordSprite = UI.firstToolkit.addSprite("nuevo_record.png",0,0,1);
            
                if (pantalla == 1)
                {
                    newRecordSprite.setSize(newRecordSprite.width/2,newRecordSprite.height/2);
                    newRecordSprite.positionCenter();
                    MoverY(newRecordSprite, -45);
                }
                else
                {
                    newRecordSprite.positionCenter();
                    MoverY(newRecordSprite, -90);
                }
            }

            newRecordSprite.hidden = false;
            newRecordSprite.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
            xml.newRecord = false;
            

        }
    }
    
    /// <summary>
    /// Picks the rating by testing game.tiemposBuenos[0], [1] and [2] in turn against tiempoVisible
    /// with strict greater-than, and falls back to Good. With thresholds 10, 15 and 20, a time of
    /// 12.3 is Excellent and exactly 15.0 is Very Good. It also sets resultadoTexto and shows the
    /// matching image.
    /// </summary>
    public void MenuFinishedImagenBrillant()
    {

        int lastIndexImage = 0;

        string nameTouse = string.Empty;

        if (game.tiemposBuenos[0] > tiempoVisible)
        {
            lastIndexImage = tipoImagenBrillant;
            tipoImagenBrillant = 0;

            nameTouse = "brillant.png";

            resultadoTexto = "Brillant";
        }
        else if (game.tiemposBuenos[1] > tiempoVisible)
        {
            lastIndexImage = tipoImagenBrillant;
            tipoImagenBrillant = 1;

            nameTouse = "excellent.png";

            resultadoTexto = "Excellent";
        }
        else if (game.tiemposBuenos[2] > tiempoVisible)
        {
            lastIndexImage = tipoImagenBrillant;
            tipoImagenBrillant = 2;

            nameTouse = "very_good.png";

            resultadoTexto = "Very Good";
        }
        else
        {
            lastIndexImage = tipoImagenBrillant;
            tipoImagenBrillant = 3;

            nameTouse = "good.png";

            resultadoTexto = "Good";
        }

        if (brillant == null)
        {
            brillant = UI.firstToolkit.addSprite(nameTouse,0,0,1);
            if (pantalla == 1)
                brillant.setSize(brillant.width/2,brillant.height/2);
                
        }
        else
        {
            // A new sprite replaces the old one only when the rating differs from the previous
            // completion in this scene. Otherwise the existing one is unhidden.
            if (lastIndexImage != tipoImagenBrillant)
            {
                brillant.destroy();
                brillant = UI.firstToolkit.addSprite(nameTouse,0,0,1);
                if (pantalla == 1)
                    brillant.setSize(brillant.width/2,brillant.height/2);
            }

            brillant.hidden = false;
        }

        // Centred, then moved 200 pixels in y. On layout 1 the -100 pre-shift leaves a net 100.
        brillant.positionCenter();
        if (pantalla == 1)
        {
            MoverY(brillant, -100);
        }
        MoverY(brillant, 200);

        brillant.alphaFromTo(1,0,1.0f,Easing.Linear.easeIn);
    }
    
    /// <summary>
    /// Hides the finish screen and restores the HUD timer. It needs MostrarEscenarioGanado to have
    /// built the widgets. It sets the clock-correction flag, which the restart coroutine clears
    /// again.
    /// </summary>
    public void OcultarMenuFinished()
    {
        corregirTiempoPause = true;
        if (nextLevelButtonFinishedLevel != null)
            nextLevelButtonFinishedLevel.hidden = true;
        returnMenuButtonFinishedLevel.hidden = true;
        restartButtonFinishedLevel.hidden = true;
        //Ocultacion de elementos de UI
        textoShare.hidden = true;
        botonFacebook.hidden = true;
        botonTwitter.hidden = true;
        brillant.hidden = true;
        timeSprite.hidden = true;
        tiempoRealizado[0].hidden = true;
        tiempoRealizado[1].hidden = true;
        tiempoRealizado[2].hidden = true;
        tiempoRealizado[3].hidden = true;
        starSprite.hidden = true;
		
        if (newRecordSprite != null)
        {
            newRecordSprite.hidden = true;
        }
        
        pauseButton.hidden = false;
        punto.hidden = false;
        foreach (UISprite s in timer)
        {
            s.hidden = false;
        }
        
        if (numerosNextLevel != null)
        {
            numerosNextLevel[0].hidden = true;
            numerosNextLevel[1].hidden = true;
            numerosNextLevel[2].hidden = true;
        }
    }
    
    /// <summary>
    /// Shows the shot power bar at the bottom left. The first call builds it at 200 pixels wide
    /// inside a frame sprite, and later calls unhide both.
    /// </summary>
    public void DrawPowerBar()
    {
        float distanceLeft = 17.5f;

        if (powerBar == null)
        {	                             
            powerBar = UI.firstToolkit.addSprite("power.jpg",0,0,0);
            // The 17.5 offset is cast to 17 pixels.
            powerBar.pixelsFromBottomLeft((int) distanceLeft ,16);
            powerBar.setSize(200,powerBar.height);

            powerBarBox = UI.firstToolkit.addSprite("barra_power.png",0,0,1);
            powerBarBox.pixelsFromBottomLeft(12,12);
        }
        else
        {
            powerBar.hidden = false;
            powerBarBox.hidden = false;
        }
        

    }
    
    /// <summary>
    /// Does nothing when DrawPowerBar has never run.
    /// </summary>
    public void HidePowerBar()
    {
        if (powerBar == null)
            return;

        powerBar.hidden = true;
        powerBarBox.hidden = true;
    }
    
    /// <summary>
    /// Sets the width to p percent of maxBarra in integer arithmetic: 50 gives 108 pixels, 33 gives
    /// 71 and 100 gives 216. DrawPowerBar must have created the bar first, and values above 100
    /// widen it past maxBarra.
    /// </summary>
    public void SetPorcentajePowerBar(int p)
    {
        int size = p * maxBarra / 100;
        powerBar.setSize(size,powerBar.height);
    }

    /// <summary>
    /// Fades the pause menu for 0.5 s, then hides it and reactivates the level. Elapsed time
    /// resumes through the flag that OcultarMenuPause sets.
    /// </summary>
    public IEnumerator OcultarMenuYActivarEscenaResume()
    {
        HideButtonMenuPause(0.5f);
        yield return new WaitForSeconds(0.5f);
        //Una vez ocultado el menu pausa, desoculta la escena y activa todos los objetos.
        OcultarMenuPause();
        game.ActivarObjetos();
        game.ActivarVarios();
    }


    /// <summary>
    /// Restart from the finish screen. After the 0.5 s fade it resets positions and the star
    /// effect, then restarts the clock from zero.
    /// </summary>
    public IEnumerator OcultarMenuFinishedYActivarEscenaRestart()
    {
        game.player.animation.Stop();
        HideButtonMenuFinished(0.5f);
        yield return new WaitForSeconds(0.5f);

        // Keeps the previous run's star out of the next share text.
        centinelaEstrellaCogida = false;

        game.RestartPositions();
        
        game.ActivarObjetos();
        game.ActivarVarios();
        game.estrella.DesactivarEfecto();
        
        OcultarMenuFinished();
        // Lets FixedUpdate count again if pararTimer was set.
        pararTimer = false;
        tiempoInicio = Time.time;
        // OcultarMenuFinished just set this flag. Clearing it makes FixedUpdate count from the new
        // tiempoInicio instead of restoring the previous run's time.
        corregirTiempoPause = false;
    }

    /// <summary>
    /// Restart from the pause menu. It does the same fade and reset as the finish-screen restart,
    /// adds ResetearVarios, and restarts the clock at zero.
    /// </summary>
    public IEnumerator OcultarMenuYActivarEscenaRestart()
    {
        game.player.animation.Stop();
        HideButtonMenuPause(0.5f);
        yield return new WaitForSeconds(0.5f);
        
        game.RestartPositions();
        
        //Una vez ocultado el menu pausa, desoculta la escena y activa todos los objetos.
        game.ActivarObjetos();
        game.ActivarVarios();
        game.ResetearVarios();
        OcultarMenuPause();
        // OcultarMenuPause just set this flag. Clearing it keeps the saved pause time from being
        // restored, so the count starts from zero.
        corregirTiempoPause = false;
        tiempoInicio = Time.time;
        
    }
    
    
    /// <summary>
    /// Menu button handlers share a pattern: a click sound, a 0.3 s reversing scale pulse to 1.15,
    /// then a coroutine that waits out the menu fade before acting.
    /// </summary>
    void OnRestartButtonExit(UIButton sender)
    {
        Camera.main.audio.PlayOneShot(audioBoton);
        UIAnimation scalebutton= restartButton.scaleFromTo(0.3f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1),Easing.Linear.easeIn);
        scalebutton.autoreverse = true;
        StartCoroutine(OcultarMenuYActivarEscenaRestart());
    }


    void OnRestartButtonFinishedExit(UIButton sender)
    {
        Camera.main.audio.PlayOneShot(audioBoton);
        UIAnimation scalebutton= restartButtonFinishedLevel.scaleFromTo(0.3f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1.15f),Easing.Linear.easeIn);
        scalebutton.autoreverse = true;
        StartCoroutine(OcultarMenuFinishedYActivarEscenaRestart());
    }


    void OnResumeGameButtonExit(UIButton sender)
    {
        Camera.main.audio.PlayOneShot(audioBoton);
        UIAnimation scalebutton= resumeGameButton.scaleFromTo(0.3f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1),Easing.Linear.easeIn);
        scalebutton.autoreverse = true;
        StartCoroutine(OcultarMenuYActivarEscenaResume());
    }


    /// <summary>
    /// Runs on touch down. If a shot is being aimed, it clears lanzarBola and hides the arrow and
    /// power bar. It then opens the pause menu and deactivates the level.
    /// </summary>
    void OnPauseButtonEnter(UIButton sender)
    {
        if(game.scriptPlayer.lanzarBola)
        {
            game.scriptPlayer.lanzarBola = false;
            game.scriptPlayer.flecha.SetActiveRecursively(false);
            HidePowerBar();
        }
        
        Camera.main.audio.PlayOneShot(audioBoton);
        MostrarMenuPause();
        game.DesactivarObjetos();
        game.DesactivarVarios();
    }


    void OnPauseButtonExit(UIButton sender)
    {
        input.touchDeGui = false;
    }


    /// <summary>
    /// Fades the finish screen for 0.3 s and loads the next scene after the same delay.
    /// </summary>
    void OnNextLevelButtonFinishedExit(UIButton sender)
    {
        Camera.main.audio.PlayOneShot(audioBoton);
        UIAnimation scalebutton= nextLevelButtonFinishedLevel.scaleFromTo(0.3f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1),Easing.Linear.easeIn);
        scalebutton.autoreverse = true;
        HideButtonMenuFinished(0.3f);
        StartCoroutine(LoadNextScene());
    }


    /// <summary>
    /// Fades the finish screen and returns to the menu scene after 0.3 s.
    /// </summary>
    void OnReturnMenuButtonFinishedExit(UIButton sender)
    {
        Camera.main.audio.PlayOneShot(audioBoton);
        UIAnimation scalebutton= returnMenuButtonFinishedLevel.scaleFromTo(0.3f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1),Easing.Linear.easeIn);
        scalebutton.autoreverse = true;
        HideButtonMenuFinished(0.3f);
        StartCoroutine(LoadSceneMenu());
    }
    void OnReturnMenuButtonExit(UIButton sender)
    {
        Camera.main.audio.PlayOneShot(audioBoton);
        UIAnimation scalebutton= returnMenuButton.scaleFromTo(0.3f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1),Easing.Linear.easeIn);
        scalebutton.autoreverse = true;
        HideButtonMenuPause(0.3f);
        StartCoroutine(LoadSceneMenu());
    }
    
    /// <summary>
    /// Plays no click sound. It records the next level as reached through EscribirNiveles, starts
    /// the resume coroutine and requests the next scene after 0.3 s.
    /// </summary>
    void OnSkipLevelButtonExit(UIButton sender)
    {
        UIAnimation scalebutton= skipLevelButton.scaleFromTo(0.3f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1),Easing.Linear.easeIn);
        scalebutton.autoreverse = true;
        StartCoroutine(OcultarMenuYActivarEscenaResume());
        
		xml.EscribirNiveles(game.nivel+1);
        StartCoroutine(LoadNextScene());
    }
    
    /// <summary>
    /// Loads the scene after the current one, or the menu when the current one is last: with 10
    /// scenes, index 9 leads to EscenaMenu.
    /// </summary>
    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(0.3f);
        if (Application.loadedLevel + 1 >= Application.levelCount)
        {
            Application.LoadLevel(EscenaMenu);
        }
        else
            Application.LoadLevel(Application.loadedLevel + 1);
        
    }
    
    IEnumerator LoadSceneMenu()
    {
        yield return new WaitForSeconds(0.3f);
            Application.LoadLevel(EscenaMenu);
    }
    
    /// <summary>
    /// Builds a Facebook feed-dialog URL and opens it with Application.OpenURL, once per scene
    /// load. The description holds the rating, the level number, the time rebuilt from the timer
    /// digits, and whether the star bonus was taken.
    /// </summary>
    void OnBotonFacebookEnter()
    {
        if( botonFacebookPulsado )
            return;
        
        bool estrellaConseguida = true;
        
        // Time text is rebuilt from the live timer digits: {1,2,3,4} gives 123.4, and a time under
        // 100 keeps its leading zero, as in 012.5.
        tiempoTexto = numerosTimerReal[0]  + "" + numerosTimerReal[1]  + ""+ numerosTimerReal[2]  + "."+ numerosTimerReal[3] ; 
        if(centinelaEstrellaCogida == estrellaConseguida)
            starTexto = "with";
        else
            starTexto = "without";
        
        
        // The level number is the scene index minus EscenaMenu, so scene 7 gives level 5.
        texto = resultadoTexto + " - You've passed level  " + (Application.loadedLevel - EscenaMenu)  + " in " +  tiempoTexto + " secs " + starTexto + " the Star Bonus";
        
        
        
        textoFinal = "http://www.facebook.com/dialog/feed?";
        textoFinal = textoFinal + "app_id=YOUR_FACEBOOK_APP_ID&";
        textoFinal = textoFinal + "link="+ WWW.EscapeURL("https://itunes.apple.com/us/app/cross-the-line/idYOUR_APP_STORE_ID&mt=8")+"&";
        textoFinal = textoFinal + "picture="+ WWW.EscapeURL("http://examplestudio.example/wp-content/uploads/2012/10/captura1.png")+ "&";
        textoFinal = textoFinal + "name="+ WWW.EscapeURL("Playing Cross The Line") +"&";
        textoFinal = textoFinal + "caption="+ WWW.EscapeURL("Cross The Line")+ "&";
        textoFinal = textoFinal + "description="+ WWW.EscapeURL(texto) + "&";
        textoFinal = textoFinal + "redirect_uri=" + WWW.EscapeURL("https://www.facebook.com/examplestudio");
        
        // Set before opening, so a second tap returns at the top.
        botonFacebookPulsado = true;
        
        Application.OpenURL(textoFinal);
    }
    
    /// <summary>
    /// Twitter counterpart of the Facebook handler. It builds a tweet-intent URL with text, url and
    /// hashtags parameters, once per scene load.
    /// </summary>
    void OnBotonTwitterEnter()
    {
        if(botonTwitterPulsado)
            return;
        
        bool estrellaConseguida = true;
        
        tiempoTexto = numerosTimerReal[0]  + "" + numerosTimerReal[1]  + ""+ numerosTimerReal[2]  + "."+ numerosTimerReal[3] ; 
        if(centinelaEstrellaCogida == estrellaConseguida)
            starTexto = "with";
        else
            starTexto = "without";
        
        
        texto = "Playing Cross The Line : "+ resultadoTexto + " - You've passed level " + (Application.loadedLevel - EscenaMenu)  + " in " +  tiempoTexto + " secs " + starTexto + " the Star Bonus";
        
        
        textoFinal = "http://twitter.com/intent/tweet?";
        textoFinal = textoFinal + "text="+WWW.EscapeURL(texto) + "&";
        textoFinal = textoFinal + "url="+WWW.EscapeURL("examplestudio.example") + "&";
        textoFinal = textoFinal + "hashtags="+WWW.EscapeURL(tagsTwitter);
        
        botonTwitterPulsado = true;
        
        Application.OpenURL(textoFinal);
    }
    
    /// <summary>
    /// Starts fading every pause-menu piece to zero alpha over the given time, and callers wait
    /// that long before hiding them. It needs the menu and the hints built by MostrarMenuPause.
    /// </summary>
    void HideButtonMenuPause(float time)
    {
        resumeGameButton.alphaTo(time,0,Easing.Linear.easeIn);
        returnMenuButton.alphaTo(time,0,Easing.Linear.easeIn);
        restartButton.alphaTo(time,0,Easing.Linear.easeIn);
        if (skipLevelButton != null)
            skipLevelButton.alphaTo(time,0,Easing.Linear.easeIn);
        tutorialPause[0].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        tutorialPause[1].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        tutorialPause[2].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        tutorialPause[3].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        tutorialPause[4].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        tutorialPause[5].alphaFromTo(time,1,0,Easing.Linear.easeIn);

        numerosActualLevel[0].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        numerosActualLevel[1].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        numerosActualLevel[2].alphaFromTo(time,1,0,Easing.Linear.easeIn);
    }
    
    /// <summary>
    /// Finish-screen counterpart of HideButtonMenuPause. It null-checks the pieces that a win may
    /// not have created.
    /// </summary>
    void HideButtonMenuFinished(float time)
    {
        if (nextLevelButtonFinishedLevel != null)
            nextLevelButtonFinishedLevel.alphaTo(time,0,Easing.Linear.easeIn);
        returnMenuButtonFinishedLevel.alphaTo(time,0,Easing.Linear.easeIn);
        restartButtonFinishedLevel.alphaTo(time,0,Easing.Linear.easeIn);
        brillant.alphaTo(time,0,Easing.Linear.easeIn);
        textoShare.alphaTo(time,0,Easing.Linear.easeIn);
        botonFacebook.alphaTo(time,0,Easing.Linear.easeIn);
        botonTwitter.alphaTo(time,0,Easing.Linear.easeIn);
        tiempoRealizado[0].alphaTo(time,0,Easing.Linear.easeIn);
        tiempoRealizado[1].alphaTo(time,0,Easing.Linear.easeIn);
        tiempoRealizado[2].alphaTo(time,0,Easing.Linear.easeIn);
        tiempoRealizado[3].alphaTo(time,0,Easing.Linear.easeIn);
        tiempoRealizado[4].alphaTo(time,0,Easing.Linear.easeIn);

        if (numerosNextLevel != null)
        {
            numerosNextLevel[0].alphaFromTo(time,1,0,Easing.Linear.easeIn);
            numerosNextLevel[1].alphaFromTo(time,1,0,Easing.Linear.easeIn);
            numerosNextLevel[2].alphaFromTo(time,1,0,Easing.Linear.easeIn);
        }
        
        timeSprite.alphaTo(time,0,Easing.Linear.easeIn);
        starSprite.alphaTo(time,0,Easing.Linear.easeIn);
        
        if (newRecordSprite != null)
        {
            newRecordSprite.alphaTo(time,0,Easing.Linear.easeIn);
        }
    }
    
    /// <summary>
    /// Pulses a sprite between scale 1 and 1.15 on a 0.5 s reversing animation, then starts itself
    /// again through LoopEscalaAux. The loop ends on the first pass that finds the sprite hidden.
    /// </summary>
    public IEnumerator LoopEscala(UISprite s)
    {
        if (s.hidden)
            yield break;
        yield return 0.1f;
        UIAnimation ani=s.scaleFromTo(0.5f,new Vector3(1,1,1),new Vector3(1.15f,1.15f,1),Easing.Linear.easeIn);
        ani.autoreverse = true;
        yield return ani.chain();
        LoopEscalaAux(s);
    }
    /// <summary>
    /// Starts a new LoopEscala coroutine for the next pulse.
    /// </summary>
    public void LoopEscalaAux(UISprite s)
    {
        StartCoroutine(LoopEscala(s));
    }
    
    /// <summary>
    /// Splits a number into digits, most significant first, and marks unused trailing slots with
    /// -1. 7 gives {7,-1,-1}, 42 gives {4,2,-1}, 123 gives {1,2,3} and 100 gives {1,0,0}. Numbers
    /// of 1000 or more keep their last three digits, so 1234 gives {2,3,4}.
    /// </summary>
    public int[] NumerosCentenaSeparados(int numParametro)
    {
        int[] num = new int[3];
        
        num[0] = 0;
        num[1] = 0;
        num[2] = 0;
        
        if (numParametro >= 10)
        {
            if ( numParametro >= 100 )
            {
                // In the three-digit case the units go to the last slot and are removed before the
                // tens step.
                num[2] = numParametro % 10;	
                numParametro = numParametro / 10;	
            }
            else
                num[2] = -1;
            if ( numParametro >= 10 )
            {
                num[1] = numParametro % 10;	
                numParametro = numParametro / 10;	
            }
            
            num[0] = numParametro % 10;	
        }
        else
        {
            num[0] = numParametro % 10;	
            num[1] = -1;
            num[2] = -1;
        }
        return num;
    }
    
    /// <summary>
    /// Maps the screen size to pantalla: 1136x640 gives 3, 1024x768 gives 2 and 480x320 gives 1. On
    /// the IPhonePlayer platform any other size leaves pantalla at its default 0. Elsewhere,
    /// 960x640 gives 0 and any other size requests a 960x640 full-screen resolution.
    /// </summary>
    public void Plataforma()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
                if (Screen.width == 1136 && Screen.height == 640)
                    pantalla = 3;
                else if (Screen.width == 1024 && Screen.height == 768)
                    pantalla = 2;
                else if (Screen.width == 480 && Screen.height == 320)
                    pantalla = 1;
        }
        else
        {
                if (Screen.width == 1136 && Screen.height == 640)
                {
                    //Iphone5
                    pantalla = 3;
                }
                else if (Screen.width == 1024 && Screen.height == 768)
                {	//Ipad
                    pantalla = 2;
                }
                else if (Screen.width == 480 && Screen.height == 320)
                {
                    //Iphone3gs 
                    pantalla = 1;
                }
                else if (Screen.width == 960 && Screen.height == 640)
                {
                    //	Iphone4s 1
                    pantalla = 0;
                }
                else
                {
                    // pantalla stays 0 here, the index of the 960x640 layout being requested.
                    Screen.SetResolution(960, 640, true);
                }
        }
    }

    /// <summary>
    /// Shifts a UI object along x by the given pixels. The whole position is written back, because
    /// Vector3 is a struct and position returns a copy.
    /// </summary>
    private static void MoverX(UIObject objeto, float desplazamiento)
    {
        Vector3 posicion = objeto.position;
        posicion.x = posicion.x + desplazamiento;
        objeto.position = posicion;
    }

    /// <summary>
    /// Y counterpart of MoverX, with the same write-back of the copied position.
    /// </summary>
    private static void MoverY(UIObject objeto, float desplazamiento)
    {
        Vector3 posicion = objeto.position;
        posicion.y = posicion.y + desplazamiento;
        objeto.position = posicion;
    }

}
