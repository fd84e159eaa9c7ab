/*
 * Drives a Unity screen for reading and answering stories shared by other users, fetched over HTTP
 * from a remote server. Awake starts RecibirHistorias, which fills the main story arrays and then
 * chains RecibirHistoriasAlAzar; a search fills a third set of arrays on demand. On each OnGUI
 * pass, estadoDelMenu picks which of three window functions draws inside one scaled window, and
 * for the list states it points the shared EnVista arrays at the matching data set. Replies and
 * abuse reports are sent by coroutines that reset their one-shot flags when they fail. Scene
 * changes go through tiempoCargando, which shows a loading image briefly before the level loads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// MonoBehaviour holding the state, data arrays and GUI drawing for the story browser; all network
/// work runs in coroutines started from this component.
/// </summary>
public class HistoriasSociales : MonoBehaviour
{
	/// <summary>
	/// Each endpoint URL already ends with the shared static query parameter, so every coroutine
	/// appends its own parameters starting with '&amp;'. The static field is initialized before
	/// these instance initializers run.
	/// </summary>
	private string enviarContestacion = "http://zalreren.example/Anonimo/enviarContestacion.php?"+contrasenaBaseDeDatos;
	private string recibirHistorias = "http://zalreren.example/Anonimo/recibirHistoriasSociales.php?"+contrasenaBaseDeDatos;
	private string recibirHistoriasAlAzar = "http://zalreren.example/Anonimo/recibirHistoriasSocialesComentadas.php?"+contrasenaBaseDeDatos;
	private string recibirHistoriasBuscar = "http://zalreren.example/Anonimo/recibirHistoriasSocialesBuscar.php?"+contrasenaBaseDeDatos;
	private string denunciarHistoria = "http://zalreren.example/Anonimo/denunciarHistoria.php?"+contrasenaBaseDeDatos;

	/// <summary>
	/// Per-axis factor from the 640x960 layout to the real screen, rebuilt at the start of every
	/// OnGUI call.
	/// </summary>
	private Vector3 scale;
	float originalWidth = 640;  // define here the original resolution
	float originalHeight = 960;
	
	public Texture2D imagenPrincipal;
	/// <summary>
	/// Counts successive Moved-phase touch updates in ControlTouch; scrolling only starts once it
	/// is above zero.
	/// </summary>
	float tiempoTouch;
	public GUIStyle estiloEnBlanco;	
	bool doWindow0 = true;
	
	/// <summary>
	/// One window rectangle is shared by all three window functions, so switching state keeps the
	/// same position and size.
	/// </summary>
	Rect windowRect0 = new Rect (30, 80, 580, 730);
	
	/// <summary>
	/// State 0 shows the main list, 1 the list from RecibirHistoriasAlAzar, 2 the search results
	/// and search box, 3 one opened story, 4 the report form. OnGUI sets 99 while a scene is
	/// loading, which matches no drawing branch and no Escape case.
	/// </summary>
	public int estadoDelMenu = 0;
	public float posTouchX, posTouchY;
	public GUISkin skinGUI;
	public Vector2 scrollPosition;
	private string titulo = string.Empty;
	private string fecha = string.Empty;
	private string contestacion = string.Empty;
	/// <summary>
	/// Zero means idle; any positive value starts the loading countdown in OnGUI.
	/// </summary>
	private float tiempoCargando = 0;
	public Texture2D imagenCargando;
	private string nivelCargando;
	private string mensajeEstadoerror = string.Empty;
	/// <summary>
	/// Blocks a second reply send; EnviarContestacion clears it on failure, and nothing else in
	/// this class resets it, so after a success it stays set until the component is created again
	/// with a new scene load.
	/// </summary>
	private bool historiaEnviada = false;

	/// <summary>
	/// Raw response text and its '|' fields, shared by all three receiving coroutines, so whichever
	/// response arrives last overwrites them.
	/// </summary>
	string contenidoComprobar;
	string[] infoContenidoComprobar;
	public string[] tituloHistoria;
	public string[] historiasUsuario;
	public string[] fechaHistoria;
	
	/// <summary>
	/// Filled by RecibirHistoriasAlAzar with the same record layout as the main arrays.
	/// </summary>
	public string[] tituloHistoriaComentadas;
	public string[] historiasUsuarioComentadas;
	public string[] fechaHistoriaComentadas;
	
	public string[] tituloHistoriaBuscar;
	public string[] historiasUsuarioBuscar;
	public string[] fechaHistoriaBuscar;
	
	/// <summary>
	/// Server ids parallel to each title array, index for index; the selected id is sent back when
	/// replying or reporting.
	/// </summary>
	public string[] idUnico;
	public string[] idUnicoComentadas;
	public string[] idUnicoBuscar;
	/// <summary>
	/// Id of the story opened from the list, used by EnviarContestacion and DenunciarHistoria.
	/// </summary>
	public string idUnicoActual;

	/// <summary>
	/// These four fields are plain array references reassigned in OnGUI to one of the three data
	/// sets, so they alias the data arrays rather than copying them.
	/// </summary>
	public string[] tituloHistoriaEnVista;
	public string[] historiasUsuarioEnVista;
	public string[] fechaHistoriaEnVista;
	public string[] idUnicoEnVista;
	
	/// <summary>
	/// Index into the EnVista arrays of the story opened in state 3 and shown in state 4.
	/// </summary>
	public int historiaSeleccionada = 0;
	
	/// <summary>
	/// Index of the first record drawn on the current page; pages hold up to 10 rows in both the
	/// list and the answers view.
	/// </summary>
	int registroMostrar = 0;
	/// <summary>
	/// Throttle for the search button: zero allows a search, and after a search it grows by frame
	/// time until it passes 3 and drops back to zero.
	/// </summary>
	float tiempoBuscar = 0;
	string cadenaBuscar = string.Empty;
	/// <summary>
	/// Blocks repeated reports of the same story; reset on a failed request and when leaving state
	/// 4.
	/// </summary>
	private bool historiaDenunciada = false;
	public GUIStyle estiloLetraPie;
	static string contrasenaBaseDeDatos = "contrasenaBaseDeDatos=YOUR_DATABASE_PASSWORD";

	/// <summary>
	/// The status text is shown in the list window while the array it displays is still empty, so
	/// it is set before the first request starts.
	/// </summary>
	void Awake ()
	{
		mensajeEstadoerror = Traductor.traducir(new string[]{"Looking for stories...","Buscando Historias..."});
		StartCoroutine (RecibirHistorias());
	}
	void Update()
	{
		// From the three list states Escape leaves for the main menu scene; from a story or the
		// report form it returns to the main list at its first page.
		if(Input.GetKeyDown(KeyCode.Escape))
		{				
			if(estadoDelMenu == 0) { mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			else if(estadoDelMenu == 1) { mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			else if(estadoDelMenu == 2) { mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			else if(estadoDelMenu == 3) { mensajeEstadoerror = string.Empty; registroMostrar = 0; estadoDelMenu = 0; }
			else if(estadoDelMenu == 4) { historiaDenunciada = false; mensajeEstadoerror = string.Empty; registroMostrar = 0; estadoDelMenu = 0; }
		}
	}
	/// <summary>
	/// Applies the scale matrix, draws the background, window, touch scrolling and top menu buttons
	/// for the current state, then the loading screen and footer links, and finally restores the
	/// matrix it saved.
	/// </summary>
	void OnGUI ()
	{
		// Example: on a 1280x1920 screen both factors are 2, so every rectangle laid out for
		// 640x960 is drawn at double size.
		scale.x=Screen.width/originalWidth; // calculate hor scale
		scale.y=Screen.height/originalHeight; // calculate vert scale
		scale.z=1;
		// The previous matrix is kept so the scaling does not leak into GUI drawn by other
		// scripts.
		var svMat = GUI.matrix; 
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		
		// The five hidden top buttons are the same in every state except for the last button,
		// whose action differs in states 3 and 4.
		if(estadoDelMenu == 0)
		{
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenPrincipal);
			
			GUI.skin = skinGUI;
			if(doWindow0)
			{
				windowRect0 = GUI.Window (0, windowRect0, ventanaHistoriasSociales,string.Empty); 
				
				//GUI de abajo
				GUI.BeginGroup(new Rect (0, 0, 340, 480));
				GUI.EndGroup();	
			}
			ControlTouch();
			
			// State 0 shows the main list by pointing the view arrays at the data from
			// RecibirHistorias.
			tituloHistoriaEnVista = tituloHistoria;
			historiasUsuarioEnVista = historiasUsuario;
			fechaHistoriaEnVista = fechaHistoria;
			idUnicoEnVista = idUnico;
			
			//GUI de los menus
			if(GUI.Button(new Rect(10,0, 85, 60),string.Empty,estiloEnBlanco))			
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			
			// Each hidden button only schedules a scene name; the scene loads later through the
			// tiempoCargando countdown below.
			if(GUI.Button(new Rect(100,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MisHistorias"; }

			if(GUI.Button(new Rect(185,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "historiasSociales"; }
			
			if(GUI.Button(new Rect(270,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "SeleccionIdioma"; }
			
			if(GUI.Button(new Rect(535,0, 100, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
		}
		if(estadoDelMenu == 1)
		{
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenPrincipal);
			
			GUI.skin = skinGUI;
			if(doWindow0)
			{
				windowRect0 = GUI.Window (0, windowRect0, ventanaHistoriasSociales,string.Empty); 
				
				//GUI de abajo
				GUI.BeginGroup(new Rect (0, 0, 340, 480));
				GUI.EndGroup();	
			}
			ControlTouch();
			
			// State 1 points the view at the arrays filled by RecibirHistoriasAlAzar.
			tituloHistoriaEnVista = tituloHistoriaComentadas;
			historiasUsuarioEnVista = historiasUsuarioComentadas;
			fechaHistoriaEnVista = fechaHistoriaComentadas;		
			idUnicoEnVista = idUnicoComentadas;
			//GUI de los menus
			if(GUI.Button(new Rect(10,0, 85, 60),string.Empty,estiloEnBlanco))			
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			
			if(GUI.Button(new Rect(100,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MisHistorias"; }

			if(GUI.Button(new Rect(185,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "historiasSociales"; }
			
			if(GUI.Button(new Rect(270,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "SeleccionIdioma"; }
			
			if(GUI.Button(new Rect(535,0, 100, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
		}
		if(estadoDelMenu == 2)
		{
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenPrincipal);
			
			GUI.skin = skinGUI;
			if(doWindow0)
			{
				windowRect0 = GUI.Window (0, windowRect0, ventanaHistoriasSociales,string.Empty); 
				
				//GUI de abajo
				GUI.BeginGroup(new Rect (0, 0, 340, 480));
				GUI.EndGroup();	
			}
			ControlTouch();
			
			// State 2 points the view at the search results; these arrays stay as they were until
			// RecibirHistoriasBuscar fills them.
			tituloHistoriaEnVista = tituloHistoriaBuscar;
			historiasUsuarioEnVista = historiasUsuarioBuscar;
			fechaHistoriaEnVista = fechaHistoriaBuscar;
			idUnicoEnVista = idUnicoBuscar;
			
			//GUI de los menus
			if(GUI.Button(new Rect(10,0, 85, 60),string.Empty,estiloEnBlanco))			
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			
			if(GUI.Button(new Rect(100,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MisHistorias"; }

			if(GUI.Button(new Rect(185,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "historiasSociales"; }
			
			if(GUI.Button(new Rect(270,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "SeleccionIdioma"; }
			
			if(GUI.Button(new Rect(535,0, 100, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
		}
		
		else if(estadoDelMenu == 3)
		{
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenPrincipal);
			
			GUI.skin = skinGUI;
			if(doWindow0)
			{
				// State 3 keeps the view arrays as they were when the story was opened, so
				// historiaSeleccionada still indexes the same list.
				windowRect0 = GUI.Window (0, windowRect0, ventanaVerHistoria,string.Empty);
				
				//GUI de abajo
				GUI.BeginGroup(new Rect (0, 0, 340, 480));
				GUI.EndGroup();	
			}
			ControlTouch();
			
			//GUI de los menus
			if(GUI.Button(new Rect(10,0, 85, 60),string.Empty,estiloEnBlanco))			
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			
			if(GUI.Button(new Rect(100,0, 80, 60),string.Empty,estiloEnBlanco))		
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MisHistorias"; }

			if(GUI.Button(new Rect(185,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "historiasSociales"; }
			
			if(GUI.Button(new Rect(270,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "SeleccionIdioma"; }
			
			// Here the last button acts as a back button to the main list instead of leaving the
			// scene.
			if(GUI.Button(new Rect(535,0, 100, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; registroMostrar = 0; estadoDelMenu = 0; }
		}
		else if(estadoDelMenu == 4)
		{
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenPrincipal);
			
			GUI.skin = skinGUI;
			if(doWindow0)
			{
				// The report form reads the same selected story as state 3.
				windowRect0 = GUI.Window (0, windowRect0, ventanaDenunciarAbuso,string.Empty); 
				
				//GUI de abajo
				GUI.BeginGroup(new Rect (0, 0, 340, 480));
				GUI.EndGroup();	
			}
			ControlTouch();
			
			//GUI de los menus
			if(GUI.Button(new Rect(10,0, 85, 60),string.Empty,estiloEnBlanco))			
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MenuPrincipal"; }
			
			if(GUI.Button(new Rect(100,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "MisHistorias"; }

			if(GUI.Button(new Rect(185,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "historiasSociales"; }
			
			if(GUI.Button(new Rect(270,0, 80, 60),string.Empty,estiloEnBlanco))					
			{ mensajeEstadoerror = string.Empty; tiempoCargando = 0.1f; nivelCargando = "SeleccionIdioma"; }
			
			// Leaving the report form clears historiaDenunciada, so the same story can be reported
			// again on a later visit.
			if(GUI.Button(new Rect(535,0, 100, 60),string.Empty,estiloEnBlanco))					
			{ historiaDenunciada = false; mensajeEstadoerror = string.Empty; registroMostrar = 0; estadoDelMenu = 0; }
		}
		
		// Loading countdown: starting at 0.1 and adding frame time, the level loads once the value
		// passes 0.2, giving the loading image about a tenth of a second on screen.
		if(tiempoCargando > 0)
		{
			// Setting 99 stops every state branch from drawing on later passes while the loading
			// image is shown.
			estadoDelMenu = 99;
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenCargando);
			tiempoCargando += 1*Time.deltaTime;
			if(tiempoCargando > 0.2f)
			{ Application.LoadLevel(nivelCargando); }
		}
		
		//botones de la parte de debajo de todas las escenas
		if(GUI.Button(new Rect(28, 832, 110, 120 ),string.Empty,estiloEnBlanco))
		{}
		
		// Footer links open the site's home and contact pages, with the label chosen from an
		// English/Spanish pair by Traductor.traducir.
		if (GUI.Button (new Rect (230, 864, 350, 40),Traductor.traducir(new string[]{"Visit us on Zalreren.example","Visitanos en Zalreren.example"}),estiloLetraPie))
		{ Application.OpenURL("http://zalreren.example"); }
		if (GUI.Button (new Rect (200, 915, 350, 40),Traductor.traducir(new string[]{"Help: zalreren.example/contacto/","Ayuda: zalreren.example/contacto/"}),estiloLetraPie))
		{ Application.OpenURL("http://zalreren.example/contacto/"); }
		
		// Restores the saved matrix so the scaling applies only to this script's GUI.
		GUI.matrix = svMat;
	}

	/// <summary>
	/// Draws one story with its answers paged by 10, the reply box with its send button, and a link
	/// to the report form.
	/// </summary>
	void ventanaVerHistoria(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		
		//Texto del titulo de la historia
		GUILayout.Label(tituloHistoriaEnVista[historiaSeleccionada],"TextoTituloVerde");
		
		// The story body holds the story text and its answers separated by '{': element 0 is the
		// story and elements 1 onward are answers, so a body with no '{' gives a length of 1.
		string[] textoInvidiual = historiasUsuarioEnVista[historiaSeleccionada].Split('{');
		GUILayout.Label(mensajeEstadoerror,"CamposFormulariosFallado");
		
		GUILayout.Label(string.Empty,"CamposFormulario");
		GUILayout.Label(Traductor.traducir(new string[]{"Story: ","Historia: "}),"CamposFormulario");
		// registroMostrar is set to 1 when a story is opened, so the answer loop starts after the
		// story text in element 0.
		GUILayout.Label(textoInvidiual[0],"CamposHistoriasLeer");
		GUILayout.Label(string.Empty,"CamposFormulario");
		
		GUILayout.Label(Traductor.traducir(new string[]{"Answers: ","Respuestas: "}),"CamposFormulario");
			
		if(textoInvidiual.Length == 1)
		{
			GUILayout.Label(Traductor.traducir(new string[]{"Still no answers to this story.", "Aun no hay respuestas a esta historia."}),"CamposFormularioPequeno");
		}
		else
		{
			// Draws up to 10 answers starting at registroMostrar; example: with 21 pieces and
			// registroMostrar 1, answers 1 to 10 are shown.
			for(int i = registroMostrar, j = 0; i < textoInvidiual.Length && j < 10; i++, j++ )
			{
				GUILayout.Label(textoInvidiual[i],"CamposHistoriasRespuesta");
				GUILayout.Label(string.Empty,"CamposFormulario");
			}		
		}
		
		//pestañas
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		// Previous appears from the second page on; stepping from 11 back gives 1, and any result
		// at or below zero is clamped to 0.
		if(registroMostrar >= 10)
		{ if(GUILayout.Button(Traductor.traducir(new string[]{"Previous","Anteriores"}),"PestaniasMenus"))
			{
				scrollPosition.x = 0;
				scrollPosition.y = 0;
				registroMostrar -= 10;
				if(registroMostrar <= 0){ registroMostrar = 0; }
			}
		}

		//Cuadro para mostrar la pagina y las pags
		if((textoInvidiual.Length)/10 > 0)
		{	
			// Page count adds 8 before dividing, which accounts for element 0 being the story: 21
			// pieces (20 answers) give (21+8)/10 = 2 pages, and registroMostrar 11 shows page
			// (11/10)+1 = 2.
			GUILayout.Label("Pag "+((registroMostrar/10)+1)+"/"+ ((textoInvidiual.Length+8)/10),"PestaniasMenus");
		}
		
		// Next appears while another page remains: with 21 pieces, 1 < 11 shows it, and after
		// moving to 11 it hides because 11 < 11 is false.
		if(registroMostrar < textoInvidiual.Length - 10)
		{ if(GUILayout.Button(Traductor.traducir(new string[]{"Next","Siguientes"}),"PestaniasMenus"))
			{ 
				scrollPosition.x = 0;
				scrollPosition.y = 0;
				registroMostrar += 10;
				// Keeps the start index inside the array if a step would pass its end.
				if(registroMostrar >= textoInvidiual.Length){ registroMostrar = textoInvidiual.Length - 1; }
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.Label(string.Empty,"CamposFormulario");
		
		GUILayout.Label(Traductor.traducir(new string[]{"Write Reply: ","Escribir Contestacion: "}),"CamposFormulario");
		contestacion = GUILayout.TextArea (contestacion,6000,"CamposFormulariosIntroducir");
		GUILayout.Label(Traductor.traducir(new string[]{"Write a message in reply to this story, the user could read but will not know who wrote it.", "Escribe un mensaje como contestacion a esta historia, el usuario lo podra leer pero no sabra quien lo ha escrito."}),"CamposFormularioPequeno");
		
		// The && order means VerificarEscribirhistoria runs only on a click, and the send is still
		// refused when historiaEnviada is already set. The flag is raised right after starting the
		// coroutine so a second click cannot start another request.
		if (GUILayout.Button (Traductor.traducir(new string[]{"\nSend!","\nEnviar!"}),"TextoTituloVerde") && VerificarEscribirhistoria() && !historiaEnviada)
		{ 
			StartCoroutine (EnviarContestacion());
			historiaEnviada = true;
		}
		
		GUILayout.Label(string.Empty,"CamposFormularioPequeno");
		GUILayout.Label("        ------------------------------------------------------","CamposFormularioPequeno");
		
		//Denunciar Historia
		if (GUILayout.Button (Traductor.traducir(new string[]{"  Report incidence","  Denunciar Abuso"}),"CamposFormularioPequeno"))
		{ 
			// Opening the report form keeps historiaSeleccionada, so the form shows the title of
			// the story just read.
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 4;
		}
		
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Validates the reply before sending and puts its outcome in the status label. When a reply
	/// was already sent it only changes the message and still returns true; the caller's
	/// historiaEnviada check then blocks the send.
	/// </summary>
	bool VerificarEscribirhistoria()
	{
		bool resultado = true;
		string mensajeFallo = string.Empty;
		mensajeFallo = Traductor.traducir(new string[]{"Testing Data","Comprobando Datos"});
		// An empty or null reply is the only case that returns false.
		if(historiaEnviada){ mensajeFallo = Traductor.traducir(new string[]{"Before returning to answer will have to return to the main menu, we do this to prevent spam.","Antes de volver a contestar tendra que volver al menu principal, esto lo hacemos para evitar el spam."}); }
		else if (contestacion == string.Empty || contestacion == null)
		{ mensajeFallo = Traductor.traducir(new string[]{"- The reply can not be empty","- La contestacion no puede estar vacia"}); resultado = false;}	
		
		// Scrolling to the top makes the status label, drawn near the top of the story window,
		// visible after the click.
		scrollPosition.x = 0;
		scrollPosition.y = 0;
		mensajeEstadoerror = mensajeFallo;
		return resultado;
	}
	
	/// <summary>
	/// Sends the reply for idUnicoActual with the stored user email and reports success or failure
	/// in the status label; any failure clears historiaEnviada so the user can try again.
	/// </summary>
	IEnumerator EnviarContestacion()
	{
		// The reply passes through HerramientasSistema.ReemplazarCaracteres and then URL escaping
		// before it goes into the query string.
		WWW hs_get = new WWW(enviarContestacion+
		                   "&idUnico="+WWW.EscapeURL(idUnicoActual)+
		                   "&contestacion="+WWW.EscapeURL(HerramientasSistema.ReemplazarCaracteres(contestacion))+
		                   "&usuario="+WWW.EscapeURL(PlayerPrefs.GetString("correo")));
		yield return hs_get;
		
		// A transport error leaves the reply text in place so it can be sent again.
		if (hs_get.error != null) 
		{ 
			print("error al crear nueva historia: "+hs_get.error);  
			historiaEnviada = false;
			mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
		}
		else
		{
			try
			{
				// The server answers with a number; only 1 counts as success, another number takes
				// the else branch, and non-numeric text throws into the catch.
				if(int.Parse(hs_get.text) == 1)//se inicia bien
				{ 
					mensajeEstadoerror = Traductor.traducir(new string[]{"Reply sent correctly, it will not be visible to you until you return to the main menu.","Contestacion enviada correctamente, no sera visible para ti hasta que vuelvas al menu principal."});
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					titulo = string.Empty;
					contestacion = string.Empty;
					print("La historia se ha creado correctamente");
					
					// Persistent counter in PlayerPrefs: the first three successful sends raise it
					// from 0 to 3, and every success after that shows an ad instead.
					if(PlayerPrefs.GetInt("VecesPublicacion") >= 3)
					{ AdBuddizBinding.showAd ();}
					else
					{ PlayerPrefs.SetInt("VecesPublicacion",PlayerPrefs.GetInt("VecesPublicacion") + 1); }
				}
				else
				{ 
					historiaEnviada = false;
					mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
					print("El servidor no ha devuelto respuesta");
				}
			}
			catch
			{ 
				historiaEnviada = false;
				mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
				print("Hay un fallo con crear nueva historia en el codigo");
			}
		}
	}
	
	/// <summary>
	/// Shared window for states 0, 1 and 2: tab buttons, one page of up to 10 titles with dates,
	/// paging controls, and in state 2 the search box.
	/// </summary>
	void ventanaHistoriasSociales(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		
		//Texto del titulo de la historia
		GUILayout.Label(Traductor.traducir(new string[]{"World Stories","Historias del Mundo"}),"TextoTituloVerde");
				
		//pestañas
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
				
		// Each tab resets paging and scroll and switches state; OnGUI then points the view arrays
		// at that tab's data.
		if(GUILayout.Button(Traductor.traducir(new string[]{"Stories","Historias"}),"PestaniasMenus"))
		{ 
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 0;
			mensajeEstadoerror = string.Empty;
		}
		if(GUILayout.Button(Traductor.traducir(new string[]{"Random","Al Azar"}),"PestaniasMenus"))
		{ 
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 1;
			mensajeEstadoerror = string.Empty;
		}
		if(GUILayout.Button(Traductor.traducir(new string[]{"Search","Buscar"}),"PestaniasMenus"))
		{ 
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 2;
			mensajeEstadoerror = string.Empty;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		//Cuadros que te llevan a leer las historias con su titulo y su fecha
		for(int i = registroMostrar, j = 0; i < tituloHistoriaEnVista.Length && j < 10; i++, j++ )
		{
			try 
			{	
				// Opening a story sets registroMostrar to 1 because the story view uses it as the
				// first answer index.
				if (GUILayout.Button (tituloHistoriaEnVista[i],"Espaciohistorias"))
				{
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					registroMostrar = 1;
					estadoDelMenu = 3;
					historiaSeleccionada = i;
					idUnicoActual = idUnicoEnVista[i];
				}
				GUILayout.Label(fechaHistoriaEnVista[i], "FechaHistorias");
			}
			catch{}
		}

		// An empty list shows the status text instead of paging controls, such as the searching
		// message or a server error.
		if(tituloHistoriaEnVista.Length == 0)
		{
			GUILayout.Label(mensajeEstadoerror,"CamposFormulariosFallado");
		}
		else
		{
			GUILayout.BeginVertical();
			GUILayout.BeginHorizontal();
			// Same paging as the answers view but starting at 0; example: with 25 titles the pages
			// start at 0, 10 and 20.
			if(registroMostrar >= 10)
			{ if(GUILayout.Button(Traductor.traducir(new string[]{"Previous","Anteriores"}),"PestaniasMenus"))
				{
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					registroMostrar -= 10;
					if(registroMostrar <= 0){ registroMostrar = 0; }
				}
			}

			//Cuadro para mostrar la pagina y las pags
			if((tituloHistoriaEnVista.Length)/10 > 0)
			{	
				// Total pages round up: 25 titles give (25+9)/10 = 3, while exactly 10 give 1. The
				// label only appears once there are at least 10 titles.
				GUILayout.Label("Pag "+((registroMostrar/10)+1)+"/"+ ((tituloHistoriaEnVista.Length+9)/10),"PestaniasMenus");
			}
			
			// Next shows while registroMostrar < Length - 10; with 25 titles it shows at 0 and 10,
			// then hides at 20.
			if(registroMostrar < tituloHistoriaEnVista.Length - 10)
			{ if(GUILayout.Button(Traductor.traducir(new string[]{"Next","Siguientes"}),"PestaniasMenus"))
				{ 
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					registroMostrar += 10;
					if(registroMostrar >= tituloHistoriaEnVista.Length){ registroMostrar = tituloHistoriaEnVista.Length - 1; }
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();		
		}
		
		// The search box only appears on the Search tab.
		if(estadoDelMenu == 2)
		{
			GUILayout.Label(string.Empty,"CamposFormulario");
			GUILayout.Label(Traductor.traducir(new string[]{"Search string: ", "Cadena a buscar: "}),"CamposFormulario");
			cadenaBuscar = GUILayout.TextArea (cadenaBuscar,6000,"CamposFormulariosIntroducir");
			GUILayout.Label(Traductor.traducir(new string[]{"Write the text string match a title to search, may be similar or contain the string.", "Escribe la cadena de texto que coincida con un titulo a buscar, puede ser parecido o contener la cadena."}),"CamposFormularioPequeno");
			//Boton de Buscar
			if (GUILayout.Button (Traductor.traducir(new string[]{"\nSearch!","\nBuscar!"}),"TextoTituloVerde") && tiempoBuscar == 0)
			{ 
				scrollPosition.x = 0;
				scrollPosition.y = 0;
				mensajeEstadoerror = Traductor.traducir(new string[]{"Searching on the Server","Buscando en el servidor"});
				// Starting the throttle with the request lets the button work again only after
				// tiempoBuscar passes 3 and resets to zero.
				tiempoBuscar = 0.1f;
				StartCoroutine (RecibirHistoriasBuscar());
			}
		}
		
		// The throttle only advances while this window is being drawn, so time spent in other
		// states does not count toward the 3-unit limit.
		if(tiempoBuscar > 0){ tiempoBuscar += 1*Time.deltaTime; }
		if(tiempoBuscar > 3){ tiempoBuscar = 0;}
		
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	/// <summary>
	/// Report form: shows the selected story's title read-only and sends a single report per visit
	/// unless the request fails.
	/// </summary>
	void ventanaDenunciarAbuso(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		
		//Texto del titulo de la historia
		GUILayout.Label(Traductor.traducir(new string[]{"Report incidence","Denunciar Abuso"}),"TextoTituloVerde");
		GUILayout.Label(mensajeEstadoerror,"CamposFormulariosFallado");
		GUILayout.Label(string.Empty,"CamposFormulario");
		GUILayout.Label(Traductor.traducir(new string[]{"If you think this story or any of her replys do not correspond to a polite and acceptable language, we will discuss in person the situation and take appropriate measures","Si cree que esta historia o alguno de sus comentarios no corresponde con un lenguaje educado y aceptable, estudiaremos en persona la situacion y tomaremos las medidas pertinentes."}),"CamposFormularioPequeno");
		GUILayout.Label(string.Empty,"CamposFormulario");
		
		GUILayout.Label(Traductor.traducir(new string[]{"Tittle: ", "Historia a denunciar:"}),"CamposFormulario");
		// Disabling the GUI around the text area shows the title without letting it be edited; the
		// returned text is discarded.
		GUI.enabled = false;
		GUILayout.TextArea (tituloHistoriaEnVista[historiaSeleccionada],20,"CamposFormulariosIntroducir");
		GUI.enabled = true;
		
		GUILayout.Label(Traductor.traducir(new string[]{"To ensure that this system is not used as revenge and / or fraud, we'll check it manually.","Para asegurarnos de que no se usa este sistema como venganza y/o estafa, lo revisaremos manualmente."}),"CamposFormularioPequeno");
		if (GUILayout.Button (Traductor.traducir(new string[]{"\nReport","\nDenunciar"}),"TextoTituloVerde"))
		{ 
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			// historiaDenunciada is set right after starting the request, so more clicks only show
			// the already-reported message until a failure clears it.
			if(!historiaDenunciada)
			{
				mensajeEstadoerror = Traductor.traducir(new string[]{"Conecting to server...","Conectando con el servidor..."});
				StartCoroutine (DenunciarHistoria());
				historiaDenunciada = true;
			}
			else
			{
				mensajeEstadoerror = Traductor.traducir(new string[]{"Story has already been reported","La historia ha sido ya reportada"});
			}
		}
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Downloads the main story list and chains the request for the second list. The response is
	/// '|'-separated: field 0 is a status (1 for data), field 1 the record count, then one field
	/// per record.
	/// </summary>
	IEnumerator RecibirHistorias()
	{
		// The user email and language id come from PlayerPrefs, where other scenes store them.
		WWW hs_get = new WWW(recibirHistorias+
		                   "&usuario="+WWW.EscapeURL(PlayerPrefs.GetString("correo"))+
		                   "&idioma="+WWW.EscapeURL(PlayerPrefs.GetString("idiomaId")));
		yield return hs_get;
		
		if (hs_get.error != null) 
			{ 
			print("error al crear nueva historia: "+hs_get.error);  
			mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
		}
		else
			{
			try
			{
			   // Concatenating with string.Empty turns a null text into an empty string before
			   // splitting.
			   contenidoComprobar = string.Empty + hs_get.text;
			   infoContenidoComprobar = contenidoComprobar.Split('|');
				
				// Status 0 only logs a message; parsing field 1 below then decides whether the
				// status label is cleared or the catch sets an error.
				if(int.Parse(infoContenidoComprobar[0]) == 0)
				{ 
					print("Fallo con los datos, la cuenta no existe o la contrasena no es correcta");
				}
				else if (int.Parse(infoContenidoComprobar[0]) == 1)
				{
					// The count in field 1 sizes all four parallel arrays, so record i is field
					// i+2. A count larger than the number of records throws into the catch.
					tituloHistoria = new string[int.Parse(infoContenidoComprobar[1])];//pillamos el numero de historias para crear el array
					historiasUsuario = new string[int.Parse(infoContenidoComprobar[1])];
					fechaHistoria = new string[int.Parse(infoContenidoComprobar[1])];
					
					idUnico = new string[int.Parse(infoContenidoComprobar[1])];
					
					for(int i = 0; i < historiasUsuario.Length; i++)
					{
						// Each record is split on '}' into title, body, date and id, in that
						// order; the body may hold '{' separators used by the story view.
						string[] infoContenidoComprobarTemporal = infoContenidoComprobar[i+2].Split('}');
						tituloHistoria[i] = infoContenidoComprobarTemporal[0];
						historiasUsuario[i] = infoContenidoComprobarTemporal[1];
						fechaHistoria[i] = infoContenidoComprobarTemporal[2];
						
						idUnico[i] = infoContenidoComprobarTemporal[3];
					}	
					// The second list is only requested after the first one parsed with status 1.
					StartCoroutine (RecibirHistoriasAlAzar());
				}
					print("Historias Recibidas correctamente");
				// A count of 0 leaves the searching message in place, which the list window shows
				// while its array is empty.
				if(int.Parse(infoContenidoComprobar[1]) != 0){ mensajeEstadoerror = string.Empty; }
			}
			catch
			{ 
				// Any parsing failure, including a missing field or non-numeric count, is reported
				// as the server not responding.
				mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
				print("No se ha podido comprobar la informacion fallo de codigo");
			}
			}
	}
	
	/// <summary>
	/// Same request and parsing as RecibirHistorias but fills the arrays shown in state 1 and
	/// starts no further request.
	/// </summary>
	IEnumerator RecibirHistoriasAlAzar()
	{
		WWW hs_get = new WWW(recibirHistoriasAlAzar+
		                   "&usuario="+WWW.EscapeURL(PlayerPrefs.GetString("correo"))+
		                   "&idioma="+WWW.EscapeURL(PlayerPrefs.GetString("idiomaId")));
		yield return hs_get;
		
		if (hs_get.error != null) 
			{ 
			print("error al crear nueva historia: "+hs_get.error);  
			mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
		}
		else
			{
			try
			{
			   contenidoComprobar = string.Empty + hs_get.text;
			   infoContenidoComprobar = contenidoComprobar.Split('|');
				
				if(int.Parse(infoContenidoComprobar[0]) == 0)
				{ 
					print("Fallo con los datos, la cuenta no existe o la contrasena no es correcta");
				}
				else if (int.Parse(infoContenidoComprobar[0]) == 1)
				{
					tituloHistoriaComentadas = new string[int.Parse(infoContenidoComprobar[1])];//pillamos el numero de historias para crear el array
					historiasUsuarioComentadas = new string[int.Parse(infoContenidoComprobar[1])];
					fechaHistoriaComentadas = new string[int.Parse(infoContenidoComprobar[1])];
					
					idUnicoComentadas = new string[int.Parse(infoContenidoComprobar[1])];
					
					for(int i = 0; i < historiasUsuarioComentadas.Length; i++)
					{
						string[] infoContenidoComprobarTemporal = infoContenidoComprobar[i+2].Split('}');
						tituloHistoriaComentadas[i] = infoContenidoComprobarTemporal[0];
						historiasUsuarioComentadas[i] = infoContenidoComprobarTemporal[1];
						fechaHistoriaComentadas[i] = infoContenidoComprobarTemporal[2];
						
						idUnicoComentadas[i] = infoContenidoComprobarTemporal[3];
					}
				}
				print("Historias Recibidas correctamente");
				// A non-zero count clears the shared status text, even if another tab is currently
				// showing it.
				if(int.Parse(infoContenidoComprobar[1]) != 0){ mensajeEstadoerror = string.Empty; }
			}
			catch
			{ 
				mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
				print("No se ha podido comprobar la informacion fallo de codigo");
			}
			}
	}
	
	/// <summary>
	/// Sends the search text and fills the search arrays with the same record layout; on a parse
	/// failure it shows a no-records message rather than a server error.
	/// </summary>
	IEnumerator RecibirHistoriasBuscar()
	{
		// The search text goes through HerramientasSistema.ReemplazarCaracteres and URL escaping,
		// as with replies.
		WWW hs_get = new WWW(recibirHistoriasBuscar+
		                   "&usuario="+WWW.EscapeURL(PlayerPrefs.GetString("correo"))+
		                   "&cadenaBuscar="+WWW.EscapeURL(HerramientasSistema.ReemplazarCaracteres(cadenaBuscar))+
		                   "&idioma="+WWW.EscapeURL(PlayerPrefs.GetString("idiomaId")));
		yield return hs_get;
		
		if (hs_get.error != null) 
		{ 
			print("error al crear nueva historia: "+hs_get.error);  
			mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
		}
		else
		{
			try
			{
				contenidoComprobar = string.Empty + hs_get.text;
				infoContenidoComprobar = contenidoComprobar.Split('|');
				if(int.Parse(infoContenidoComprobar[0]) == 0)
				{ 
					print("Fallo con los datos, la cuenta no existe o la contrasena no es correcta");
				}
				else if (int.Parse(infoContenidoComprobar[0]) == 1)
				{
					tituloHistoriaBuscar = new string[int.Parse(infoContenidoComprobar[1])];//pillamos el numero de historias para crear el array
					historiasUsuarioBuscar = new string[int.Parse(infoContenidoComprobar[1])];
					fechaHistoriaBuscar = new string[int.Parse(infoContenidoComprobar[1])];
					
					idUnicoBuscar = new string[int.Parse(infoContenidoComprobar[1])];
					
					for(int i = 0; i < historiasUsuarioBuscar.Length; i++)
					{
						string[] infoContenidoComprobarTemporal = infoContenidoComprobar[i+2].Split('}');
						tituloHistoriaBuscar[i] = infoContenidoComprobarTemporal[0];
						historiasUsuarioBuscar[i] = infoContenidoComprobarTemporal[1];
						fechaHistoriaBuscar[i] = infoContenidoComprobarTemporal[2];
						idUnicoBuscar[i] = infoContenidoComprobarTemporal[3];
					}
				}
				print("Historias Recibidas correctamente de Buscar");
				if(int.Parse(infoContenidoComprobar[1]) != 0){ mensajeEstadoerror = string.Empty; }
			}
			catch
			{ 
				// A missing count field or too few records lands here, so an empty or short result
				// is shown as no records found.
				mensajeEstadoerror = Traductor.traducir(new string[]{"No records found","No se han encontrado registros"});
				print("No se ha podido comprobar la informacion fallo de codigo");
			}
		}
	}
	
	/// <summary>
	/// Reports idUnicoActual to the server; a numeric answer of 1 confirms it, while any other
	/// answer, non-numeric text or transport error clears historiaDenunciada so the report can be
	/// retried.
	/// </summary>
	IEnumerator DenunciarHistoria()
	{
		WWW hs_get = new WWW(denunciarHistoria+
		                   "&usuario="+WWW.EscapeURL(PlayerPrefs.GetString("correo"))+
		                   "&idHistoria="+WWW.EscapeURL(idUnicoActual)+
		                   "&idioma="+WWW.EscapeURL(PlayerPrefs.GetString("idiomaId")));
		yield return hs_get;
		
		if (hs_get.error != null) 
		{ 
			print("error al denunciar una historia: "+hs_get.error);  
			historiaDenunciada = false;
			mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
		}
		else
		{
			try
			{
				// Both numeric branches clear titulo and contestacion, so a reply being written is
				// lost after a report attempt.
				if(int.Parse(hs_get.text) == 1)
				{
					mensajeEstadoerror = Traductor.traducir(new string[]{"Story reported correctly","Historia denunciada correctamente"});
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					titulo = string.Empty;
					contestacion = string.Empty;
					historiaDenunciada = true;
					print("Historias Recibidas correctamente");
				}
				else
				{
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					titulo = string.Empty;
					contestacion = string.Empty;
					// A non-1 answer is treated like a failure and allows another attempt.
					historiaDenunciada = false;
					mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
				}
			}
			catch
			{ 
				historiaDenunciada = false;
				mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
				print("No se ha podido comprobar la informacion fallo de codigo");
			}
		}
	}
	
	/// <summary>
	/// Converts finger drags into steps of 15 on scrollPosition, because the GUI scroll views are
	/// not dragged directly. It uses the stored last position per axis with a 3-pixel dead zone.
	/// </summary>
	void ControlTouch()
	{
		foreach (Touch touch in Input.touches)
		{
			// Only Moved updates scroll; any other phase resets the counter, so each new drag
			// starts again.
			if(touch.phase == TouchPhase.Moved) 
			{ 
				// Example: a drag from y 100 to 110 passes the 3-pixel check; on the first Moved
				// update tiempoTouch is 0, so only the position is stored, and from the next
				// update on each check moves the view by 15.
				int minimoMove = 3;
				int desplazarse = 15;
				float minimotouch = 0.05f;
			   // The comparison is against the last stored position, and that position is updated
			   // only when the dead zone is passed, so slow drifts below 3 pixels build up until
			   // they cross it.
			   if(posTouchX < touch.position.x - minimoMove)//pasas el dedo a la izquierda
			   {
					if(tiempoTouch > minimotouch)
					{
								scrollPosition.x -= desplazarse;
					}
					posTouchX = touch.position.x;
			   }
			   else if(posTouchX > touch.position.x + minimoMove)//pasas el dedo a la derecha
			   {
					if(tiempoTouch > minimotouch)
					{
					scrollPosition.x += desplazarse;
					}
					posTouchX = touch.position.x;
			   }
			   
			   // Touch y grows upward on screen, so dragging up raises scrollPosition.y.
			   if(posTouchY < touch.position.y - minimoMove)//Pasas el dedo hacia arriba
			   {
					if(tiempoTouch > minimotouch)
					{
							   scrollPosition.y += desplazarse;
					}
					posTouchY = touch.position.y;
			   }
			   else if(posTouchY > touch.position.y + minimoMove)//Pasas el dedo hacia abajo
			   {
					if(tiempoTouch > minimotouch)
					{
							   scrollPosition.y -= desplazarse;
					}
					posTouchY = touch.position.y;
			   }
					// The counter goes up by 1 per Moved update, so the 0.05 threshold is passed
					// from the second update of a drag.
					tiempoTouch ++;
			}
			else{tiempoTouch = 0;}
			// Ending or cancelling a touch resets the counter so the next drag does not scroll on
			// its first movement.
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				tiempoTouch = 0;
			}
		}
	}
}
