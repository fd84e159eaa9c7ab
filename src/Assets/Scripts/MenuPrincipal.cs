/*
 * Draws a main menu in Unity's immediate-mode GUI, scaled from a fixed 640x960 layout to the real
 * screen. The public estadoDelMenu field selects one of four screens: the main menu with
 * navigation buttons, an update notice, a rating request, or a locked-account message. Menu
 * choices do not load a scene at once; they store a scene name and start a short timer, and the
 * scene loads on a later OnGUI call once the timer passes its threshold. The three message screens
 * each show a GUI window and share one scroll position, which touch drags also change.
 */
using UnityEngine;

public class MenuPrincipal : MonoBehaviour
{
	/// <summary>
	/// Per-axis factor from the 640x960 design space to actual screen pixels, recomputed on every
	/// OnGUI call so resolution changes are picked up.
	/// </summary>
	private Vector3 scale;
	
	/// <summary>
	/// All Rect coordinates below are in this design space, not screen pixels.
	/// </summary>
	private float originalWidth = 640;
	private float originalHeight = 960;
	
	public Texture2D imagenPrincipal;
	public Texture2D imagenSinMenu;
	public GUIStyle letrasGrandesIzq;
	public GUIStyle letrasGrandesCnt;
	public GUIStyle numerosPequenios;
	public GUIStyle estiloEnBlanco;
	
	/// <summary>
	/// 0 is the main menu, 1 the update notice, 2 the rating request, 3 the locked account; any
	/// other value draws only the footer.
	/// </summary>
	public int estadoDelMenu;
	/// <summary>
	/// Last touch coordinates in screen pixels; a drag is measured against these, and they are
	/// updated only when the finger has moved more than the dead zone.
	/// </summary>
	public float posTouchX;
	public float posTouchY;
	
	public GUISkin skinGUI;
	public Vector2 scrollPosition;
	private bool doWindow0 = true;
	/// <summary>
	/// GUI.Window returns the possibly moved rectangle, which is stored back here so the window
	/// keeps its position across calls.
	/// </summary>
	private Rect windowRect0 = new Rect(30, 80, 580, 730);
	
	/// <summary>
	/// Counts consecutive Moved touch events, not seconds; it is reset whenever a touch is in any
	/// other phase.
	/// </summary>
	private float tiempoTouch = 0;
	/// <summary>
	/// Zero means no load is pending; setting it to 0.1 starts the delay before the scene in
	/// nivelCargando loads.
	/// </summary>
	private float tiempoCargando = 0;
	public Texture2D imagenCargando;
	private string nivelCargando;
	
	public GUIStyle estiloLetraPie;

	void OnGUI()
	{
		// Example: on a 1280x1920 screen both factors are 2, so the button at (40,215) is hit at
		// (80,430) on screen.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		// Saved so the scaling applies only to this script's GUI and is restored at the end of
		// OnGUI.
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(estadoDelMenu==0)
		{
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenPrincipal);
			// PlayerPrefs.GetInt returns 0 when the key has never been set, so a fresh install
			// shows 0.
			GUI.Label(new Rect (346,252,350,350),""+PlayerPrefs.GetInt("NumeroHistoriasPersonales"), numerosPequenios);
			GUI.Label(new Rect(80,260,350,350),Traductor.traducir("My Stories","Mis Historias"), letrasGrandesIzq);
			GUI.Label(new Rect(40,405,550,350),Traductor.traducir("Social Stories","Historias Sociales"), letrasGrandesCnt);
			GUI.Label(new Rect(40,550,550,350),Traductor.traducir("Personal Journal","Diario Personal"), letrasGrandesCnt);
			GUI.Label(new Rect(40,695,550,350),Traductor.traducir("Edit My Profile","Editar mi Perfil"), letrasGrandesCnt);
			
			// The buttons use a blank style and no text, acting as invisible hit areas over the
			// rows drawn by the background texture and labels above.
			if(GUI.Button(new Rect (40,215,555,135),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "Mishistorias";
			}
			
			if(GUI.Button(new Rect (40,355,555,135),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "historiasSociales";
			}
			
			if(GUI.Button(new Rect (40,505,555,135),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "diarioPersonal";
			}
			
			if(GUI.Button(new Rect (40,645,555,135),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "SeleccionIdioma";
			}
			
			// Runs on every OnGUI call while a load is pending, covering the menu with the loading
			// image until the scene changes.
			if(tiempoCargando>0)
			{
				GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenCargando);
				// Starting at 0.1, the load fires once more than 0.1 seconds of accumulated
				// deltaTime has been added across calls.
				tiempoCargando+=1*Time.deltaTime;
				
				if(tiempoCargando>0.2f)
				{
					// Application.LoadLevel takes a scene name, so each nivelCargando value must
					// match a scene in the build.
					Application.LoadLevel(nivelCargando);
				}
			}
			
			// These top-bar buttons sit after the loading check, so a click here only shows the
			// loading image from the next OnGUI call on.
			if(GUI.Button(new Rect (10,0,85,60),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
			
			if(GUI.Button(new Rect (100,0,80,60),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "MisHistorias";
			}
			
			if(GUI.Button(new Rect (185,0,80,60),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "historiasSociales";
			}
			
			if(GUI.Button(new Rect (270,0,80,60),"",estiloEnBlanco))
			{
				tiempoCargando = 0.1f;
				nivelCargando = "SeleccionIdioma";
			}
			
			// The Android back key maps to Escape, so back also quits from the main menu.
			if(GUI.Button(new Rect(535,0,100,60),"", estiloEnBlanco) || Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		else if(estadoDelMenu==1)
		{
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenSinMenu);
			// The skin is set here and not restored, so the footer buttons below are also drawn
			// with it in this state.
			GUI.skin = skinGUI;
			
			if(doWindow0)
			{
				// Window ID 0 is reused by all three message screens; only one is drawn per call
				// since the states are exclusive.
				windowRect0 = GUI.Window(0, windowRect0, ventanaDescargarActualizacion, "");
				GUI.BeginGroup(new Rect(0,0,340,480));
				
				GUI.EndGroup();
			}
			
			// Turns finger drags into scroll steps of 15 design units, since the scroll view
			// inside the window does not react to touch on its own.
			foreach(Touch tc in Input.touches)
			{
				if(tc.phase == TouchPhase.Moved)
				{
					int pixeles = 3;
					int cantidad = 15;
					float tiempoNecesario = 0.05f;
					
					// Example: with posTouchX at 100 and a touch at 104, the 3-pixel dead zone is
					// exceeded, so the view scrolls left by 15 and posTouchX becomes 104.
					if(posTouchX < tc.position.x - pixeles)
					{//desplaza a la derecha
						// tiempoTouch is 0 on the first Moved event, so that event only records
						// the position; later consecutive moves scroll.
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.x -= cantidad;						
						}
						posTouchX = tc.position.x;
					}
					else if(posTouchX > tc.position.x + pixeles)
					{//desplaza a la izquierda
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.x += cantidad;						
						}
						posTouchX = tc.position.x;
					}
					if(posTouchY < tc.position.y - pixeles)
					{//desplaza hacia arriba
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.y += cantidad;						
						}
						posTouchY = tc.position.y;
					}
					else if(posTouchY > tc.position.y + pixeles)
					{//desplaza hacia abajo
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.y -= cantidad;						
						}
						posTouchY = tc.position.y;
					}
					
					// Touch y grows upward on screen, so dragging up raises scrollPosition.y above
					// and the content follows the finger.
					tiempoTouch++;
				}
				else
				{
					// Any non-Moved touch in the same loop resets the count, so a second resting
					// finger keeps scrolling from starting.
					tiempoTouch = 0;
				}
				
				if(tc.phase == TouchPhase.Canceled || tc.phase == TouchPhase.Ended)
				{
					tiempoTouch = 0;
				}
			}
			
			// Opens the store page for the app in the device's handler for that URL.
			if(GUI.Button(new Rect(535,0,100,60),"", estiloEnBlanco))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.anonimo");
			}
			
			// Returns to the main menu state without loading a scene.
			if(GUI.Button(new Rect (10,0,85,60),"",estiloEnBlanco))
			{
				estadoDelMenu = 0;
			}
		}
		else if(estadoDelMenu==2)//Puntuar Apliacacion
		{
			// Same layout and touch scrolling as state 1, with the rating window in place of the
			// update notice.
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenSinMenu);
			GUI.skin = skinGUI;
			
			if(doWindow0)
			{
				windowRect0 = GUI.Window(0, windowRect0, ventanaComentar, "");
				GUI.BeginGroup (new Rect(0f, 0f,340f,480f));
				
				GUI.EndGroup();
			}
			
			foreach(Touch tc in Input.touches)
			{
				if(tc.phase == TouchPhase.Moved)
				{
					int pixeles = 3;
					int cantidad = 15;
					float tiempoNecesario = 0.05f;
					
					if(posTouchX < tc.position.x - pixeles)
					{//desplaza a la derecha
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.x -= cantidad;						
						}
						posTouchX = tc.position.x;
					}
					else if(posTouchX > tc.position.x + pixeles)
					{//desplaza a la izquierda
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.x += cantidad;						
						}
						posTouchX = tc.position.x;
					}
					if(posTouchY < tc.position.y - pixeles)
					{//desplaza hacia arriba
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.y += cantidad;						
						}
						posTouchY = tc.position.y;
					}
					else if(posTouchY > tc.position.y + pixeles)
					{//desplaza hacia abajo
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.y -= cantidad;						
						}
						posTouchY = tc.position.y;
					}
					
					tiempoTouch++;
				}
				else
				{
					tiempoTouch = 0;
				}
				
				if(tc.phase == TouchPhase.Canceled || tc.phase == TouchPhase.Ended)
				{
					tiempoTouch = 0;
				}
			}
			
			if(GUI.Button(new Rect(535,0,100,60),"", estiloEnBlanco))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.anonimo");
			}
			
			if(GUI.Button(new Rect (10,0,85,60),"",estiloEnBlanco))
			{
				estadoDelMenu = 0;
			}
		}
		else if(estadoDelMenu==3)//cuenta bloqueada
		{
			// Locked-account screen: both top-bar buttons and Escape quit the application, so
			// nothing here returns to the main menu.
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenSinMenu);
			GUI.skin = skinGUI;
			
			if(doWindow0)
			{
				windowRect0 = GUI.Window(0, windowRect0, ventanaBloqueado, "");
				GUI.BeginGroup (new Rect(0f, 0f,340f,480f));
				
				GUI.EndGroup();
			}
			
			foreach(Touch tc in Input.touches)
			{
				if(tc.phase == TouchPhase.Moved)
				{
					int pixeles = 3;
					int cantidad = 15;
					float tiempoNecesario = 0.05f;
					
					if(posTouchX < tc.position.x - pixeles)
					{//desplaza a la derecha
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.x -= cantidad;						
						}
						posTouchX = tc.position.x;
					}
					else if(posTouchX > tc.position.x + pixeles)
					{//desplaza a la izquierda
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.x += cantidad;						
						}
						posTouchX = tc.position.x;
					}
					if(posTouchY < tc.position.y - pixeles)
					{//desplaza hacia arriba
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.y += cantidad;						
						}
						posTouchY = tc.position.y;
					}
					else if(posTouchY > tc.position.y + pixeles)
					{//desplaza hacia abajo
						if(tiempoTouch > tiempoNecesario)
						{
							scrollPosition.y -= cantidad;						
						}
						posTouchY = tc.position.y;
					}
					
					tiempoTouch++;
				}
				else
				{
					tiempoTouch = 0;
				}
				
				if(tc.phase == TouchPhase.Canceled || tc.phase == TouchPhase.Ended)
				{
					tiempoTouch = 0;
				}
			}
			
			if(GUI.Button(new Rect(535,0,100,60),"", estiloEnBlanco) || Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
			
			if(GUI.Button(new Rect (10,0,85,60),"",estiloEnBlanco))
			{
				Application.Quit();
			}
		}
		
		
		if(GUI.Button(new Rect (28,832,110,120),"", estiloEnBlanco))
		{
		}
		
		// The footer buttons are drawn after the state branches, so they appear on every screen,
		// including the locked one.
		if(GUI.Button(new Rect (230,864,350,40),Traductor.traducir("Visit us on Estudio.example","Visitanos en Estudio.example"),estiloLetraPie))
		{
			Application.OpenURL("http://estudio.example");
		}
		
		if(GUI.Button(new Rect (200,915,350,40),Traductor.traducir("Help: estudio.example/contacto/","Ayuda: estudio.example/contacto/"),estiloLetraPie))
		{
			Application.OpenURL("http://estudio.example/contacto/");
		}
		
		//resetear el GUI
		GUI.matrix = svMat;
	}
	
	/// <summary>
	/// Window body for state 1; the vertical and horizontal groups only wrap the scroll view, which
	/// holds all the content.
	/// </summary>
	void ventanaDescargarActualizacion(int windowID)
	{
		GUILayout.BeginVertical();//se inicia la diagramacion en vertical
		GUILayout.BeginHorizontal();//se inicia la diagramacion horizontal
		
		// Reads and writes the shared scrollPosition, so the touch code in OnGUI and the scrollbar
		// drive the same offset.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		
		GUILayout.Label(Traductor.traducir("Upgrade the Application","Actualiza la Aplicacion"),"TextoTituloVerde");
		GUILayout.Label("","CamposFormulario");
		GUILayout.Label(Traductor.traducir("Do not miss any new version upgrades.","Puedes estar perdiendote mejoras importantes."),"CamposFormulario");
		GUILayout.Label(Traductor.traducir("\nDownload the new version and will enjoy improvements in every way. \n\nIf you want to give download press arrow \"Next\", if not give it press arrow of \"Previous\". or...",
		                                   "\nDescarga la nueva version y disfrutaras de mejoras en todos los sentidos. \n\nSi quieres descargarla dale a la flecha de \"Siguiente\", si no dale a la flecha de \"Anterior\". O..."),"CamposFormularioPequeno");

		// The download button sits inside the scroll view, so it may only be reachable after
		// scrolling on small windows.
		if(GUILayout.Button(Traductor.traducir("\nDownload","\nDescargar"),"TextoTituloVerde"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.anonimo");
		}
		
		GUILayout.EndScrollView();
		
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// Window body for state 2, built the same way as the update window with rating text and a
	/// button that opens the store page.
	/// </summary>
	void ventanaComentar(int windowID)
	{
		GUILayout.BeginVertical();//se inicia la diagramacion en vertical
		GUILayout.BeginHorizontal();//se inicia la diagramacion horizontal
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		
		GUILayout.Label(Traductor.traducir("Rate us!","Puntuanos!"),"TextoTituloVerde");
		GUILayout.Label("","CamposFormulario");
		GUILayout.Label(Traductor.traducir("Your opinion counts","Tu opinion cuenta"),"CamposFormulario");
		GUILayout.Label(Traductor.traducir("\nThanks to the users we improved every day. Leave your comment, We will be very grateful.",
		                                   "\nGracias a los usuarios mejoramos cada dia. Dejanos tu comentario, te estaremos muy agradecidos."),"CamposFormularioPequeno");
		
		if(GUILayout.Button(Traductor.traducir("\nRate App","\nPuntuar Aplicacion"),"TextoTituloVerde"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.anonimo");
		}
		
		GUILayout.EndScrollView();
		
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Window body for state 3; it has only labels and no button, so the only actions on this
	/// screen are the quit buttons and footer links in OnGUI.
	/// </summary>
	void ventanaBloqueado(int windowID)
	{
		GUILayout.BeginVertical();//se inicia la diagramacion en vertical
		GUILayout.BeginHorizontal();//se inicia la diagramacion horizontal
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		
		GUILayout.Label(Traductor.traducir("Account Locked","Cuenta Bloqueada"),"TextoTituloVerde");
		GUILayout.Label("","CamposFormulario");
		GUILayout.Label(Traductor.traducir("For reasons that we can not write here has been denied access to your account","Por razones que aqui no le podemos describir, se ha prohibido el acceso a su cuenta"),"CamposFormularioPequeno");
		GUILayout.Label(Traductor.traducir("\nSend an email to soporte@estudio.example to solve this problem. If you have been punished for any reason, you will impose the appropriate punishment.",
		                                   "\nEnvie un correo a soporte@estudio.example para solucionar este problema. Si ha sido sancionado por alguna razon, se le impondra el castigo pertinente."),"CamposFormularioPequeno");
		GUILayout.Label(Traductor.traducir("\nUntil then you can not access any section of the application, but your settings and stories are saved.",
		                                   "\nHasta entonces no podra acceder a ningun apartado de la aplicacion, pero sus datos y configuraciones seguiran guardados."),"CamposFormularioPequeno");
		GUILayout.Label(Traductor.traducir("\nWe apologize for any discomfort","\nSentimos las Molestias"),"CamposFormulario");
		
		GUILayout.EndScrollView();
		
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
}
