/*
 * Lists, writes and shows the stories of the user stored under the PlayerPrefs key "correo", in a
 * legacy OnGUI screen drawn in a fixed 640x960 layout scaled to the screen. estadoDelMenu picks
 * the view: 0 is a paged list of titles, 1 is a form for a new story, and 2 is one story with its
 * paged answers. Start fills the arrays from a PlayerPrefs cache and then starts RecibirHistorias,
 * which replaces the arrays and the cache with the server's copy. The window callbacks only change
 * shared fields (estadoDelMenu, registroMostrar, scrollPosition), and the next OnGUI pass picks
 * those changes up. Scene changes are deferred: a button sets tiempoCargando and nivelCargando,
 * and the end of OnGUI shows the loading image and then loads the level.
 */
using System;
using UnityEngine;
using System.Collections;

public class MisHistorias : MonoBehaviour {
	
	/// <summary>
	/// Ratio of the real screen to the 640x960 design size, rebuilt on every OnGUI pass and used as
	/// the GUI matrix scale.
	/// </summary>
	Vector3 scale;
	
	public Texture2D				imagenPrincipal;
	public GUIStyle					estiloEnBlanco;
	
	/// <summary>
	/// 0 = list, 1 = new-story form, 2 = one story; OnGUI sets 99 while a level loads, and no view
	/// is drawn in that state.
	/// </summary>
	public int						estadoDelMenu;
		
	/// <summary>
	/// Last touch position seen by ControlTouch; a drag is measured against it and then it is
	/// updated.
	/// </summary>
	public float					posTouchX;
	public float					posTouchY;
	
	public GUISkin					skinGUI;
	
	public Vector2					scrollPosition;
	/// <summary>
	/// Counts Moved touch events, not seconds; any other phase resets it to 0.
	/// </summary>
	private float					tiempoTouch;
	
	/// <summary>
	/// Above zero while a scene change is pending; OnGUI counts it up from 0.1 and loads
	/// nivelCargando once it passes 0.2.
	/// </summary>
	private	float					tiempoCargando;
	public	Texture2D				imagenCargando;
	
	private string					nivelCargando;
	
	//Variables de la parte de introducir una historia
	private bool historiaEnviada = false;
	
	string enviarHistoria = "http://zalreren.example/Anonimo/enviarHistoria.php?"+contrasenaBaseDeDatos;
	string recibirHistorias = "http://zalreren.example/Anonimo/recibirHistoria.php?"+contrasenaBaseDeDatos;
	private static string contrasenaBaseDeDatos = "contrasenaBaseDeDatos=YOUR_DB_PASSWORD";

	/// <summary>
	/// Message shown when the list is empty; RecibirHistorias appends server errors to it and
	/// clears it only when at least one story arrives.
	/// </summary>
	private string mensajeEstadoerrorRecibir;

	
	string contenidoComprobar;
	string[] infoContenidoComprobar = null;
	
	/// <summary>
	/// Three parallel arrays, one slot per story, filled from the cache in Start and replaced in
	/// RecibirHistorias.
	/// </summary>
	public string[] tituloHistoria = null;
	public string[] historiasUsuario = null;
	public string[] fechaHistoria = null;

	/// <summary>
	/// Index into the three story arrays for the story shown in view 2.
	/// </summary>
	public int historiaSeleccionada = 0;
	
	/// <summary>
	/// Index of the first row on the current page, shared by the list view and the answers view.
	/// Each page shows at most 10 rows.
	/// </summary>
	private int registroMostrar = 0;
	
	private float originalWidth = 640;
	private float originalHeight = 960;
	
	//Variables de las ventanas
	private bool doWindow0 = true;
	
	/// <summary>
	/// Window rectangle in 640x960 design coordinates; GUI.Window may move it, so its return value
	/// is stored back here.
	/// </summary>
	private	Rect windowRect0 = new Rect (30, 80,580,730);
	
	public GUIStyle estiloLetraPie;
	
	private string titulo = string.Empty;
	private string fecha = string.Empty;
	private string historia = string.Empty;
	
	private string mensajeEstadoerror = string.Empty;
	
	/// <summary>
	/// Escape backs out of the story view to the list; in any other view it schedules a load of the
	/// main menu through the same deferred path as the buttons.
	/// </summary>
	void Update() {


		
		if( Input.GetKeyDown(KeyCode.Escape)){

			if (estadoDelMenu == 2){
				registroMostrar = 0;
				estadoDelMenu = 0;
			}else{
					tiempoCargando = 0.1f;
					nivelCargando = "MenuPrincipal";
				}
				
			
		}
		
	}

	
	
	/// <summary>
	/// Shows the cached stories at once, then refreshes them from the server. The PlayerPrefs keys
	/// are the same index-suffixed ones that RecibirHistorias writes, so the count key must match
	/// the stored entries.
	/// </summary>
	void Start () {
		mensajeEstadoerrorRecibir = Traductor.traducir(new string[]{"Although not written any History","Aun no has escrito ninguna Historia"});
		
		if (PlayerPrefs.GetInt("NumeroHistoriasPersonales")>0){
			tituloHistoria = new string[PlayerPrefs.GetInt("NumeroHistoriasPersonales")];
			historiasUsuario = new string[PlayerPrefs.GetInt("NumeroHistoriasPersonales")];
			fechaHistoria = new string[PlayerPrefs.GetInt("NumeroHistoriasPersonales")];
				for (int x = 0;x<PlayerPrefs.GetInt("NumeroHistoriasPersonales");x++){
					tituloHistoria[x] = PlayerPrefs.GetString("tituloHistoria"+x);
					historiasUsuario[x] = PlayerPrefs.GetString("historiaUsuario"+x);
					fechaHistoria[x] = PlayerPrefs.GetString("fechaHistoria"+x);
				}
				mensajeEstadoerror = string.Empty;
			
			
		}
		
		StartCoroutine( RecibirHistorias() );
	}
	
	/// <summary>
	/// Draws the active view, the top row of navigation buttons and the footer links, all in design
	/// coordinates. Example: on a 1280x1920 screen the scale is 2 x 2, so the 640x960 background
	/// fills the screen.
	/// </summary>
	void OnGUI () {
	
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		// The previous matrix is saved so it can be restored at the end of the pass.
		var svMat = GUI.matrix;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);{
			
		if(estadoDelMenu == 0){
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight), imagenPrincipal);
			GUI.skin = skinGUI;
			
			if (doWindow0){
				this.windowRect0 = GUI.Window( 0, this.windowRect0, this.ventanaMishistorias, "" );
				GUI.BeginGroup (new Rect(0,0,340,480));
				GUI.EndGroup();
				
			}
			
			ControlTouch();

				// The top row holds five buttons with empty labels; each one schedules a scene
				// load.
				if (GUI.Button(new Rect(10,0,85,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "MenuPrincipal";
				}
				
				if (GUI.Button(new Rect(100,0,80,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "MisHistorias";
				}
				
				if (GUI.Button(new Rect(185,0,80,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "historiasSociales";
				}
				
				if (GUI.Button(new Rect(270,0,80,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "SeleccionIdioma";
				}
				
				if (GUI.Button(new Rect(535,0,100,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "MenuPrincipal";
				}
				
				
	
		}else if (estadoDelMenu == 1){
			
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight), imagenPrincipal);
			GUI.skin = skinGUI;
			
			if (doWindow0){
				this.windowRect0 = GUI.Window( 0, this.windowRect0, this.ventanaEscribirHistoria, "" );
				GUI.BeginGroup (new Rect(0,0,340,480));
				GUI.EndGroup();
				
			}

			ControlTouch();

			if (GUI.Button(new Rect(10,0,85,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "MenuPrincipal";
			}
			
			if (GUI.Button(new Rect(100,0,80,60),"",estiloEnBlanco)){
				tiempoCargando = 0.1f;
				nivelCargando = "MisHistorias";
			}
			
			if (GUI.Button(new Rect(185,0,80,60),"",estiloEnBlanco)){
				tiempoCargando = 0.1f;
				nivelCargando = "historiasSociales";
			}

			if (GUI.Button( new Rect(270,0,80,60),"",estiloEnBlanco)){
				tiempoCargando = 0.1f;
				nivelCargando = "SeleccionIdioma";
			}
				
			if ( GUI.Button(new Rect (535,0,100,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "MenuPrincipal";
				}
			
	
			}
		else if (estadoDelMenu == 2){
			
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight), imagenPrincipal);
			GUI.skin = skinGUI;
			
			if (doWindow0){
				
				this.windowRect0 = GUI.Window( 0, this.windowRect0, this.ventanaVerHistoria, "" );
				GUI.BeginGroup (new Rect(0,0,340,480));
				GUI.EndGroup();
			}
			
			ControlTouch();
			
			if (GUI.Button(new Rect(10,0,85,60),"",estiloEnBlanco)){
					tiempoCargando = 0.1f;
					nivelCargando = "MenuPrincipal";
			}
			
			if (GUI.Button(new Rect(100,0,80,60),"",estiloEnBlanco)){
				tiempoCargando = 0.1f;
				nivelCargando = "MisHistorias";
			}
			
			if (GUI.Button(new Rect(185,0,80,60),"",estiloEnBlanco)){
				tiempoCargando = 0.1f;
				nivelCargando = "historiasSociales";
			}

			if (GUI.Button( new Rect(270,0,80,60),"",estiloEnBlanco)){
				tiempoCargando = 0.1f;
				nivelCargando = "SeleccionIdioma";
			}
				
			// In the story view the rightmost top button returns to the list and resets paging
			// instead of loading a scene.
			if ( GUI.Button(new Rect (535,0,100,60),"",estiloEnBlanco)){
					registroMostrar = 0;
					estadoDelMenu = 0;
				}
	
		}
		
		
		// Runs after the view buttons in the same pass, so a click that sets tiempoCargando to 0.1
		// switches to state 99 at once. The loading image then shows while the value climbs by
		// deltaTime past 0.2, about 0.1 seconds at a steady frame rate.
		if (tiempoCargando > 0){
			estadoDelMenu = 99;
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenCargando);
			tiempoCargando += 1 * Time.deltaTime;
			if (tiempoCargando > .2f)
			Application.LoadLevel(nivelCargando);
		}
		
		if (GUI.Button(new Rect(28,832,110,120),"",estiloEnBlanco)){
				
		}
	
		if (GUI.Button(new Rect(230,864,350,40),Traductor.traducir(new string[]{"Visit us on Zalreren.example","Visitanos en Zalreren.example"}),estiloLetraPie)){
			Application.OpenURL("http://zalreren.example");
		}
		
		if (GUI.Button(new Rect(200,915,350,40),Traductor.traducir(new string[]{"Help: zalreren.example/contacto/","Ayuda: zalreren.example/contacto/"}),estiloLetraPie)){
			Application.OpenURL("http://zalreren.example/contacto/");
		}

        GUI.matrix = svMat;
    }
		
	}
	
	/// <summary>
	/// Shows the selected story and its answers. The stored body holds the story text and its
	/// answers separated by '{'. Element 0 is the story itself, so answers start at index 1. That
	/// is why the list view sets registroMostrar to 1 before it opens this view.
	/// </summary>
	void ventanaVerHistoria (int windowID){
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		scrollPosition = GUILayout.BeginScrollView(scrollPosition); 
		
		GUILayout.Label(tituloHistoria[historiaSeleccionada],"TextoTituloVerde");
		
		string[] historiaTemporal = historiasUsuario[historiaSeleccionada].Split('{');
		
		GUILayout.Label(string.Empty, "CamposFormulario"); 
		GUILayout.Label(Traductor.traducir(new string[]{"Story: ","Historia: "}),"CamposFormulario");
		GUILayout.Label(historiaTemporal[0],"CamposHistoriasLeer");
		
		
		GUILayout.Label(string.Empty, "CamposFormulario"); 
		GUILayout.Label(Traductor.traducir(new string[]{"Answers: ","Respuestas: "}),"CamposFormulario");
		
		// A body with no '{' splits into one element, which means no answers.
		if (historiaTemporal.Length ==1){
			GUILayout.Label(Traductor.traducir(new string[]{"Still no answers to this story.","Aun no hay respuestas a esta historia."}),"CamposFormularioPequeno");
			
		}else{
		
			// Shows up to 10 answers starting at registroMostrar. Example: 12 answers give 13
			// elements; the first page shows indices 1 to 10, and Next moves to 11, which shows 11
			// and 12.
			for (int x = registroMostrar, pasadas = 0;x<historiaTemporal.Length && pasadas<10;x++,pasadas++){
				GUILayout.Label(historiaTemporal[x],"CamposHistoriasRespuesta");
				GUILayout.Label(string.Empty, "CamposFormulario"); 
			}
		}
		

		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		
		if (registroMostrar >=10){
			if (GUILayout.Button(Traductor.traducir(new string[]{"Previous","Anteriores"}),"PestaniasMenus")){
				scrollPosition.x = 0;
				scrollPosition.y = 0;
				registroMostrar -= 10;
				if (registroMostrar <= 0)
					registroMostrar = 0;
			
				
			}
		}
		
		// The page count uses +8 because paging starts at 1: 12 answers in 13 elements give
		// (13+8)/10 = 2 pages, and index 11 is page (11/10)+1 = 2.
		if( (historiaTemporal.Length/10)>0)
			GUILayout.Label("Pag "+((registroMostrar/10)+1)+"/"+((historiaTemporal.Length+8)/10),"PestaniasMenus");
		
		// Next stays visible while at least 10 elements remain after the current start. With 13
		// elements, start 1 passes (1 < 3) and start 11 does not.
		if ((registroMostrar)<(historiaTemporal.Length - 10)){
			if ((GUILayout.Button(Traductor.traducir(new string[]{"Next","Siguientes"}),"PestaniasMenus"))){
				
				scrollPosition.x = 0;
				scrollPosition.y = 0;
				registroMostrar += 10;
				if (registroMostrar >= historiaTemporal.Length)
					registroMostrar = historiaTemporal.Length -1;
				
			}
			
		}
		
		
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		
	}
	
	/// <summary>
	/// Draws the paged list of the user's titles with their dates, plus tabs that switch between
	/// the list and the form. Clicking a title opens view 2 for that index.
	/// </summary>
	void ventanaMishistorias (int windowID){
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		scrollPosition = GUILayout.BeginScrollView(scrollPosition); 
		GUILayout.Label(Traductor.traducir(new string[]{"My Stories","Mis Historias"}),"TextoTituloVerde");
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button(Traductor.traducir(new string[]{"Stories","Historias"}),"PestaniasMenus")){
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 0;
		}
		
		if (GUILayout.Button(Traductor.traducir(new string[]{"New story","Nueva historia"}),"PestaniasMenus")){
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 1;
		}
			
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		

		// Shows at most 10 titles from registroMostrar. An exception while drawing one entry is
		// swallowed, so the loop goes on to the rest.
		for (int x = registroMostrar,pasadas = 0;x<tituloHistoria.Length && pasadas<10;x++,pasadas++){
		
				try{
					if (GUILayout.Button(tituloHistoria[x], "Espaciohistorias")){
						// Set to 1, not 0, so the answers view skips element 0, which is the story
						// text.
						registroMostrar = 1;
						estadoDelMenu = 2;
						historiaSeleccionada = x;
					}
					GUILayout.Label(fechaHistoria[x],"FechaHistorias");
				}catch{}
			}
			
			if (tituloHistoria.Length == 0){
				GUILayout.Label(mensajeEstadoerrorRecibir,"CamposFormulariosFallado");
			}else{
			
				GUILayout.BeginVertical();
				GUILayout.BeginHorizontal();
		
				if (registroMostrar >=10){
					if (GUILayout.Button(Traductor.traducir(new string[]{"Previous","Anteriores"}),"PestaniasMenus")){
						scrollPosition.x = 0;
						scrollPosition.y = 0;
						registroMostrar -= 10;
						if (registroMostrar <= 0)
							registroMostrar = 0;
						
						
						
					}
				}
				// Pages are counted with ceiling division, and the label appears only once there
				// are 10 or more titles. Example: 25 titles give (25+9)/10 = 3 pages, and start 20
				// is page 3.
				if( (tituloHistoria.Length/10)>0)
					GUILayout.Label("Pag "+((registroMostrar/10)+1)+"/"+((tituloHistoria.Length+9)/10),"PestaniasMenus");
				
				// Example with 25 titles: Next moves the start from 0 to 10 and from 10 to 20. At
				// 20 the test 20 < 15 fails, so Next is hidden.
				if ((registroMostrar)<(tituloHistoria.Length - 10)){
					if ((GUILayout.Button(Traductor.traducir(new string[]{"Next","Siguientes"}),"PestaniasMenus"))){
						
						scrollPosition.x = 0;
						scrollPosition.y = 0;
						registroMostrar += 10;
						if (registroMostrar >= tituloHistoria.Length)
							registroMostrar = tituloHistoria.Length -1;
						
					}
					
				}
				
				
				GUILayout.EndHorizontal();
				GUILayout.EndVertical();	
			
				} 
			GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// The new-story form, with a title of up to 20 characters, a body of up to 6000 characters and
	/// today's date. Send checks the fields first and then starts at most one upload at a time.
	/// </summary>
	void ventanaEscribirHistoria (int windowID){
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		scrollPosition = GUILayout.BeginScrollView(scrollPosition); 
		GUILayout.Label(Traductor.traducir(new string[]{"My Stories","Mis Historias"}),"TextoTituloVerde");
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button(Traductor.traducir(new string[]{"Stories","Historias"}),"PestaniasMenus")){
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 0;
		}
		
		if (GUILayout.Button(Traductor.traducir(new string[]{"New Story","Nueva Historia"}),"PestaniasMenus")){
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			registroMostrar = 0;
			estadoDelMenu = 1;
		}
			
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		// Shows the result of the last check or send, which VerificarEscribirhistoria and
		// EnviarHistoria set.
		GUILayout.Label(mensajeEstadoerror,"CamposFormulariosFallado");
		GUILayout.Label(string.Empty, "CamposFormulario"); 
		GUILayout.Label(Traductor.traducir(new string[]{"Tittle: ","Titulo: "}),"CamposFormulario");
		titulo = GUILayout.TextArea(titulo,20,"CamposFormulariosIntroducir");
		GUILayout.Label(Traductor.traducir(new string[]{"Write a tittle for your story. Max 20 Characters.","Escribe un titulo para tu historia, maximo 20 caracteres."}),"CamposFormularioPequeno");

		GUILayout.Label(string.Empty, "CamposFormulario"); 
		GUILayout.Label(Traductor.traducir(new string[]{"Story: ","Historia: "}),"CamposFormulario");
		historia = GUILayout.TextArea(historia,6000,"CamposFormulariosIntroducir");
		GUILayout.Label(Traductor.traducir(new string[]{"Here you have to write the story that you told the world, Max 6000 characters.","Aqui tienes que escribir la historia que le contaras al mundo, maximo 6000 caracteres."}),"CamposFormularioPequeno");

		GUILayout.Label(string.Empty, "CamposFormulario"); 
		GUILayout.Label(Traductor.traducir(new string[]{"Date: ","Fecha: "}),"CamposFormulario");
		
		
		// The date is reset to today's dd/MM/yy on every pass and drawn with GUI disabled, so it
		// cannot be edited. Its eight characters match the field's limit of 8.
		fecha = DateTime.Now.ToString("dd/MM/yy");
		GUI.enabled = false;
		fecha = GUILayout.TextArea(fecha,8,"CamposFormulariosIntroducir");
		GUI.enabled = true;
		GUILayout.Label(Traductor.traducir(new string[]{"The date to be published. It is on Spanish Format: Day/Month/Year","La fecha en la que se va a publicar. Esta en Formato Espanol: Dia/mes/Ano"}),"CamposFormularioPequeno");

		if (GUILayout.Button(Traductor.traducir(new string[]{"\nSend!","\nEnviar!"}),"TextoTituloVerde")){
			
			// Checks the fields first; the historiaEnviada flag then stops repeated clicks from
			// starting more than one upload before the first one finishes.
			if (VerificarEscribirhistoria()){
				
				if (historiaEnviada == false){
					StartCoroutine( EnviarHistoria() );
					historiaEnviada = true;
				}
			}
		}
		
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// Returns false if the title or the body is empty. The error lines it builds replace the
	/// "Testing Data" status message, which stays only when both fields pass. It also scrolls to
	/// the top so the message can be seen.
	/// </summary>
	bool VerificarEscribirhistoria(){
		
		bool verificacionCorrecta = true;
		string mensajeErrorauxiliar = string.Empty;
		
		mensajeEstadoerror = Traductor.traducir(new string[]{"Testing Data","Comprobando Datos"});
		scrollPosition.x = 0;
		scrollPosition.y = 0;
		
		if (titulo == string.Empty || titulo == null){
			mensajeErrorauxiliar += Traductor.traducir(new string[]{"- Enter the tittle of story\n","- Introduce el titulo de la historia\n"});
			verificacionCorrecta = false;
		}
		
		if (historia == string.Empty || historia == null){
			mensajeErrorauxiliar += Traductor.traducir(new string[]{"- The story can not be empty\n","- La historia no puede estar vacia\n"});
			verificacionCorrecta = false;
		}
		
		
		if (mensajeErrorauxiliar != string.Empty){
			mensajeEstadoerror = mensajeErrorauxiliar;
		}
		
		return verificacionCorrecta;
	}

	
	/// <summary>
	/// Fetches this user's stories. The reply is split on '|': element 0 is the status, where 0
	/// means bad credentials and 1 means success, element 1 is the count, and each later element is
	/// title, body and date separated by '}'. Those entries fill the arrays and the cache. Any
	/// parse or index error lands in the catch and adds a server message.
	/// </summary>
	private IEnumerator RecibirHistorias() {
		
		var hs_get = new WWW(recibirHistorias+"&usuario="+WWW.EscapeURL(PlayerPrefs.GetString("correo")));
		yield return hs_get;
		
		// A transport error leaves the current arrays, which may come from the cache, in place.
		if (hs_get.error != null){
			Debug.Log("error al crear nueva historia: " + hs_get.error);
			
			mensajeEstadoerrorRecibir += Traductor.traducir(new string[]{"\n\nThe server does not respond, try again later.","\n\nEl servidor no responde, vuelva a intentarlo mas tarde."});

		}else{
			
			Debug.Log("&usuario="+PlayerPrefs.GetString("correo"));
			Debug.Log(hs_get.text);
			try{
				contenidoComprobar = string.Empty + hs_get.text;
				infoContenidoComprobar = contenidoComprobar.Split('|');
				
				if (int.Parse(infoContenidoComprobar[0]) == 0){
					//No se ha podido comprobar que los datos han sido correctos
					mensajeEstadoerrorRecibir +=Traductor.traducir(new string[]{"\n\n- The email or password are not correct","- El correo o la contrasena no son correctos"});
					
					Debug.Log("Fallo con los datos, la cuenta no existe o la contrasena no es correcta");
					
				}else if (int.Parse(infoContenidoComprobar[0]) == 1){
					// The count in element 1 sizes all three arrays, so the reply must hold that
					// many entries starting at element 2.
					tituloHistoria = new string[int.Parse(infoContenidoComprobar[1])];
					historiasUsuario = new string[int.Parse(infoContenidoComprobar[1])];
					fechaHistoria = new string[int.Parse(infoContenidoComprobar[1])];
					
					
					
					for(int x = 0; x< historiasUsuario.Length;x++){
						string[] infoContenidoComprobarTemporal = infoContenidoComprobar[x+2].Split('}');
						tituloHistoria[x] = infoContenidoComprobarTemporal[0];
						historiasUsuario[x] = infoContenidoComprobarTemporal[1];
						fechaHistoria[x] = infoContenidoComprobarTemporal[2];
						
						PlayerPrefs.SetString("tituloHistoria"+x, tituloHistoria[x]);
						PlayerPrefs.SetString("historiaUsuario"+x, historiasUsuario[x]);
						PlayerPrefs.SetString("fechaHistoria"+x, fechaHistoria[x] );
					}
					
				}
				
				// The cached count is written from element 1 whatever the status, and Start later
				// uses it to decide how many cached entries to read.
				PlayerPrefs.SetInt("NumeroHistoriasPersonales",int.Parse(infoContenidoComprobar[1]));
				
				Debug.Log("Historias Recibidas correctamente");
				
				if (int.Parse(infoContenidoComprobar[1]) != 0)
					mensajeEstadoerrorRecibir = string.Empty;
			}catch{
				mensajeEstadoerrorRecibir += Traductor.traducir(new string[]{"\n\nThe server does not respond, try again later.","\n\nEl servidor no responde, vuelva a intentarlo mas tarde."});

				Debug.Log("No se ha podido comprobar la informacion fallo de codigo");
			}
			
		}
		
	}

	
	/// <summary>
	/// Uploads the form as query parameters on a GET request. Title and body pass through
	/// HerramientasSistema.ReemplazarCaracteres and are then URL-escaped. A reply of exactly "1" is
	/// success. Any other reply, a parse failure or a transport error shows the server message,
	/// keeps the form text and allows another send.
	/// </summary>
	private IEnumerator EnviarHistoria() {
		
		var hs_get = new WWW(enviarHistoria+"&usuario="+WWW.EscapeURL(PlayerPrefs.GetString("correo"))+"&titulo="+
			             WWW.EscapeURL(HerramientasSistema.ReemplazarCaracteres(titulo)) + "&historia="+
			             WWW.EscapeURL(HerramientasSistema.ReemplazarCaracteres(historia)) + "&fecha="+WWW.EscapeURL(fecha)+
			             "&idioma="+WWW.EscapeURL(PlayerPrefs.GetString("idiomaId")));
		Debug.Log(HerramientasSistema.ReemplazarCaracteres(titulo));
		yield return hs_get;
		
		if (hs_get.error != null){
			Debug.Log("error al crear nueva historia: " + hs_get.error);
			historiaEnviada = false;
			mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
		}else{
			try{
				// On success the form is cleared and the list is fetched again, so the new story
				// appears in both the arrays and the cache.
				if ((int.Parse(hs_get.text)==1)){
					
					mensajeEstadoerror = Traductor.traducir(new string[]{"Story sent successfully","Historia enviada correctamente"});
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					titulo = string.Empty;
					historia = string.Empty;
					historiaEnviada = false;
					StartCoroutine( RecibirHistorias() );
					Debug.Log("La historia se ha creado correctamente");

					// Counts successful sends up to 3 in PlayerPrefs; from the fourth success
					// onward every send shows an ad instead of counting.
					if (PlayerPrefs.GetInt("VecesPublicacion") >= 3){
						AdBuddizBinding.showAd();
					}else{
						PlayerPrefs.SetInt("VecesPublicacion",PlayerPrefs.GetInt("VecesPublicacion")+1);
					}
					
					
				}else{
					
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					historiaEnviada = false;
					mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
					Debug.Log("El servidor no ha devuelto respuesta");
				}
				
			}catch{
				
				scrollPosition.x = 0;
				scrollPosition.y = 0;
				historiaEnviada = false;
				mensajeEstadoerror = Traductor.traducir(new string[]{"The server does not respond, try again later.","El servidor no responde, vuelva a intentarlo mas tarde."});
				Debug.Log("Hay un fallo con crear nueva historia en el codigo");
				
			}
			
		}
	}
	
	/// <summary>
	/// Turns touch drags into scrollPosition changes for whichever window is drawn. Each axis moves
	/// only when the finger has moved more than 3 pixels since the last stored position, and it
	/// moves by 15 units in the direction that makes the content follow the finger.
	/// </summary>
	void ControlTouch(){
		
		foreach(Touch touch in Input.touches){
				
			if (touch.phase == TouchPhase.Moved){
				
				int margen = 3;
				int valor = 15;
				float tiempoEntreDesplazamientos = 0.05f;
				
				if (posTouchX < (touch.position.x-margen)){
					
					// tiempoTouch rises by 1 per Moved event, so the 0.05 threshold only skips the
					// first Moved event of a drag. That event just records the start position.
					if (tiempoTouch > tiempoEntreDesplazamientos){
						scrollPosition.x -= valor;
						
					}	
					
					posTouchX = touch.position.x;
					
				}else if (posTouchX > (touch.position.x+margen)){
					
					if (tiempoTouch > tiempoEntreDesplazamientos){
						scrollPosition.x += valor;
						
						
					}	
					posTouchX = touch.position.x;
				}
				
				
				// Touch y grows upward while scroll y grows downward, so the signs here are the
				// reverse of the x axis.
				if (posTouchY < (touch.position.y-margen)){
					
					if (tiempoTouch > tiempoEntreDesplazamientos){
						scrollPosition.y += valor;
						
					}	
					posTouchY = touch.position.y;
					
				}else if (posTouchY > (touch.position.y+margen)){
					
					if (tiempoTouch > tiempoEntreDesplazamientos){
						scrollPosition.y -= valor;	
					}	
					posTouchY = touch.position.y;
				}
				
				tiempoTouch ++;
			}else if (touch.phase != TouchPhase.Moved){
				
				// Any phase other than Moved, such as Began or Stationary, restarts the count, so
				// the next drag again only records its start position first.
				tiempoTouch = 0;
				
			}
			
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				
				tiempoTouch = 0;
				
			}

			          
		}
		
	}
	
}
