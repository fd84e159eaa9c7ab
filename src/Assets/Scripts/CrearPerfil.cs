using UnityEngine;
using System.Collections;

public class CrearPerfil : MonoBehaviour {
	/// <summary>
	/// Static fields are initialized before instance field initializers run, so
	/// contrasenaBaseDeDatos is already set here even though it is declared below.
	/// </summary>
	private string crearNuevaCuenta = "http://zalreren.example/Anonimo/registrarUsuario.php?" + contrasenaBaseDeDatos;
	private string verificarUsuario = "http://zalreren.example/Anonimo/verificarUsuario.php?" + contrasenaBaseDeDatos;
	private static string contrasenaBaseDeDatos = "contrasenaBaseDeDatos=DB_PASSWORD_PLACEHOLDER";

	//Variables para la escalabilidad
	private float originalWidth = 640;
	/// <summary>
	/// Design resolution: every Rect in OnGUI is in 640x960 units and is scaled to the real screen.
	/// For example, a 1280x1920 screen gives a scale of 2 on both axes.
	/// </summary>
	private float originalHeight = 960;
	private Vector3 scale;

	//Variables graficas
	public Texture2D imagenSeleccion;
	public Texture2D imagenPrincipal;
	public GUIStyle textoEspVerde;
	public GUIStyle textoEspNegro;
	public GUIStyle estiloEnBlanco;

		//Ventana perfiles
		private bool doWindow0 = true;
		private Rect windowRect0 = new Rect(30, 80, 580, 730);

	//Variables menu
	public int modoPerfil;

	//Variables Traducciones
	private string[] perfil = new string[] {"Profile", "Perfil", "Perfil"};
	private string[] crearPerfil = new string[] {"Create Profile", "Crear Perfil", "Criar Perfil"};
	private string[] iniciarSesion = new string[] {"Log in", "Iniciar Sesion", "Conecte-se"};

	//Variables para el Scroll de la pantalla
	public Vector2 scrollPosition; 			// scroll
	public float posTouchX;
	public float posTouchY;
	private float tiempoTouch;

	//Variables De creacion de perfil
	private string usuario = "";
	private string contrasena = "";
	private string correo = "";
	public GUIStyle estiloLetraPie;
	private string pais = "";
	private string sexo = "";
	private bool operacionRealizada;
	private string mensajeEstadoerror = "";
	public GUISkin skinGUI;

	//Variables para la pantalla de carga
	private float tiempoCargando;
	public Texture2D imagenCargando;
	private string nivelCargando;  

	//Variables para iniciar sesion
	private string correoIS = "";
	private string contrasenaIS = "";


	private string contenidoComprobar;
	private string[] infoContenidoComprobar;

	void Start () {
		//Cargar los datos Guardados si es que los tiene guardados
		if (PlayerPrefs.GetInt("datosGuardados") == 1){
			usuario = PlayerPrefs.GetString("usuario");
			contrasena = PlayerPrefs.GetString("contrasena");
			correo = PlayerPrefs.GetString("correo");
			pais = PlayerPrefs.GetString("pais");
			sexo = PlayerPrefs.GetString("sexo");		
		}
				
	}
	
	/// <summary>
	/// Escape returns from either form (modes 1 and 2) to the profile selection screen. Mode 3, the
	/// loading screen, is not affected.
	/// </summary>
	void Update () {
		if ( Input.GetKeyDown(KeyCode.Escape) ){
		
			if (modoPerfil == 1 || modoPerfil == 2){
				modoPerfil = 0;
			}
		}
	}
	  
	/// <summary>
	/// Draws the current mode (0 selection, 1 create, 2 log in, 3 loading). The matrix is set
	/// before any drawing and restored at the end, so all coordinates below are design units.
	/// </summary>
	void OnGUI() {
		//Vector3 para modificar la escalabilidad de todos sus elementos (Hay que poner el codigo justo en esta posición
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;	
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(modoPerfil == 0){	//seleccion de tipo de perfil
			//Main
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenSeleccion);
			
			GUI.Label(new Rect(12, 163, 600, 200), perfil[PlayerPrefs.GetInt("idiomaNum")], textoEspNegro);
			GUI.Label(new Rect(15, 160, 600, 200), perfil[PlayerPrefs.GetInt("idiomaNum")], textoEspVerde);
			
			GUI.Label(new Rect(12, 343, 600, 200), crearPerfil[PlayerPrefs.GetInt("idiomaNum")], textoEspNegro);

			GUI.Label(new Rect(12, 526, 600, 200), iniciarSesion[PlayerPrefs.GetInt("idiomaNum")], textoEspNegro);
		
		
			if (GUI.Button (new Rect(40, 310, 560, 130), "", estiloEnBlanco)){
				//seleccionada la opcion de crear perfil nuevo
				mensajeEstadoerror = "";
				modoPerfil = 1;
			}
			
			if (GUI.Button (new Rect(40, 500, 560, 120), "", estiloEnBlanco)){
				//seleccionada la opcion de iniciar sesion existente
				mensajeEstadoerror = "";
				modoPerfil = 2;
			}
			
			// && binds tighter than ||, so either the back button or Escape leaves, and both only
			// when no profile has been saved yet.
			if (GUI.Button (new Rect(0, 0, 110, 65), "", estiloEnBlanco) && PlayerPrefs.GetInt("datosGuardados") == 0 ||  Input.GetKeyDown(KeyCode.Escape) && PlayerPrefs.GetInt("datosGuardados") == 0){
				Application.LoadLevel("SeleccionIdioma");
			}
		}else if(modoPerfil == 1){		//  CREAR NUEVO PERFIL
		
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenPrincipal);
			
			GUI.skin = skinGUI;   
			
			if (doWindow0){
				// The window content is drawn by the ventanaCrearPerfil callback. The returned
				// Rect is stored so the window keeps its position between frames.
				windowRect0 = GUI.Window(0, windowRect0, ventanaCrearPerfil, "");
				GUI.BeginGroup(new Rect(0, 0, 340, 480));
			
				//Termina el Grupo (No contiene subelementos)
				GUI.EndGroup();
			}
			
			//Scroll de la pantalla
			int moveTreshold = 3;
			// moveTreshold is a dead zone in pixels. A move of 3 or less does not scroll or update
			// the stored position.
			int calMoveSens = 15;
			// tiempoTouch counts Moved events, not seconds, so any value above 0.05 means "not the
			// first Moved event". The first Moved event after a touch only records the position.
			// Each later step of more than 3 px scrolls by 15.
			float timeTresHold = 0.05f;
			
			// All touches share one stored position and counter, so only single-finger dragging
			// gives consistent scrolling.
			foreach (Touch touch in Input.touches){
				if (touch.phase == TouchPhase.Moved){
					if (posTouchX < touch.position.x - moveTreshold){
						if (tiempoTouch > timeTresHold){
							scrollPosition.x -= calMoveSens;
						}
						posTouchX = touch.position.x;
					}else if(posTouchX > touch.position.x + moveTreshold){
						if (tiempoTouch > timeTresHold){
							scrollPosition.x += calMoveSens;
						}
						posTouchX = touch.position.x;
					}
					if (posTouchY < touch.position.y - moveTreshold){
						if (tiempoTouch > timeTresHold){
							//la posicion del movil nueva ha sido ampliada en el eje y en la direccion de arriba osea que hay que bajar
							scrollPosition.y += calMoveSens;
						}
						posTouchY = touch.position.y;
					}else if(posTouchY > touch.position.y + moveTreshold){
						if (tiempoTouch > timeTresHold){
							//la posicion del movil nueva ha sido ampliada en el eje y en la direccion de abajo osea que hay que subir
							scrollPosition.y -= calMoveSens;
						}
						posTouchY = touch.position.y;
					}
					tiempoTouch ++;
				}else{
					tiempoTouch = 0;
				}
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
					tiempoTouch = 0;
				}
			}
			

			// The && short-circuits, so the form is validated only on the frame the button is
			// clicked.
			if (GUI.Button (new Rect(525, 0, 120, 65), "", estiloEnBlanco) && ValidarFormulario()){		//Guardar perfil y entrar en el juego
				//Guardar nuevo perfil y comprobar si existe en la base de datos
				GuardarPerfil();
			}
			if (GUI.Button (new Rect(0, 0, 110, 65), "", estiloEnBlanco) && PlayerPrefs.GetInt("datosGuardados") == 0){		//Boton de salir
				//Salir de la pantalla de crear perfil y te llevar al selector de perfiles
				modoPerfil = 0;
			}
			
			// operacionRealizada is set by the coroutine. Checking tiempoCargando == 0 makes this
			// run once, because tiempoCargando becomes 0.1 and the mode then switches to 3.
			if (operacionRealizada && tiempoCargando == 0){
				//Ha ido todo bien y lo solicitado se ha hecho con exito estamos en el caso de que el perfil no existe
				
				PlayerPrefs.SetInt("datosGuardados", 1);
				PlayerPrefs.SetInt("perfilCreado", 1);
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
		} else if (modoPerfil == 2){	//Iniciar sesion
			
			
			
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenPrincipal);
			
			GUI.skin = skinGUI;   
			
			if (doWindow0){
				windowRect0 = GUI.Window(0, windowRect0, ventanaIniciarSesion, "");
				GUI.BeginGroup(new Rect(0, 0, 340, 480));
			
				//Termina el Grupo (No contiene subelementos)
				GUI.EndGroup();
			}
			
			if (GUI.Button (new Rect(525, 0, 120, 65), "", estiloEnBlanco)){		//Guardar perfil y entrar en el juego
				//Guardar nuevo perfil y comprobar si existe en la base de datos
				mensajeEstadoerror = Traductor.traducir ("Connecting to server...","Conectando con el Servidor...");
				StartCoroutine(ValidarPerfil());
			}
			if (GUI.Button (new Rect(0, 0, 110, 65), "", estiloEnBlanco) && PlayerPrefs.GetInt("datosGuardados") == 0){		//Boton de salir
				//Salir de la pantalla de crear perfil y te llevar al selector de perfiles
				modoPerfil = 0;
			}
			
			if (operacionRealizada && tiempoCargando == 0){
				//Ha ido todo bien y lo solicitado se ha hecho con exito estamos en el caso de que el perfil existe y ha iniciado sesion correctamente
				
				PlayerPrefs.SetInt("datosGuardados", 1);
				PlayerPrefs.SetInt("perfilCreado", 1);
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}	
			
		}
		

		
		//Si cualquiera de los dos casos anteriores se cumple que es el momento de cargar la partida se entra en esta propiedad
		//Pasamos a la pantalla de carga
		if (tiempoCargando > 0){
			// Switching to mode 3 stops both forms from being drawn or handled while the loading
			// image shows.
			modoPerfil = 3;
			
			//Pintamos la pantalla de carga
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), imagenCargando);

			// Starting from 0.1, the level loads after about 0.1 s of accumulated deltaTime. OnGUI
			// runs more than once per frame, so several events can add time in the same frame.
			tiempoCargando +=  (1*Time.deltaTime);
			//Tiempo de espera para cargar la partida		
			if (tiempoCargando > 0.200f){
				Application.LoadLevel(nivelCargando);
			}
		} 
		
		if (GUI.Button (new Rect(28, 832, 110, 120), "", estiloEnBlanco)){
				//Al hacer click aqui no hacemos nada pero me molestaba tener este espacio pulsable y si encendia la ventana de borrar perfil
		}
		
		if (GUI.Button(new Rect(230, 864, 350, 40), Traductor.traducir("Visit us on Zalreren.example","Visitanos en Zalreren.example"), estiloLetraPie )){
       		Application.OpenURL("http://zalreren.example");
        }
		
		if (GUI.Button(new Rect(200, 915, 350, 40), Traductor.traducir ("Help: zalreren.example/contacto/",	"Ayuda: zalreren.example/contacto/"), estiloLetraPie)){
       		Application.OpenURL("http://zalreren.example/contacto/");
        }
		
	GUI.matrix = svMat; // restore matrix
		
	}
	
	/// <summary>
	/// The fields are stored locally before the server answers. Start only reloads them once
	/// datosGuardados is 1, which is set only after the server confirms.
	/// </summary>
	void GuardarPerfil (){
	
		mensajeEstadoerror = Traductor.traducir("Connecting to Server...","Conectando con el Servidor...");
		//Bajar la ventana al centro y borrar el error si es que hay
		scrollPosition.x = 0;  
		scrollPosition.y = 0;  
		
		PlayerPrefs.SetString("usuario", usuario);
		PlayerPrefs.SetString("contrasena", contrasena);
		PlayerPrefs.SetString("correo",correo);
		PlayerPrefs.SetString("pais",pais);
		PlayerPrefs.SetString("sexo",sexo);
		
		StartCoroutine(CrearNuevaCuenta());		
	
	}
	
	/// <summary>
	/// Collects one message per empty field, so the user sees every missing field at once. The
	/// message is empty when everything is valid.
	/// </summary>
	bool ValidarFormulario(){
		bool valido = true;
		string mensajeError = "";
		
		mensajeEstadoerror = Traductor.traducir("Testing Data","Comprobando Datos");
		//Bajar la ventana al centro y borrar el error si es que hay
		scrollPosition.x = 0;  
		scrollPosition.y = 0; 
	
	
		if(usuario == "" || usuario == null){
			mensajeError += Traductor.traducir("- Enter your user name\n", "- Introduce un nombre de usuario\n");
			valido = false;
		}
		
		if (contrasena == "" || contrasena == null){
			mensajeError += Traductor.traducir("- Enter your correct password\n", "- Introduce una contrasenia valida\n");
			valido = false;
		}
		if(correo == "" || correo == null){
			mensajeError += Traductor.traducir("- Enter your email\n", "- Introduce un correo valido\n");
			valido = false;
		}
		if(pais == "" || pais == null){
			mensajeError += Traductor.traducir("- Enter your Country / State\n", "- Introduce un pais valido\n");
			valido = false;
		}
		if(sexo == "" || sexo == null){
			mensajeError += Traductor.traducir("- Enter your sex\n", "- Introduce un sexo valido\n");
			valido = false;
		}
		
		Debug.Log(valido);
		
		mensajeEstadoerror = mensajeError;
		
		return valido;
	} 
	
	
	
	void ventanaCrearPerfil(int windowID) {
		GUILayout.BeginVertical();
		
			GUILayout.BeginHorizontal();
				//Scroll de la ventana, un unico elemento solo puede haber dentro de esta ventana
				scrollPosition = GUILayout.BeginScrollView (scrollPosition);
				
				GUILayout.Label(Traductor.traducir("Creating profile","Creando perfil"), "TextoTituloVerde");
				
				GUILayout.Label(mensajeEstadoerror, "CamposFormulariosFallado"); 
				
				GUILayout.Label("","CamposFormulario"); 
				GUILayout.Label(Traductor.traducir("User: ","Usuario: "), "CamposFormulario"); 
				
				// The maximum lengths here (25, 100 for the email, 10 for sex) limit what can be
				// sent to the server.
				usuario = GUILayout.TextArea(usuario,25, "CamposFormulariosIntroducir");
				
				//Label Nombre
				GUILayout.Label(Traductor.traducir("Name of the account, in the future we could need to contact you. This information is completely confidential.","Nombre de la cuenta, por si en un futuro necesitamos comunicarnos con usted. Este dato es totalmente confidencial."), "CamposFormularioPequeno");
				
				GUILayout.Label("","CamposFormulario"); 
				GUILayout.Label(Traductor.traducir("Password: ","Contrasena:"), "CamposFormulario"); 
				
				contrasena = GUILayout.TextArea(contrasena,25, "CamposFormulariosIntroducir");
				
				//Label Contrasena
				GUILayout.Label(Traductor.traducir("Password of maximum 25 characters","Contrasena de maximo 25 caracteres"), "CamposFormularioPequeno");
				
				GUILayout.Label("","CamposFormulario"); 
				GUILayout.Label(Traductor.traducir("Email: ","Correo: "), "CamposFormulario"); 
				
				correo = GUILayout.TextArea(correo,100, "CamposFormulariosIntroducir");
	
				//Label Correo
				GUILayout.Label(Traductor.traducir("The email is required to log in.","El correo es necesario para poder iniciar sesion."), "CamposFormularioPequeno");
				
				GUILayout.Label("","CamposFormulario"); 
				GUILayout.Label(Traductor.traducir("Country / State: ","Pais: "), "CamposFormulario"); 
				
				pais = GUILayout.TextArea(pais,25, "CamposFormulariosIntroducir");
	
				//Label Pais
				GUILayout.Label(Traductor.traducir("This information will give us an advantage when choosing the right stories to their language, nationality, etc ...","Este dato nos dara cierta ventaja a la hora de escoger historias adecuadas a su idioma, nacionalidad, etc..."), "CamposFormularioPequeno");
				
				GUILayout.Label("","CamposFormulario"); 
				GUILayout.Label(Traductor.traducir("Sex: ","Sexo: "), "CamposFormulario"); 
				
				sexo = GUILayout.TextArea(sexo,10, "CamposFormulariosIntroducir");
	
				//Label Sexo
				GUILayout.Label(Traductor.traducir("Data completely confidential. It will be just used for surveys and statistics.","Dato totalmente confidencial. Sera simplemente utilizado para encuestas y estadisticas."), "CamposFormularioPequeno");
				
				

				
				//Boton de submit
				if(GUILayout.Button(Traductor.traducir ("\nCreate!","\nCrear!"), "TextoTituloVerde") && ValidarFormulario())
				{
					GuardarPerfil();				
				}
				
				GUILayout.EndScrollView();
			GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	void ventanaIniciarSesion(int windowID) {
		GUILayout.BeginVertical();
		
			GUILayout.BeginHorizontal();
				//Scroll de la ventana, un unico elemento solo puede haber dentro de esta ventana
				scrollPosition = GUILayout.BeginScrollView (scrollPosition);
				
				GUILayout.Label(Traductor.traducir("Start Session","Iniciar Sesion"), "TextoTituloVerde");
				
				GUILayout.Label(mensajeEstadoerror, "CamposFormulariosFallado"); 
				
				
				
				GUILayout.Label("","CamposFormulario"); 
				GUILayout.Label(Traductor.traducir("Email: ","Correo: "), "CamposFormulario"); 
				
				correoIS = GUILayout.TextArea(correoIS,100, "CamposFormulariosIntroducir");
				
				GUILayout.Label("","CamposFormulario"); 
				GUILayout.Label(Traductor.traducir("Password: ","Contrasena:"), "CamposFormulario"); 
				
				contrasenaIS = GUILayout.TextArea(contrasenaIS,25, "CamposFormulariosIntroducir");
				
				
				//Boton de submit
				if(GUILayout.Button(Traductor.traducir("\nVerify!","\nVerificar!"), "TextoTituloVerde"))
				{
					mensajeEstadoerror = Traductor.traducir("Connecting to server...","Conectando con el Servidor...");
					StartCoroutine(ValidarPerfil());				
				}
				
				GUILayout.EndScrollView();
			GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	

    /// <summary>
    /// Each value is escaped so characters such as &amp; or = in the input cannot break the query
    /// string. Server reply: 1 means the email is already used, 2 means the account was created.
    /// Any other number, or a non-numeric reply that int.Parse rejects, shows the generic server
    /// error.
    /// </summary>
    IEnumerator CrearNuevaCuenta() {
        WWW hs_get = new WWW(crearNuevaCuenta + "&usuario=" + WWW.EscapeURL(usuario) + "&password=" + WWW.EscapeURL(contrasena)
		+ "&correo=" + WWW.EscapeURL(correo) + "&pais=" + WWW.EscapeURL(pais)
		+ "&sexo=" + WWW.EscapeURL(sexo) + "&idioma=" + WWW.EscapeURL(PlayerPrefs.GetString("idiomaId")));
        yield return hs_get;
        if (hs_get.error != null) {
            Debug.Log("error al crear nueva cuenta: " + hs_get.error);
			mensajeEstadoerror = Traductor.traducir(
			"The server does not respond, try again later.",
			"El servidor no responde, vuelva a intentarlo mas tarde.");
        } else {
			try{
				if (int.Parse (hs_get.text) == 1){
					mensajeEstadoerror = Traductor.traducir(
					"There is already an account with this email, if the problem persists contact us on soporte@zalreren.example",
					"Ya existe una cuenta con ese correo, si el problema persiste contacte con soporte@zalreren.example");
					Debug.Log("Ya existe una cuenta con ese correo");
				}
				
				else if (int.Parse (hs_get.text) == 2){
						
					//Ya que todo el proceso de cuentas ha ido bien guardamos los datos de la nueva cuenta
					operacionRealizada = true;
					Debug.Log("La cuenta se ha creado correctamente");
					
				}
				
				else {
					mensajeEstadoerror = Traductor.traducir(
					"The server does not respond, try again later.",
					"El servidor no responde, vuelva a intentarlo mas tarde.");
					Debug.Log("El servidor no ha devuelto respuesta");
				}
				
			}catch{
				mensajeEstadoerror = Traductor.traducir(
				"The server does not respond, try again later.",
				"El servidor no responde, vuelva a intentarlo mas tarde.");
				Debug.Log("Hay un fallo con registrar cuentas nuevas en el codigo");
			}
        }
    }
	
    /// <summary>
    /// The expected reply is "code|usuario|contrasena|correo|pais|sexo". Code 0 means bad
    /// credentials. Code 1 must come with all five fields, otherwise indexing throws and the catch
    /// reports the error. Any other code leaves the "connecting" message on screen.
    /// </summary>
    IEnumerator ValidarPerfil() {
		        
		WWW hs_get = new WWW(verificarUsuario + "&correoIS=" 
		+ WWW.EscapeURL(correoIS)+ "&passwordIS=" 
		+ WWW.EscapeURL(contrasenaIS)
		+ "&idioma=" + WWW.EscapeURL(PlayerPrefs.GetString("idiomaId")));
		
		print ("&correoIS=" + correoIS);
		
        yield return hs_get;
        if (hs_get.error != null) {
            Debug.Log("Fallo de servidor: " + hs_get.error);
			mensajeEstadoerror = 
			Traductor.traducir(
			"The server does not respond, try again later",
			"El servidor no responde, vuelva a intentarlo mas tarde");
        } else {
			try{
		
				contenidoComprobar = "" + hs_get.text;
				
				infoContenidoComprobar =  contenidoComprobar.Split('|');
				if (int.Parse (infoContenidoComprobar[0]) == 0){
					mensajeEstadoerror = Traductor.traducir(
					"- The email or password are not correct",
					"- El correo o la contrasena no son correctos");
					Debug.Log("Fallo con los datos, la cuenta no existe o la contrasena no es correcta");
				}else if (int.Parse (infoContenidoComprobar[0]) == 1)	{
					
					// Only PlayerPrefs is filled here. The form fields of this screen keep their
					// old values.
					PlayerPrefs.SetString("usuario", infoContenidoComprobar[1]);
					PlayerPrefs.SetString("contrasena", infoContenidoComprobar[2]);
					PlayerPrefs.SetString("correo", infoContenidoComprobar[3]);
					PlayerPrefs.SetString("pais", infoContenidoComprobar[4]);
					PlayerPrefs.SetString("sexo", infoContenidoComprobar[5]);
					
					operacionRealizada = true;
					Debug.Log("Se ha logueado correctamente");
				}
				
			}catch{
				mensajeEstadoerror = "El servidor no responde, vuelva a intentarlo mas tarde";
				Debug.Log("No se ha podido comprobar la informacion fallo de codigo");
			}
        }
    }

}
