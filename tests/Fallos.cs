// Las reglas y los casos de error en los que descansan los trabajos: paginas, lista guardada, anuncio y limites de Historias Sociales.
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static Ayudantes;

public class Fallos {
	static string[] Respuestas (int cuantas) {
		// Respuestas(3) gives r1, r2, r3.
		return Enumerable.Range(1, cuantas).Select(numero => "r" + numero).ToArray();
	}

	[Fact]
	public void MisHistoriasPasaDeDiezEnDiezHistoriasYRespuestas () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		// H1 is sent first and H2..H12 go in ahead of it, so the list runs H12..H3 on page 1 (ten
		// entries) and H2, H1 on page 2.
		servidor.Historia("ana@x", "H1", "en", Respuestas(12));
		for (int numero = 2; numero <= 12; numero++) {
			servidor.Historia("ana@x", "H" + numero, "en");
		}
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		// A button without a caption, pressed by its position; the asserts show it opens the list
		// of the user's own stories.
		app.Pulsar("(40,215,555,135)");
		Assert.Contains("Pag 1/2", app.Lineas);
		Assert.Contains("H3", app.Botones);
		Assert.DoesNotContain("H2", app.Botones);
		Assert.Contains("Pag 2/2", app.Pulsar("Next").Lineas);
		app.Pulsar("H1");
		Assert.Contains("Pag 1/2", app.Lineas);
		Assert.Contains("r10", app.Lineas);
		Assert.DoesNotContain("r11", app.Lineas);
		app.Pulsar("Next");
		Assert.Contains("Pag 2/2", app.Lineas);
		Assert.Contains("r12", app.Lineas);
		Assert.DoesNotContain("r10", app.Lineas);
	}

	[Fact]
	public void HistoriasSocialesCuentanLasPaginasDeLaListaEnVista () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		// Thirteen plus twelve gives 25 stories in "en", three pages of ten.
		for (int numero = 1; numero <= 13; numero++) {
			servidor.Historia("ana@x", "Sol " + numero, "en");
		}
		for (int numero = 1; numero <= 12; numero++) {
			servidor.Historia("ana@x", "Luna " + numero, "en", Respuestas(numero == 12 ? 12 : 0));
		}
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		Assert.Contains("Pag 1/3", app.Pulsar("(40,355,555,135)").Lineas);
		// The server matches "luna" without regard to case, finding the twelve Luna titles, which
		// make two pages.
		Assert.Contains("Pag 1/2", app.Pulsar("Search").Escribir("Search string:", "luna").Pulsar("Search!").Lineas);
		Assert.Contains("Pag 1/2", app.Pulsar("Luna 12").Lineas);
	}

	[Fact]
	public void MisHistoriasGuardaLaListaDeLaUltimaVisitaSiElServidorNoResponde () {
		// Both app runs share this folder, so the second run sees the preferences the first one
		// saved.
		string carpeta = Carpeta(Sesion);
		using (Servidor servidor = new Servidor()) {
			servidor.Cuenta("ana@x");
			servidor.Historia("ana@x", "Luna", "en");
			using Aplicacion app = new Aplicacion(carpeta, servidor.Puerto);
			Assert.Contains("Luna", app.Pulsar("(40,215,555,135)").Botones);
		}
		// Nothing listens on this port, so every request from this run fails.
		using (Aplicacion app = new Aplicacion(carpeta, PuertoSinServidor())) {
			Assert.Contains("Luna", app.Pulsar("(40,215,555,135)").Botones);
			Assert.Contains("error al crear nueva historia", app.Salida.ToString());
		}
	}

	[Fact]
	public void AnuncioDesdeLaCuartaHistoriaPublicada () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion, "\"VecesPublicacion\":2"), servidor.Puerto);
		app.Pulsar("(40,215,555,135)").Pulsar("New story").Escribir("Tittle:", "Tercera").Escribir("Story:", "Texto").Pulsar("Send!");
		Assert.DoesNotContain("AdBuddiz", app.Salida.ToString());
		app.Escribir("Tittle:", "Cuarta").Escribir("Story:", "Texto").Pulsar("Send!");
		Assert.Contains("AdBuddiz", app.Salida.ToString());
	}

	[Fact]
	public void HistoriasSocialesAvisanDeBusquedaSinResultadosRespuestaVaciaORepetidaYDenunciaRepetida () {
		using Servidor servidor = new Servidor();
		servidor.Cuenta("ana@x");
		servidor.Historia("ana@x", "Luna", "en");
		using Aplicacion app = new Aplicacion(Carpeta(Sesion), servidor.Puerto);
		app.Pulsar("(40,355,555,135)").Pulsar("Search").Escribir("Search string:", "zzz").Pulsar("Search!");
		Assert.Contains("No records found", app.Lineas);
		//El tiempo del juego sigue mientras se espera la orden: pasados tres segundos se puede buscar otra vez
		Thread.Sleep(3500);
		Assert.Contains("Luna", app.Escribir("Search string:", "lun").Pulsar("Search!").Botones);
		Assert.Contains("- The reply can not be empty", app.Pulsar("Stories").Pulsar("Luna").Pulsar("Send!").Lineas);
		// The second reply is blocked in the app; the check on the server below shows that only
		// "uno" arrived.
		app.Escribir("Write Reply:", "uno").Pulsar("Send!").Escribir("Write Reply:", "dos").Pulsar("Send!");
		Assert.Contains("Before returning to answer will have to return to the main menu, we do this to prevent spam.", app.Lineas);
		Assert.Contains("Story has already been reported", app.Pulsar("Report incidence").Pulsar("Report").Pulsar("Report").Lineas);
		Assert.Contains("Luna}Texto de Luna{uno}", servidor.Pedir("recibirHistoriasSociales", "idioma", "en"));
		// Stopping the server here also leaves the app without a server for the report that
		// follows.
		Assert.Single(Regex.Matches(servidor.Parar(), "denunciada por"));
		//Una denuncia que no llega al servidor no cuenta como hecha
		app.Orden("escape").Pulsar("Luna").Pulsar("Report incidence").Pulsar("Report");
		Assert.Contains("The server does not respond, try again later.", app.Pulsar("Report").Lineas);
	}
}
