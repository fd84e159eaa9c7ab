/*
 * Runs a personal journal screen with three states held in estadoDelMenu: a paged list of the
 * user's stories (0), a form to write a new one (1) and a reader for the selected story (2). Start
 * first fills the three parallel story arrays from the PlayerPrefs cache, then starts
 * RecibirHistorias, which replaces both the arrays and the cache with the server's pipe-separated
 * reply. OnGUI scales a 640x960 layout to the real screen, draws the window for the current state
 * and a shared top bar, and routes scene changes through a short loading image using
 * tiempoCargando and nivelCargando. EnviarHistoria sends the form and reloads the list on success,
 * while historiaEnviada stops a second send from starting during a pending one.
 */
using UnityEngine;
using System.Collections;

public class DiarioPersonal : MonoBehaviour
{
	//URL del servidor
	private static string contrasenaBaseDeDatos = "contrasenaBaseDeDatos=YOUR_DATABASE_PASSWORD";
	/// <summary>
	/// Both endpoints already carry a query string, so every request appends its own parameters
	/// with "&amp;" rather than "?".
	/// </summary>
	private string enviarHistoria = "http://diary-studio.example/Anonimo/enviarHistoriaPersonal.php?" + contrasenaBaseDeDatos;
	private string recibirHistorias = "http://diary-studio.example/Anonimo/recibirHistoriaPersonal.php?" + contrasenaBaseDeDatos;

	//Para el auto Ajuste
	//Tamaño del dispositivo de desarrollo
	private float originalWidth = 640.0f; 
	/// <summary>
	/// Design resolution the whole layout is drawn in; OnGUI divides the screen size by it, so a
	/// 1280x1920 screen gives a scale of 2 on both axes.
	/// </summary>
	private float originalHeight = 960.0f;
	private Vector3 scale;

	//para las imagenes
	public Texture2D imagenPrincipal;

	//estilos del GUI
	public GUIStyle estiloEnBlanco;

	//para sabber en que menu estamos
	//0 Mis historias
	//1 Escribir historia
	//2 Ver historia
	public int estadoDelMenu;

	//del control del touch esplazar paneles
	public float posTouchX;
	/// <summary>
	/// Last touch position that ControlTouch compares against on the next call, kept between frames
	/// so a drag is measured step by step.
	/// </summary>
	public float posTouchY;

	//para darle paneles
	public GUISkin skinGUI;

	//para controlar los scroll de las tablas
	public Vector2 scrollPosition;

	//controlar los inputs touch
	private float tiempoTouch;

	//Variables para el control de la carga de niveles
	private float tiempoCargando;
	/// <summary>
	/// Drawn full screen while a scene load is pending.
	/// </summary>
	public Texture2D imagenCargando;
	/// <summary>
	/// Scene name given to Application.LoadLevel once tiempoCargando passes 0.2; any positive
	/// tiempoCargando starts that countdown.
	/// </summary>
	private string nivelCargando;

	/// <summary>
	/// True from the moment a send starts until EnviarHistoria finishes, on every outcome, so the
	/// Send button cannot start overlapping requests.
	/// </summary>
	private bool historiaEnviada = false;

	private bool doWindow0 = true;
	/// <summary>
	/// Reassigned from GUI.Window every frame, so the same rectangle is shared by all three states.
	/// </summary>
	private Rect windowRect0 = new Rect(30,80,580,730);
	private string titulo = "";
	private string fecha = "";
	private string historia = "";

	//Mensaje informativo
	private string mensajeEstadoerrorRecibir = "";
	/// <summary>
	/// Status text for the write form, filled by VerificarEscribirhistoria and EnviarHistoria.
	/// </summary>
	private string mensajeEstadoerror = "";
	private string contenidoComprobar;
	/// <summary>
	/// Server reply split on '|': index 0 is the status, index 1 the story count, and each later
	/// index one story.
	/// </summary>
	private string[] infoContenidoComprobar;

	/// <summary>
	/// These three arrays run in parallel: the same index gives a story's title, text and date.
	/// </summary>
	public string[] tituloHistoria;
	public string[] historiasUsuario;
	public string[] fechaHistoria;

	/// <summary>
	/// Index into the arrays, set when a title is pressed in the list and read by the reader
	/// window.
	/// </summary>
	public int historiaSeleccionada;
	/// <summary>
	/// Index of the first story on the current list page; it moves in steps of 10.
	/// </summary>
	private int registroMostrar = 0;

	public GUIStyle estiloLetraPie;

	/// <summary>
	/// Escape from the reader goes back to the list; from any other state it starts the loading
	/// countdown to the main menu.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (estadoDelMenu == 2)
			{
				estadoDelMenu = 0;
			}
			else
			{
				//Cargamos el nivel para la pagina anterior
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
		}
	}

	void Start ()
	{
		//el texto que tendra cuando no tenga ninguna historia
		mensajeEstadoerrorRecibir = Traductor.traducir("Although not written any History in your journal", "Aun no has escrito ninguna Historia en tu diario personal");

		// Only a positive cached count rebuilds the arrays; keys are suffixed with indexes 0 to
		// count-1, the same scheme RecibirHistorias writes.
		if(PlayerPrefs.GetInt("NumeroHistoriasPersonalesDiario") > 0)
		{
			tituloHistoria = new string[PlayerPrefs.GetInt("NumeroHistoriasPersonalesDiario")];
			historiasUsuario = new string[PlayerPrefs.GetInt("NumeroHistoriasPersonalesDiario")];
			fechaHistoria = new string[PlayerPrefs.GetInt("NumeroHistoriasPersonalesDiario")];
			
			for (int i = 0; i < PlayerPrefs.GetInt("NumeroHistoriasPersonalesDiario"); i++)
			{
				tituloHistoria[i] = PlayerPrefs.GetString("tituloHistoriaDiario" + i);
				historiasUsuario[i] = PlayerPrefs.GetString("historiaUsuarioDiario" + i);
				fechaHistoria[i] = PlayerPrefs.GetString("fechaHistoriaDiario" + i);
			}
			mensajeEstadoerror = "";
		}

		//mandamos la peticion de recibir las historias.
		StartCoroutine(RecibirHistorias());
	}
	
	/// <summary>
	/// IMGUI can call this several times per frame, so all drawing and button handling here runs
	/// per GUI event.
	/// </summary>
	void OnGUI ()
	{
		//para el escalado
		scale.x = Screen.width / originalWidth; // Establecer el valor actual para el control de las rotaciones
		scale.y = Screen.height / originalHeight; 
		scale.z = 1;
		// The previous matrix is restored at the end so this scaling does not carry into other GUI
		// code.
		Matrix4x4 svMat = GUI.matrix; // Guardar la GUI actual Matrix
	
		// Sustitución de la matriz que realizará nuestro escalado
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		// The three state branches differ only in the window function passed to GUI.Window and in
		// the rightmost top-bar button.
		if (estadoDelMenu == 0)
		{
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenPrincipal);
			GUI.skin = skinGUI;
			
			if (doWindow0)
			{
				windowRect0 = GUI.Window (0, windowRect0, ventanaMishistorias, "");		
				GUI.BeginGroup(new Rect(0,0,340,480));
				GUI.EndGroup();
			}
			
			//Control de los paneles con el touch
			ControlTouch();	

			//control menu desplegable
			if(GUI.Button(new Rect(10,00,85,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
			// Top-bar buttons only set tiempoCargando and a scene name; the load itself happens
			// further down in OnGUI, after the loading image has shown for a few frames.
			if(GUI.Button(new Rect(100,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MisHistorias";
			}
			if(GUI.Button(new Rect(185,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "historiasSociales";
			}	
			if(GUI.Button(new Rect(270,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "SeleccionIdioma";
			}	
			if(GUI.Button(new Rect(535,00,100,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
		}
		else if (estadoDelMenu == 1)
		{
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenPrincipal);
			GUI.skin = skinGUI;
			
			if (doWindow0)
			{
				windowRect0 = GUI.Window (0, windowRect0, ventanaEscribirHistoria, "");		
				GUI.BeginGroup(new Rect(0,0,340,480));
				GUI.EndGroup();
			}
			
			//Control de los paneles con el touch
			ControlTouch();	
			
			//control menu desplegable
			if(GUI.Button(new Rect(10,00,85,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
			if(GUI.Button(new Rect(100,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MisHistorias";
			}
			if(GUI.Button(new Rect(185,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "historiasSociales";
			}	
			if(GUI.Button(new Rect(270,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "SeleccionIdioma";
			}	
			if(GUI.Button(new Rect(535,00,100,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
		}
		else if (estadoDelMenu == 2)
		{
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenPrincipal);
			GUI.skin = skinGUI;
			
			if (doWindow0)
			{
				windowRect0 = GUI.Window (0, windowRect0, ventanaVerHistoria, "");		
				GUI.BeginGroup(new Rect(0,0,340,480));
				GUI.EndGroup();
			}
			
			//Control de los paneles con el touch
			ControlTouch();	
			
			//control menu desplegable
			if(GUI.Button(new Rect(10,00,85,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MenuPrincipal";
			}
			if(GUI.Button(new Rect(100,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "MisHistorias";
			}
			if(GUI.Button(new Rect(185,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "historiasSociales";
			}	
			if(GUI.Button(new Rect(270,00,80,60),"",estiloEnBlanco))
			{
				//Cargamos el nivel siguiente
				tiempoCargando = 0.1f;
				nivelCargando = "SeleccionIdioma";
			}	
			// In the reader this button returns to the list instead of leaving the scene.
			if(GUI.Button(new Rect(535,00,100,60),"",estiloEnBlanco))
			{
				estadoDelMenu = 0;
			}
		}

		//Parte donde se carga el nivel
		if (tiempoCargando > 0)
		{
			//Bloqueamos el gui para que no se pueda obsenciar la carga de la pagina
			estadoDelMenu = 99;
	
			// State 99 set just above matches no branch, so from then on only this image and the
			// footer are drawn.
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenCargando);
			// Adds elapsed seconds to the 0.1 start, so the load fires once a little over 0.1
			// seconds pass, about six or seven frames at 60 fps.
			tiempoCargando += 1 * Time.deltaTime;
			if (tiempoCargando > .2f)
			{
				Application.LoadLevel(nivelCargando);
			}
		}
		
		//cuadros de la parte baja de la pagina invisibles
		if(GUI.Button(new Rect(28,832,110,120),"",estiloEnBlanco))
		{
		}	
		// The footer buttons are drawn in every state, including while a scene is loading.
		if(GUI.Button(new Rect(230,864,350,40),Traductor.traducir("Visit us on diary-studio.example","Visitanos en diary-studio.example"),estiloLetraPie))
		{
			Application.OpenURL("http://diary-studio.example");
		}	
		if(GUI.Button(new Rect(200,915,350,40),Traductor.traducir("Help: diary-studio.example/contacto/","Ayuda: diary-studio.example/contacto/"),estiloLetraPie))
		{
			Application.OpenURL("http://diary-studio.example/contacto/");
		}

		GUI.matrix = svMat; // Restore la GUI Matrix
	}

	/// <summary>
	/// Shows only the text before the first '{' in the stored story; a story without '{' is shown
	/// whole.
	/// </summary>
	void ventanaVerHistoria (int windowID)
	{
		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal ();
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, false, false);
		GUILayout.Label (tituloHistoria[historiaSeleccionada] ,"TextoTituloVerde");
		
		string[] sentenciaHistoria = historiasUsuario[historiaSeleccionada].Split("{"[0]);
		
		GUILayout.Label ("","CamposFormulario");
		GUILayout.Label (Traductor.traducir("Story: ", "Historia: "),"CamposFormulario");
		GUILayout.Label (sentenciaHistoria[0],"CamposHistoriasLeer");

		GUILayout.EndScrollView ();
		GUILayout.EndHorizontal ();
		GUILayout.EndVertical ();
	}

	/// <summary>
	/// Both tab buttons reset the scroll position so a new view starts at the top.
	/// </summary>
	void ventanaMishistorias (int windowID)
	{
		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal ();
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, false, false);
		
		GUILayout.Label (Traductor.traducir("Journal", "Mi Diario"),"TextoTituloVerde");

		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button (Traductor.traducir("Stories","Historias"),"PestaniasMenus"))
		{
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			estadoDelMenu = 0;
		}
		
		if (GUILayout.Button (Traductor.traducir("New story","Nueva historia"),"PestaniasMenus"))
		{
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			estadoDelMenu = 1;
		}

		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		// Shows at most 10 entries starting at registroMostrar; with 23 stories and
		// registroMostrar at 20, only indexes 20 to 22 appear.
		for (int i = registroMostrar, j = 0; i < tituloHistoria.Length && j < 10; i++, j++)
		{
			try
			{	
				if (GUILayout.Button (tituloHistoria[i] ,"Espaciohistorias"))
				{
					estadoDelMenu = 2;
					historiaSeleccionada = i;
				}
				GUILayout.Label (fechaHistoria[i],"FechaHistorias");
			}
			catch
			{
			}
		}					
		// An empty list shows the message Start prepared, plus any server error RecibirHistorias
		// appended to it.
		if(tituloHistoria.Length == 0)
		{
			GUILayout.Label (mensajeEstadoerrorRecibir,"CamposFormulariosFallado");
		}
		else
		{
			GUILayout.BeginVertical();
			GUILayout.BeginHorizontal();
			
			// Previous appears only from the second page on, and the result is clamped at 0.
			if (registroMostrar >= 10)
			{
				if (GUILayout.Button (Traductor.traducir("Previous","Anteriores"),"PestaniasMenus"))
				{
					scrollPosition.x = 0;
					scrollPosition.y = 0;

					registroMostrar -= 10;
					if (registroMostrar <= 0) registroMostrar = 0;
				}
			}
			
			// The page label needs at least 10 stories; the total is rounded up, so 23 stories at
			// registroMostrar 10 read "Pag 2/3".
			if(tituloHistoria.Length / 10 > 0)
			{
				GUILayout.Label ("Pag " + (registroMostrar / 10 + 1) + "/" + ((tituloHistoria.Length + 9) / 10),"PestaniasMenus");
			}
			
			// Next appears while more than 10 stories remain from the current start: with 23
			// stories, start 10 shows it (10 < 13) but start 20 does not.
			if (registroMostrar < tituloHistoria.Length - 10)
			{
				if (GUILayout.Button (Traductor.traducir("Next","Siguientes"),"PestaniasMenus"))
				{
					scrollPosition.x = 0;
					scrollPosition.y = 0;

					registroMostrar += 10;
					if (registroMostrar >= tituloHistoria.Length) registroMostrar = tituloHistoria.Length - 1;
				}
			}
			
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}

		GUILayout.EndScrollView ();
		GUILayout.EndHorizontal ();
		GUILayout.EndVertical ();
	}

	void ventanaEscribirHistoria (int windowID)
	{
		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal ();
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, false, false);

		GUILayout.Label (Traductor.traducir("Journal", "Mi Diario"),"TextoTituloVerde");

		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button (Traductor.traducir("Stories","Historias"),"PestaniasMenus"))
		{
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			estadoDelMenu = 0;
		}
		
		if (GUILayout.Button (Traductor.traducir("New Story","Nueva Historia"),"PestaniasMenus"))
		{
			scrollPosition.x = 0;
			scrollPosition.y = 0;
			estadoDelMenu = 1;
		}

		GUILayout.EndHorizontal();
		GUILayout.EndVertical();

		GUILayout.Label (mensajeEstadoerror,"CamposFormulariosFallado");

		GUILayout.Label ("","CamposFormulario");
		GUILayout.Label (Traductor.traducir("These stories will be completely private, only you can see them, will be stored on the server with your account name and no one could read.", "Estas historias seran totalmente privadas, solo tu podras leerlas, se guardaran en el servidor con tu nombre de cuenta y nadie las podra leer."),"CamposFormularioPequeno");
		
		GUILayout.Label ("","CamposFormulario");
		GUILayout.Label (Traductor.traducir("Tittle: ", "Titulo: "),"CamposFormulario");
		// The second argument caps the length typed into the field: 20 characters for the title
		// and 6000 for the story.
		titulo = GUILayout.TextArea (titulo, 20, "CamposFormulariosIntroducir");
		GUILayout.Label (Traductor.traducir("Write a tittle for your story. Max 20 Characters.", "Escribe un titulo para tu historia, maximo 20 caracteres."),"CamposFormularioPequeno");
		
		GUILayout.Label ("","CamposFormulario");
		GUILayout.Label (Traductor.traducir("Story: ", "Historia: "),"CamposFormulario");
		historia = GUILayout.TextArea (historia, 6000, "CamposFormulariosIntroducir");
		GUILayout.Label (Traductor.traducir("Here you have to write the story that you told the world, Max 6000 characters.", "Aqui tienes que escribir la historia que le contaras al mundo, maximo 6000 caracteres."),"CamposFormularioPequeno");

		GUILayout.Label ("","CamposFormulario");
		GUILayout.Label (Traductor.traducir("Date: ", "Fecha: "),"CamposFormulario");
		// The date is replaced with today's date on every GUI pass and drawn disabled, so the user
		// cannot edit it; "dd/MM/yy" fits the 8-character limit.
		fecha = System.DateTime.Now.ToString("dd/MM/yy");
		GUI.enabled = false;
		fecha = GUILayout.TextArea (fecha, 8, "CamposFormulariosIntroducir");
		GUI.enabled = true;
		GUILayout.Label (Traductor.traducir("The date to be published. It is on Spanish Format: Day/Month/Year", "La fecha en la que se va a publicar. Esta en Formato Espanol: Dia/mes/Ano"),"CamposFormularioPequeno");
		
		if (GUILayout.Button (Traductor.traducir("\nSend!","\nEnviar!"),"TextoTituloVerde"))
		{
			// Validation runs first so its messages show even while a send is pending; the flag is
			// set right after starting the coroutine.
			if (VerificarEscribirhistoria() && !historiaEnviada)
			{
				StartCoroutine(EnviarHistoria());
				historiaEnviada = true;
			}
		}
	
		GUILayout.EndScrollView ();
		GUILayout.EndHorizontal ();
		GUILayout.EndVertical ();
	}

	/// <summary>
	/// The "Testing Data" message stays when both checks pass, until EnviarHistoria replaces it;
	/// with title and story both empty, two lines are shown.
	/// </summary>
	bool VerificarEscribirhistoria ()
	{
		bool retorno = true;
		string mensajeError = "";
		
		mensajeEstadoerror = Traductor.traducir("Testing Data","Comprobando Datos");
		
		scrollPosition.x = 0;
		scrollPosition.y = 0;
		
		if (titulo == "" || titulo == null)
		{
			mensajeError += Traductor.traducir("- Enter the tittle of story\n","- Introduce el titulo de la historia\n");
			retorno = false;
		}
		if (historia == "" || historia == null)
		{
			mensajeError += Traductor.traducir("- The story can not be empty\n", "- La historia no puede estar vacia\n");
			retorno = false;
		}
		if(mensajeError != "")
		{
			mensajeEstadoerror = mensajeError;
		}
		return retorno;
	}

	IEnumerator RecibirHistorias()
	{
		// Asks for the stories of the account whose email is stored under "correo", escaped for
		// the query string.
		WWW hs_get = new WWW(recibirHistorias + "&usuario=" + WWW.EscapeURL(PlayerPrefs.GetString("correo")));
		yield return hs_get;
		if (hs_get.error != null)
		{
			Debug.Log("error al crear nueva historia: " + hs_get.error);
			// Appended rather than assigned, so the empty-list message is kept above the error.
			mensajeEstadoerrorRecibir += Traductor.traducir("\n\nThe server does not respond, try again later.", "\n\nEl servidor no responde, vuelva a intentarlo mas tarde.");
		}
		else
		{
			Debug.Log("recibirHistoriaPersonal usuario=" + PlayerPrefs.GetString("correo"));
			Debug.Log(hs_get.text);
			try
			{
				contenidoComprobar = "" + hs_get.text;
				// Expected form is status|count|title}text}date|...; status 0 means bad
				// credentials and 1 means success.
				infoContenidoComprobar = contenidoComprobar.Split("|"[0]);
				if (int.Parse(infoContenidoComprobar[0]) == 0)
				{
					mensajeEstadoerrorRecibir += Traductor.traducir("\n\n- The email or password are not correct", "\n\n- El correo o la contrasena no son correctos");
					Debug.Log("Fallo con los datos, la cuenta no existe o la contrasena no es correcta");
				}
				else if (int.Parse(infoContenidoComprobar[0]) == 1)
				{
					tituloHistoria = new string[int.Parse(infoContenidoComprobar[1])];
					historiasUsuario = new string[int.Parse(infoContenidoComprobar[1])];
					fechaHistoria = new string[int.Parse(infoContenidoComprobar[1])];

					for (int i = 0; i < historiasUsuario.Length; i++)
					{
						// Each story entry is split on '}' into title, text and date, and the
						// cache keys for that index are overwritten.
						string[] infoContenidoComprobarTemporal = infoContenidoComprobar[i + 2].Split("}"[0]);
						tituloHistoria[i] = infoContenidoComprobarTemporal[0];
						historiasUsuario[i] = infoContenidoComprobarTemporal[1];
						fechaHistoria[i] = infoContenidoComprobarTemporal[2];
						PlayerPrefs.SetString("tituloHistoriaDiario" + i, tituloHistoria[i]);
						PlayerPrefs.SetString("historiaUsuarioDiario" + i, historiasUsuario[i]);
						PlayerPrefs.SetString("fechaHistoriaDiario" + i, fechaHistoria[i]);
					}

				}
				// The count is saved whatever the status, so Start on the next visit reads that
				// many cached entries; a reply that fails to parse or is too short goes to the
				// catch below.
				PlayerPrefs.SetInt("NumeroHistoriasPersonalesDiario", int.Parse(infoContenidoComprobar[1]));
				Debug.Log("Historias Recibidas correctamente");

				// The empty-list message is cleared only when the server reports at least one
				// story.
				if (int.Parse(infoContenidoComprobar[1]) != 0)
				{
					mensajeEstadoerrorRecibir = "";
				}
			}
			catch
			{
				mensajeEstadoerrorRecibir += Traductor.traducir("\n\nThe server does not respond, try again later.", "\n\nEl servidor no responde, vuelva a intentarlo mas tarde.");
				Debug.Log("No se ha podido comprobar la informacion fallo de codigo");;
			}
		}
	}

	IEnumerator EnviarHistoria()
	{
		// Title and story go through HerramientasSistema.ReemplazarCaracteres before URL escaping;
		// the date is only escaped.
		WWW hs_get = new WWW(enviarHistoria + "&usuario=" + WWW.EscapeURL(PlayerPrefs.GetString("correo")) + "&titulo=" + WWW.EscapeURL(HerramientasSistema.ReemplazarCaracteres(titulo)) + "&historia=" + WWW.EscapeURL(HerramientasSistema.ReemplazarCaracteres(historia)) + "&fecha=" + WWW.EscapeURL(fecha));
		yield return hs_get;
		if (hs_get.error != null)
		{
			Debug.Log("error al crear nueva historia: " + hs_get.error);
			historiaEnviada = false;
			mensajeEstadoerror = (Traductor.traducir("The server does not respond, try again later.", "El servidor no responde, vuelva a intentarlo mas tarde."));
		}
		else
		{
			try
			{
				// A reply of exactly "1" is success; any other number counts as a server failure
				// and non-numeric text goes to the catch.
				if(int.Parse(hs_get.text) == 1)
				{
					mensajeEstadoerror = Traductor.traducir("Story sent successfully", "Historia enviada correctamente");
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					titulo = "";
					historia = "";
					historiaEnviada = false;

					// Reloads the list so the new story appears when the user switches back to the
					// Stories tab.
					StartCoroutine(RecibirHistorias());

					Debug.Log("La historia se ha creado correctamente");

					// "VecesPublicacion" is raised by one on each of the first three successful
					// sends; from the fourth on, every success shows an ad instead.
					if (PlayerPrefs.GetInt("VecesPublicacion") >= 3)
					{
						AdBuddizBinding.showAd();
					}
					else
					{
						PlayerPrefs.SetInt("VecesPublicacion", PlayerPrefs.GetInt("VecesPublicacion") + 1);
					}
				}
				else
				{
					// Failure paths keep the title and story text so the user can press Send
					// again.
					scrollPosition.x = 0;
					scrollPosition.y = 0;
					historiaEnviada = false;
					mensajeEstadoerror = Traductor.traducir("The server does not respond, try again later.", "El servidor no responde, vuelva a intentarlo mas tarde.");
					Debug.Log("El servidor no ha devuelto respuesta");
				}
			}
			catch
			{
				scrollPosition.x = 0;
				scrollPosition.y = 0;
				historiaEnviada = false;
				mensajeEstadoerror = Traductor.traducir("The server does not respond, try again later.", "El servidor no responde, vuelva a intentarlo mas tarde.");
				Debug.Log("Hay un fallo con crear nueva historia en el codigo");
			}
		}
	}

	/// <summary>
	/// Turns finger drags into scrolling of scrollPosition, moving 15 units per step once the
	/// finger has moved more than 3 pixels on an axis.
	/// </summary>
	private void ControlTouch()
	{
		foreach(Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Moved) 
			{
				int margen = 3;
				int desplazamiento = 15;
				// tiempoTouch grows by 1 per handled Moved touch, not by time, so against this
				// threshold the first move of a drag only records the position and later moves
				// scroll.
				float tiempoEntreDesplazamientos = .05f;
				
				// A finger moving right lowers scrollPosition.x and a finger moving up raises
				// scrollPosition.y, since touch y grows upward while GUI scroll y grows downward.
				if(posTouchX < touch.position.x - margen)
				{
					if(tiempoTouch > tiempoEntreDesplazamientos)
					{
						scrollPosition.x -= desplazamiento;
					}
					posTouchX = touch.position.x;
				}
				else if(posTouchX > touch.position.x + margen)
				{
					if(tiempoTouch > tiempoEntreDesplazamientos)
					{
						scrollPosition.x += desplazamiento;
					}
					posTouchX = touch.position.x;
				}
				
				if(posTouchY < touch.position.y - margen)
				{
					if(tiempoTouch > tiempoEntreDesplazamientos)
					{
						scrollPosition.y += desplazamiento;
					}
					posTouchY = touch.position.y;
				}
				else if(posTouchY > touch.position.y + margen)
				{
					if(tiempoTouch > tiempoEntreDesplazamientos)
					{
						scrollPosition.y -= desplazamiento;
					}
					posTouchY = touch.position.y;
					
				}	
				
				tiempoTouch += 1;
			} 
			else 
			{
				// Any phase other than Moved resets the counter, so each new drag starts again
				// with a position-only step.
				tiempoTouch = 0;
			}
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				tiempoTouch = 0;
			}
		}
	}
}
