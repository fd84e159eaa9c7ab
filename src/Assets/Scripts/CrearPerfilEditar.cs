/*
 * Shows an edit-profile form laid out on a 640x960 design canvas scaled to the real screen,
 * prefilled from PlayerPrefs when saved data exists. OnGUI draws the background and a draggable
 * window whose scroll view holds the fields, turns touch drags into scroll offsets, and handles
 * the save and back buttons. Saving runs ValidarFormulario first; if it passes, GuardarPerfil
 * stores the fields locally and starts the EditarCuentaExistente coroutine, which sends them to
 * the server. A reply of 1 sets operacionRealizada, which OnGUI then turns into a short loading
 * screen before MenuPrincipal loads, the same path the back button and Escape take.
 */
using UnityEngine;
using System.Collections;

public class CrearPerfilEditar : MonoBehaviour {
	
	private Vector3 scale;
	public Texture2D imagenPrincipal;
	public GUIStyle textoEspVerde;
	public GUIStyle textoEspNegro;
	public GUIStyle estiloEnBlanco;
	public float posTouchX;
	public float posTouchY;
	
    public GUISkin skinGUI;
			
	/// <summary>
	/// Instance initializer reading a static field; static fields are initialized before any
	/// instance exists, so the appended parameter string is already set here.
	/// </summary>
	private string editarCuentaExistente = "http://zalreren.example/Anonimo/editarCuentaExistente.php?" + contrasenaBaseDeDatos;
	private static string contrasenaBaseDeDatos = "contrasenaBaseDeDatos=YOUR_DATABASE_PASSWORD";
	
	//Variable que calcula la escala en cada móvil
	private float originalWidth = 640;
	/// <summary>
	/// Design resolution: every Rect in OnGUI is in these units and is stretched by the scale
	/// matrix.
	/// </summary>
	private float originalHeight = 960;
	
	bool doWindow0 = true;	
	public Vector2 scrollPosition;
	
	/// <summary>
	/// Window rectangle in design units; reassigned from GUI.Window each frame so a drag of the
	/// window persists.
	/// </summary>
	Rect windowRect0              = new Rect (   30, 80,   580, 730);	
	
		string usuario   = string.Empty;
		string contrasena   = string.Empty;
		string correo   = string.Empty;
		string pais   = string.Empty;
		string sexo   = string.Empty;
		
		string mensajeEstadoerror = string.Empty;
	
		/// <summary>
		/// Counts consecutive Moved events across OnGUI calls, not seconds.
		/// </summary>
		float tiempoTouch;
		
	/// <summary>
	/// 0 draws the form; set to 3 once loading starts, which hides the form from then on.
	/// </summary>
	public int modoPerfil = 0;
	
	bool operacionRealizada;
	/// <summary>
	/// 0 means idle; any positive value shows the loading screen and grows by Time.deltaTime until
	/// the level loads.
	/// </summary>
	float tiempoCargando = 0;
	public Texture2D imagenCargando;
	string nivelCargando;
		
	string contenidoComprobar = string.Empty;
	string[] infoContenidoComprobar = new string[3];
		//---- Pie de página ----
	public GUIStyle estiloLetraPie;
		
	
	// Use this for initialization
	void Start ()
	{		
		// Fields are prefilled only when the saved-data flag is exactly 1; otherwise they stay
		// empty.
		if(PlayerPrefs.GetInt("datosGuardados") == 1)
		{
			usuario = PlayerPrefs.GetString("usuario");
			contrasena = PlayerPrefs.GetString("contrasena");
			correo = PlayerPrefs.GetString("correo");
			pais = PlayerPrefs.GetString("pais");
			sexo = PlayerPrefs.GetString("sexo");
		}
	}
	

	
	void OnGUI ()
	{
		
		// Float division, since originalWidth is a float: a 320-pixel-wide screen gives 320 / 640
		// = 0.5.
		scale.x = Screen.width / originalWidth; // calculate hor scale
        scale.y = Screen.height / originalHeight; // calculate vert scale
        scale.z = 1;
      	
		//Guardamos la matriz original
		Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(modoPerfil == 0)
		{
			//Dibujamos el fondo del menu
			GUI.DrawTexture (new Rect (0 , 0 , originalWidth, originalHeight), imagenPrincipal);			
			
			GUI.skin = skinGUI;
			
			//Dibujar la ventana principal
			if (doWindow0)
			{
				// GUI.Window calls ventanaEditarPerfil to lay out the window's contents.
				windowRect0 = GUI.Window (0, windowRect0, ventanaEditarPerfil ,string.Empty);				
			 	GUI.BeginGroup (new Rect (0, 0, 340 , 480));				
				GUI.EndGroup ();
			}
			
			//Controla el touch de la pantalla
			foreach (Touch toque in Input.touches) {			
				// A drag counts only when the finger has moved more than 3 pixels from the last
				// recorded position; the recorded position is updated even when no scroll is
				// applied.
				if(toque.phase == TouchPhase.Moved)
				{	
					int sensibilidad = 3;
					
					int movimiento = 15;
					float esperar = 0.05f;
					
					if(posTouchX < toque.position.x - sensibilidad)
					{
						// tiempoCargando-style delay in event counts: tiempoTouch goes 0, 1, 2…,
						// so with esperar at 0.05 the first Moved event of a drag never scrolls
						// and each later one moves 15 units.
						if(tiempoTouch > esperar){
						scrollPosition.x -= movimiento;
						}
						posTouchX = toque.position.x;
					}
					else
					if(posTouchX > toque.position.x + sensibilidad)
					{
						if(tiempoTouch > esperar){
						scrollPosition.x += movimiento;
						}
						posTouchX = toque.position.x;
					}
						
					// Touch y grows upward, so dragging the finger up adds 15 to scrollPosition.y
					// and dragging down subtracts it.
					if(posTouchY < toque.position.y - sensibilidad)
					{
						if(tiempoTouch > esperar){
						scrollPosition.y += movimiento;						
						}
						posTouchY = toque.position.y;
					}
					else
					if(posTouchY > toque.position.y + sensibilidad)
					{
						if(tiempoTouch > esperar){
						scrollPosition.y -= movimiento;						
						}
						
						posTouchY = toque.position.y;
					}
					
					tiempoTouch++;
				}
				else 
				{
					// Any non-Moved phase, including a stationary finger, resets the counter, so a
					// pause restarts the one-event delay.
					tiempoTouch = 0;
				}
				
				if(toque.phase == TouchPhase.Ended || toque.phase == TouchPhase.Canceled)
				{
					tiempoTouch = 0;					
				}
				
			}
			
			//Controla el botón por si te lo pasas pensando
			if(GUI.Button(new Rect(535 , 0 , 100, 60), string.Empty , estiloEnBlanco))
			{
				// Transparent top-right button; takes the same validate-then-save path as the
				// button inside the window.
				if(ValidarFormulario())
					GuardarPerfil();
			}
			
			
			//Controla el botón por si te lo pasas pensando
			if(GUI.Button(new Rect(10 , 0 , 85, 60), string.Empty , estiloEnBlanco) || Input.GetKeyDown(KeyCode.Escape))
			{
				// Starting at 0.1 begins the loading screen; the level loads once the timer passes
				// 0.2.
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
			
			// The check against 0 keeps the timer from being reset to 0.1 on every frame after a
			// successful save.
			if(operacionRealizada == true && tiempoCargando == 0)
			{
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
			
			
		}
		
		// Runs regardless of modoPerfil, so the loading screen keeps drawing after the form is
		// hidden; from 0.1 it takes a little over 0.1 seconds of frame time to pass 0.2.
		if(tiempoCargando > 0)
		{
			modoPerfil = 3;			
			GUI.DrawTexture (new Rect (0 , 0 , originalWidth, originalHeight), imagenCargando);
			tiempoCargando += 1 * Time.deltaTime;
			if(tiempoCargando > 0.2f)
			{
				Application.LoadLevel(nivelCargando);
			}
		}
		
		if(GUI.Button(new Rect(28, 832 , 110, 120), string.Empty , estiloEnBlanco))
		{
		}
		
	   // Traductor.traducir receives the English text first and the Spanish text second.
	   if(GUI.Button(new Rect(230, 864 , 350, 40), Traductor.traducir (new string[]{"Visit us on Zalreren.example", "Visitanos en Zalreren.example"}) , estiloLetraPie))
		{
			Application.OpenURL("http://zalreren.example");
		} 
		
		if(GUI.Button(new Rect(200, 915 , 350, 40), Traductor.traducir (new string[]{"Help: zalreren.example/contacto/", "Ayuda: zalreren.example/contacto/"}) , estiloLetraPie))
		{
			Application.OpenURL("http://zalreren.example/contacto/");
		}
		
		//Restauramos la matriz original
		GUI.matrix = svMat; 
	}
	
	/// <summary>
	/// Fields are written to PlayerPrefs before the request is sent, so local values change even if
	/// the server then fails; the scroll reset brings the status label at the top of the form into
	/// view.
	/// </summary>
	void GuardarPerfil ()
	{
		mensajeEstadoerror = Traductor.traducir (new string[]{"Connecting to Server...", "Conectando con el Servidor..."});
		scrollPosition.x = 0;
		scrollPosition.y = 0;
		PlayerPrefs.SetString("usuario", usuario);
		PlayerPrefs.SetString("contrasena", contrasena);
		PlayerPrefs.SetString("correo", correo);
		PlayerPrefs.SetString("pais", pais);
		PlayerPrefs.SetString("sexo", sexo);
		
		StartCoroutine (EditarCuentaExistente());
			
	}
	
	/// <summary>
	/// Builds one line per empty or null field and returns false if any is missing; whitespace-only
	/// values pass. The status message is replaced by the collected lines, which is an empty string
	/// on success.
	/// </summary>
	bool ValidarFormulario ()
	{
		bool resultado = true;
		string mensaje = string.Empty;
		
		mensajeEstadoerror = Traductor.traducir (new string[]{"Testing Data", "Comprobando Datos"});
		scrollPosition.x = 0;
		scrollPosition.y = 0;
		
		if(usuario == string.Empty || usuario == null)
		{
			mensaje = mensaje + Traductor.traducir (new string[]{"- Enter your user name\n", "- Introduce un nombre de usuario\n"});
			resultado = false;
			
		}
		if(contrasena == string.Empty || contrasena == null)
		{
			mensaje = mensaje + Traductor.traducir (new string[]{"- Enter your correct password\n", "- Introduce una contrasenia valida\n"});
			resultado = false;
			
		}		
		
		if(correo == string.Empty || correo == null)
		{
			mensaje = mensaje + Traductor.traducir (new string[]{"- Enter your email\n", "- Introduce un correo valido\n"});
			resultado = false;
			
		}	
		
		if(pais == string.Empty || pais == null)
		{
			mensaje = mensaje + Traductor.traducir (new string[]{"- Enter your Country / State\n", "- Introduce un pais valido\n"});
			resultado = false;
			
		}	
		
		if(sexo == string.Empty || sexo == null)
		{
			mensaje = mensaje + Traductor.traducir (new string[]{"- Enter your sex\n", "- Introduce un sexo valido\n"});
			resultado = false;
			
		}		

		Debug.Log(resultado);
		mensajeEstadoerror = mensaje;
		return resultado;
	}
	
	
		/// <summary>
		/// Window callback: each TextArea returns the edited text back into its field, capped at 25
		/// characters, 100 for email and 10 for sex. Style names refer to styles in the skin set
		/// before GUI.Window.
		/// </summary>
		void ventanaEditarPerfil (int windowID)
 	{
			
			
		GUILayout.BeginVertical ();
 		GUILayout.BeginHorizontal ();		
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);	
		
		GUILayout.Label(Traductor.traducir (new string[]{"Edit profile", "Editar perfil"}) , "TextoTituloVerde");	
		
		GUILayout.Label(mensajeEstadoerror , "CamposFormulariosFallado");		
		
		GUILayout.Label (string.Empty , "CamposFormulario");	
			
			
		GUILayout.Label(Traductor.traducir (new string[]{"User: ", "Usuario: "}) , "CamposFormulario");	
		usuario = GUILayout.TextArea(usuario, 25 , "CamposFormulariosIntroducir");
			
		GUILayout.Label (Traductor.traducir (new string[]{"Name of the account, in the future we could need to contact you. This information is completely confidential.", "Nombre de la cuenta, por si en un futuro necesitamos comunicarnos con usted. Este dato es totalmente confidencial."}), "CamposFormularioPequeno");

		
		GUILayout.Label (string.Empty , "CamposFormulario");
		
		
		GUILayout.Label(Traductor.traducir (new string[]{"Password: ", "Contrasena:"}) , "CamposFormulario");	
		contrasena = GUILayout.TextArea(contrasena, 25 , "CamposFormulariosIntroducir");
		
		GUILayout.Label(Traductor.traducir (new string[]{"Password of maximum 25 characters", "Contrasena de maximo 25 caracteres"}) , "CamposFormularioPequeno");
		
		GUILayout.Label (string.Empty , "CamposFormulario");
		
		GUILayout.Label(Traductor.traducir (new string[]{"Email: ", "Correo: "}) , "CamposFormulario");	
		// Disabling the GUI around this TextArea leaves the email as loaded, so the request always
		// sends the stored address.
		GUI.enabled = false;
		correo = GUILayout.TextArea(correo, 100 , "CamposFormulariosIntroducir");
		GUI.enabled = true;
		
		GUILayout.Label (Traductor.traducir (new string[]{"Mail can not be edited once created the account.", "El correo no se puede editar una vez creada la cuenta."}) , "CamposFormularioPequeno");
		
		GUILayout.Label (string.Empty , "CamposFormulario");
		
		GUILayout.Label(Traductor.traducir (new string[]{"Country / State: ", "Pais: "}) , "CamposFormulario");	
		pais = GUILayout.TextArea(pais, 25 , "CamposFormulariosIntroducir");
		
		GUILayout.Label (Traductor.traducir (new string[]{"This information will give us an advantage when choosing the right stories to their language, nationality, etc ...", "Este dato nos dara cierta ventaja a la hora de escoger historias adecuadas a su idioma, nacionalidad, etc..."}), "CamposFormularioPequeno");
		
		GUILayout.Label (string.Empty , "CamposFormulario");
		
		GUILayout.Label(Traductor.traducir (new string[]{"Sex: ", "Sexo: "}) , "CamposFormulario");	
		sexo = GUILayout.TextArea(sexo, 10 , "CamposFormulariosIntroducir");
		
		GUILayout.Label (Traductor.traducir (new string[]{"Data completely confidential. It will be just used for surveys and statistics.", "Dato totalmente confidencial. Sera simplemente utilizado para encuestas y estadisticas."}), "CamposFormularioPequeno");
		
		
			
		//Control para guardar perfil
		if(GUILayout.Button(Traductor.traducir (new string[]{"\nModify!", "\nModificar!"}), "TextoTituloVerde"))
			{			
				// Same validate-then-save path as the transparent header button.
				if(ValidarFormulario())
					GuardarPerfil();
				
			}	
		
		
		GUILayout.EndScrollView ();		
		
		GUILayout.EndHorizontal ();	
		GUILayout.EndVertical ();
		
 	}
	
	/// <summary>
	/// Sends every field URL-escaped in a single GET request; yield return waits until the request
	/// completes before the reply is read.
	/// </summary>
	IEnumerator EditarCuentaExistente() {
		
		WWW hs_get = new WWW(editarCuentaExistente 
		    									+ "&usuario=" + WWW.EscapeURL (usuario)
		    								  	+ "&password=" + WWW.EscapeURL (contrasena)
		    								  	+ "&correo=" + WWW.EscapeURL (correo)
		    								+ "&pais=" + WWW.EscapeURL (pais)
		    									+ "&sexo=" + WWW.EscapeURL (sexo));
		    					
		yield return hs_get;
	
		// A transport error sets the retry message and leaves operacionRealizada false, so the
		// form stays open.
		if (hs_get.error != null) {
		    
			Debug.Log("error al crear nueva cuenta: " + hs_get.error);
			mensajeEstadoerror = Traductor.traducir (new string[]{"The server does not respond, try again later.", "El servidor no responde, vuelva a intentarlo mas tarde."});
		}
		else
		{
			try {
				// Only a reply parsing to the integer 1 counts as success; any other number sets
				// the retry message, and non-numeric text makes int.Parse throw into the catch,
				// which sets the same message.
				if(int.Parse(hs_get.text) == 1)
				{
					// OnGUI checks this flag on later frames and starts the loading screen back to
					// MenuPrincipal.
					operacionRealizada = true;
					Debug.Log ("La cuenta se ha creado correctamente");			
				}
				else
				{
					mensajeEstadoerror = Traductor.traducir (new string[]{"The server does not respond, try again later.", "El servidor no responde, vuelva a intentarlo mas tarde."});
					Debug.Log("El servidor no ha devuelto respuesta");
				}
			} 
			catch 
			{				
				mensajeEstadoerror = Traductor.traducir (new string[]{"The server does not respond, try again later.", "El servidor no responde, vuelva a intentarlo mas tarde."});
				Debug.Log("Hay un fallo con registrar cuentas nuevas en el codigo");
			}
	
		}
	
	}
	
}
