// Una prueba por cada trabajo de la aplicacion, con la aplicacion y el servidor arrancados como los arranca un usuario.
using System.IO;
using System.Linq;
using Xunit;
using static Ayudantes;

public class Trabajos {
	/// <summary>
	/// The exact line that most screens show when the server cannot be reached; it is matched as a
	/// whole line of the screen.
	/// </summary>
	const string sinRespuesta = "The server does not respond, try again later.";
	//Lo que el reproductor escribe cuando un script lanza una excepcion
	const string excepcionDeScript = @"\w+Exception: ";
	/// <summary>
	/// Intersect keeps the order of the first sequence, so filtering the buttons through these
	/// titles leaves only story titles, in the order the app shows them.
	/// </summary>
	static readonly string[] titulos = { "Luna", "Sol", "Estrella" };

	[Fact]
	public void ElegirEspanolTraduceLosTextosDelPerfil () {
		string carpeta = Carpeta();
		using Aplicacion app = new Aplicacion(carpeta, PuertoSinServidor());
		Assert.Equal(new[] { "English", "Español" }, app.Botones);
		app.Pulsar("Español");
		// The chosen language is saved to PlayerPrefs.json in the data folder right away.
		Assert.Contains("\"idiomaId\":\"es\"", File.ReadAllText(Path.Combine(carpeta, "PlayerPrefs.json")));
		Assert.Contains("Crear Perfil", app.Lineas);
		Assert.Contains("Iniciar Sesion", app.Lineas);
		Assert.Contains("Visitanos en Zalreren.example", app.Botones);
		// The same rectangle that opens "Creating profile" in English now shows the Spanish
		// heading.
		Assert.Contains("Creando perfil", app.Pulsar("(40,310,560,130)").Lineas);
	}

	[Fact]
	public void CrearPerfilListaLosVaciosRechazaElCorreoUsadoYAbreElMenu () {
		using Servidor servidor = new Servidor();
		// Registers bo@x first so that the later attempt with that email is rejected.
		servidor.Cuenta("bo@x");
		using Aplicacion app = new Aplicacion(Carpeta(), servidor.Puerto);
		app.Pulsar("English").Pulsar("(40,310,560,130)").Pulsar("Create!");
		// The five messages must come right after the "Creating profile" heading and in this
		// order; SkipWhile plus Skip(1) drops the heading and everything before it.
		Assert.Equal(new[] { "- Enter your user name", "- Enter your correct password", "- Enter your email", "- Enter your Country / State", "- Enter your sex" },
			app.Lineas.SkipWhile(linea => linea != "Creating profile").Skip(1).Take(5));
		app.Escribir("User:", "ana").Escribir("Password:", "clave").Escribir("Email:", "bo@x").Escribir("Country / State:", "Chile").Escribir("Sex:", "mujer").Pulsar("Create!");
		Assert.Contains("There is already an account with this email, if the problem persists contact us on soporte@zalreren.example", app.Lineas);
		// Only the email is changed, so the other typed values must still be in their fields for
		// the retry to succeed.
		Assert.Contains("Edit My Profile", app.Escribir("Email:", "ana@x").Pulsar("Create!").Lineas);
		// Asks the server directly, so the account must really have been stored with the typed
		// values.
		Assert.Equal("1|ana|clave|ana@x|Chile|mujer", servidor.Pedir("verificarUsuario", "correoIS", "ana@x", "passwordIS", "clave"));
	}

	[Fact]
	public void IniciarSesionRechazaLaContrasenaErroneaYTraeLaCuenta () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		// Gives the account one story, which must appear in the first section once login succeeds.
		servidor.Historia("ana@x", "Luna", "en");
		using Aplicacion app = new Aplicacion(Carpeta(), servidor.Puerto);
		app.Pulsar("English").Pulsar("(40,500,560,120)").Escribir("Email:", "ana@x").Escribir("Password:", "mala").Pulsar("Verify!");
		Assert.Contains("- The email or password are not correct", app.Lineas);
		app.Escribir("Password:", "clave").Pulsar("Verify!");
		Assert.Contains("Edit My Profile", app.Lineas);
		Assert.Contains("Luna", app.Pulsar("(40,215,555,135)").Botones);
	}

	[Fact]
	public void MenuPrincipalCuentaMisHistoriasAbreCadaEscenaYEscapeCierra () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		servidor.Historia("ana@x", "Luna", "en");
		servidor.Historia("ana@x", "Sol", "en");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		// The counter starts at "0" and is expected to read "2", the number of stories given
		// above, only after the round trips below.
		Assert.Equal("0", app.Lineas[0]);
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen never dims while the app runs.
		Assert.Contains("Screen.sleepTimeout = -1", app.Salida.ToString());
		//Cada seccion y cada boton de la barra de arriba, con lo que se ve en su escena
		string[] escenas = { "(40,215,555,135)", "New story", "(100,0,80,60)", "New story", "(40,355,555,135)", "World Stories", "(185,0,80,60)", "World Stories",
			"(40,505,555,135)", "Journal", "(40,645,555,135)", "English", "(270,0,80,60)", "English" };
		for (int i = 0; i < escenas.Length; i += 2) {
			app.Pulsar(escenas[i]);
			Assert.Contains(escenas[i + 1], app.Lineas.Concat(app.Botones));
			// The profile scene asks for a language first, and choosing one leads on to the edit
			// screen.
			if (escenas[i + 1] == "English") {
				Assert.Contains("Edit profile", app.Pulsar("English").Lineas);
			}
			// Escape must bring each scene back to the menu before the next pair is tried.
			Assert.Contains("Edit My Profile", app.Orden("escape").Lineas);
		}
		Assert.Equal("2", app.Lineas[0]);
		// This top-left button keeps the app on the menu.
		Assert.Contains("Edit My Profile", app.Pulsar("(10,0,85,60)").Lineas);
		app.Pulsar("Visit us on Estudio.example");
		Assert.Contains("Application.OpenURL: http://estudio.example", app.Salida.ToString());
		// Escape on the menu closes the app, so there are no more screen lines.
		Assert.Null(app.Orden("escape").Lineas);
		Assert.Contains("Application.Quit", app.Salida.ToString());
	}

	[Fact]
	public void AvisoDeActualizacionSoloConUnaVersionMasNueva () {
		// One data folder is shared by both runs, so only the server version differs between them.
		string carpeta = Carpeta("\"perfilCreado\":1");
		using (Servidor servidor = new Servidor("--version", "1"))
		using (Aplicacion app = new Aplicacion(carpeta, servidor.Puerto)) {
			Assert.Contains("Edit My Profile", app.Lineas);
			Assert.DoesNotContain("Upgrade the Application", app.Lineas);
		}
		// A newer server version makes the upgrade notice appear, and its Download button opens
		// the store page.
		using (Servidor servidor = new Servidor("--version", "2"))
		using (Aplicacion app = new Aplicacion(carpeta, servidor.Puerto)) {
			Assert.Contains("Upgrade the Application", app.Lineas);
			app.Pulsar("Download");
			Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.anonimo", app.Salida.ToString());
		}
	}

	[Fact]
	public void CuentaBloqueadaSoloVeLaPantallaDeBloqueo () {
		using Servidor servidor = new Servidor("--bloqueada", "ana@x");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion, FechaHaceDiezDias), servidor.Puerto);
		Assert.Contains("Account Locked", app.Lineas);
		Assert.DoesNotContain("Rate us!", app.Lineas);
		// On the locked screen the top-left button ends the app instead of returning to the menu.
		Assert.Null(app.Pulsar("(10,0,85,60)").Lineas);
	}

	[Fact]
	public void AvisoDePuntuarDiezDiasDespuesDelPrimerArranque () {
		string carpeta = Carpeta("\"perfilCreado\":1");
		using (Aplicacion app = new Aplicacion(carpeta, PuertoSinServidor())) {
			Assert.DoesNotContain("Rate us!", app.Lineas);
		}
		// The first launch stores an eight-digit date, which is the start of the ten-day wait.
		Assert.Matches("\"FechaIntentoComentar\":\"\\d{8}\"", File.ReadAllText(Path.Combine(carpeta, "PlayerPrefs.json")));
		// A fresh folder dated ten days back, so the prompt is due on this launch.
		using (Aplicacion app = new Aplicacion(Carpeta("\"perfilCreado\":1", FechaHaceDiezDias), PuertoSinServidor())) {
			Assert.Contains("Rate us!", app.Lineas);
			app.Pulsar("Rate App");
			Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.anonimo", app.Salida.ToString());
		}
	}

	[Fact]
	public void EditarPerfilGuardaElCambioSinDejarCambiarElCorreo () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		// An empty user name blocks saving, and the email is typed over to check that it cannot be
		// changed.
		app.Pulsar("(40,645,555,135)").Pulsar("English").Escribir("User:", "").Escribir("Email:", "otro@x").Pulsar("Modify!");
		Assert.Contains("- Enter your user name", app.Lineas);
		// Pantalla shows the email field as disabled, keeping the old address.
		Assert.Contains("«ana@x» (desactivado)", app.Pantalla);
		Assert.Contains("Edit My Profile", app.Escribir("User:", "anita").Pulsar("Modify!").Lineas);
		// Only the user name changed on the server; the email is still ana@x.
		Assert.Equal("1|anita|clave|ana@x|Chile|mujer", servidor.Pedir("verificarUsuario", "correoIS", "ana@x", "passwordIS", "clave"));
	}

	[Fact]
	public void MisHistoriasEscribeListaYLeeUnaHistoria () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		Assert.Contains("Although not written any History", app.Pulsar("(40,215,555,135)").Lineas);
		app.Pulsar("New story").Pulsar("Send!");
		// Sending an empty form lists both missing parts.
		Assert.Contains("- Enter the tittle of story", app.Lineas);
		Assert.Contains("- The story can not be empty", app.Lineas);
		Assert.Contains("Story sent successfully", app.Escribir("Tittle:", "Luna").Escribir("Story:", "Texto de Luna").Pulsar("Send!").Lineas);
		app.Pulsar("Stories").Pulsar("Luna");
		Assert.Contains("Texto de Luna", app.Lineas);
		Assert.Contains("Still no answers to this story.", app.Lineas);
		// Two escapes return to the menu, whose counter now counts the new story.
		Assert.Equal("1", app.Orden("escape").Orden("escape").Lineas[0]);
	}

	[Fact]
	public void DiarioEscribeListaYLeeEntradasPrivadas () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		app.Pulsar("(40,505,555,135)").Pulsar("New story").Pulsar("Send!");
		Assert.Contains("- Enter the tittle of story", app.Lineas);
		Assert.Contains("Story sent successfully", app.Escribir("Tittle:", "Secreto").Escribir("Story:", "Nadie lo lee").Pulsar("Send!").Lineas);
		Assert.Contains("Nadie lo lee", app.Pulsar("Stories").Pulsar("Secreto").Lineas);
		// Checks the server's record for ana after the private entry was sent.
		Assert.Equal("1|0|", servidor.Pedir("recibirHistoria", "usuario", "ana@x"));
	}

	[Fact]
	public void HistoriasSocialesListaAlAzarBuscaLeeContestaYDenuncia () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		servidor.Cuenta("bo@x");
		servidor.Historia("bo@x", "Luna", "en", "hola");
		servidor.Historia("bo@x", "Sol", "en");
		servidor.Historia("bo@x", "Estrella", "es");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		// Only the English stories are listed, so "Estrella", stored as "es", is left out.
		Assert.Equal(new[] { "Sol", "Luna" }, app.Pulsar("(40,355,555,135)").Botones.Intersect(titulos));
		Assert.Equal(new[] { "Luna" }, app.Pulsar("Random").Botones.Intersect(titulos));
		// "LUN" finds "Luna", so the search ignores case.
		Assert.Equal(new[] { "Luna" }, app.Pulsar("Search").Escribir("Search string:", "LUN").Pulsar("Search!").Botones.Intersect(titulos));
		Assert.Contains("hola", app.Pulsar("Luna").Lineas);
		app.Escribir("Write Reply:", "gracias").Pulsar("Send!");
		Assert.Contains("Reply sent correctly, it will not be visible to you until you return to the main menu.", app.Lineas);
		Assert.Contains("Story reported correctly", app.Pulsar("Report incidence").Pulsar("Report").Lineas);
		// The server's social listing now carries the reply after the story text.
		Assert.Contains("Luna}Texto de Luna{hola{gracias}", servidor.Pedir("recibirHistoriasSociales", "idioma", "en"));
		// Parar ends the server and returns its output, which must record the report by ana@x.
		Assert.Contains("denunciada por ana@x", servidor.Parar());
	}

	[Fact]
	public void DeslizarElDedoDesplazaCadaVentana () {
		using Servidor servidor = new Servidor("--version", "2");
		servidor.Cuenta("ana@x");
		using (Aplicacion app = new Aplicacion(Carpeta(), servidor.Puerto)) {
			// The create-profile window of a fresh install.
			Desliza(app.Pulsar("English").Pulsar("(40,310,560,130)"));
		}
		using (Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto)) {
			Desliza(app);
			app.Pulsar("(10,0,85,60)");
			foreach (string seccion in new[] { "(40,215,555,135)", "(40,355,555,135)", "(40,505,555,135)" }) {
				// Each menu section is scrolled, then escape returns to the menu for the next one.
				Desliza(app.Pulsar(seccion));
				app.Orden("escape");
			}
			Desliza(app.Pulsar("(40,645,555,135)").Pulsar("English"));
		}
		// The rating prompt, due because of the date ten days back.
		using (Aplicacion app = new Aplicacion(Carpeta(Sesion, FechaHaceDiezDias), PuertoSinServidor())) {
			Desliza(app);
		}
		using (Servidor bloqueo = new Servidor("--bloqueada", "ana@x"))
		using (Aplicacion app = new Aplicacion(Carpeta(Sesion), bloqueo.Puerto)) {
			Desliza(app);
		}
	}

	//Un dedo que sube 420 puntos: el primer movimiento solo toma la posicion, los nueve siguientes bajan 15 cada uno
	static void Desliza (Aplicacion app) {
		// Each window must start unscrolled, so the expected offset counts from zero.
		Assert.Contains("desplazamiento: 0,0", app.Lineas);
		// Nine moves of 15 give the 135 expected on the second axis.
		Assert.Contains("desplazamiento: 0,135", app.Orden("deslizar 320 900").Lineas);
	}

	[Fact]
	public void SinServidorCadaPantallaLoDiceYNadaSeRompe () {
		int puerto = PuertoSinServidor();
		using (Aplicacion app = new Aplicacion(Carpeta(), puerto)) {
			app.Pulsar("English").Pulsar("(40,310,560,130)").Escribir("User:", "ana").Escribir("Password:", "clave").Escribir("Email:", "ana@x")
				.Escribir("Country / State:", "Chile").Escribir("Sex:", "mujer").Pulsar("Create!");
			Assert.Contains(sinRespuesta, app.Lineas);
			// The login screen's message has no final period, so it is matched without one; the
			// first rectangle leaves the create screen for the start screen.
			Assert.Contains("The server does not respond, try again later", app.Pulsar("(0,0,110,65)").Pulsar("(40,500,560,120)").Pulsar("Verify!").Lineas);
			// The script-exception pattern must not appear anywhere in the output, so a failed
			// request must be shown, not thrown.
			Assert.DoesNotMatch(excepcionDeScript, app.Salida.ToString());
		}
		using (Aplicacion app = new Aplicacion(Carpeta(Sesion), puerto)) {
			Assert.Contains(sinRespuesta, app.Pulsar("(40,215,555,135)").Lineas);
			Assert.Contains(sinRespuesta, app.Pulsar("New story").Escribir("Tittle:", "Luna").Escribir("Story:", "Texto").Pulsar("Send!").Lineas);
			//Tras un envio fallido se puede volver a enviar
			Assert.Contains(sinRespuesta, app.Pulsar("Send!").Lineas);
			Assert.Contains(sinRespuesta, app.Orden("escape").Pulsar("(40,355,555,135)").Lineas);
			Assert.Contains(sinRespuesta, app.Orden("escape").Pulsar("(40,505,555,135)").Lineas);
			// The journal's send form reports the missing server in the same way, and can also be
			// resent.
			Assert.Contains(sinRespuesta, app.Pulsar("New story").Escribir("Tittle:", "Secreto").Escribir("Story:", "Texto").Pulsar("Send!").Lineas);
			Assert.Contains(sinRespuesta, app.Pulsar("Send!").Lineas);
			// Saving the profile edit without a server also ends with the same message.
			Assert.Contains(sinRespuesta, app.Orden("escape").Pulsar("(40,645,555,135)").Pulsar("English").Pulsar("Modify!").Lineas);
			Assert.DoesNotMatch(excepcionDeScript, app.Salida.ToString());
		}
	}
}
