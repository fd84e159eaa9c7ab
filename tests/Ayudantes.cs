// Ayudantes de las pruebas: arrancan el sustituto del servidor en un puerto libre y la aplicacion como la arranca
// un usuario (http_proxy apuntando al servidor), le teclean las ordenes y leen la pantalla que imprime.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Fields and methods shared by every test: preference fragments, a fresh working folder, a free
/// port and the start-up of either dll under dotnet.
/// </summary>
static class Ayudantes {
	/// <summary>
	/// JSON members without the surrounding braces, so Carpeta can join them with other fragments
	/// into one object; the account data match what Servidor.Cuenta registers for "ana@x".
	/// </summary>
	public const string Sesion = "\"perfilCreado\":1,\"datosGuardados\":1,\"idiomaId\":\"en\",\"usuario\":\"ana\",\"contrasena\":\"clave\",\"correo\":\"ana@x\",\"pais\":\"Chile\",\"sexo\":\"mujer\"";

	/// <summary>
	/// The yyMMddHH format gives eight digits (two each for year, month, day and hour) for the
	/// moment ten days before the test runs.
	/// </summary>
	public static string FechaHaceDiezDias { get { return "\"FechaIntentoComentar\":\"" + DateTime.Now.AddDays(-10).ToString("yyMMddHH") + "\""; } }

	//Una carpeta de trabajo nueva, con las PlayerPrefs que se den
	public static string Carpeta (params string[] preferencias) {
		// Each call makes a new folder, so no test sees preferences written by another unless it
		// passes the same folder again.
		string carpeta = Directory.CreateTempSubdirectory("anonimo").FullName;
		// With no preferences given, the file holds just "{}".
		File.WriteAllText(Path.Combine(carpeta, "PlayerPrefs.json"), "{" + string.Join(",", preferencias) + "}");
		return carpeta;
	}

	public static int PuertoSinServidor () {
		// Port 0 lets the system choose a free port; stopping the listener right away leaves an
		// address where connections are refused.
		TcpListener escucha = new TcpListener(System.Net.IPAddress.Loopback, 0);
		escucha.Start();
		int puerto = ((System.Net.IPEndPoint)escucha.LocalEndpoint).Port;
		escucha.Stop();
		return puerto;
	}

	public static ProcessStartInfo Inicio (string programa, string carpeta, params string[] argumentos) {
		// Both stdin and stdout are redirected, so the tests type orders and read whatever is
		// printed.
		ProcessStartInfo inicio = new ProcessStartInfo("dotnet") { WorkingDirectory = carpeta, RedirectStandardInput = true, RedirectStandardOutput = true };
		// The dll is looked up next to the test assembly.
		inicio.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, programa));
		argumentos.ToList().ForEach(inicio.ArgumentList.Add);
		return inicio;
	}
}

sealed class Servidor : IDisposable {
	/// <summary>
	/// The tests talk straight to the server by its own address, so no http_proxy in the
	/// environment may reroute these calls.
	/// </summary>
	static readonly HttpClient cliente = new HttpClient(new HttpClientHandler { UseProxy = false });
	readonly Process proceso;
	readonly Task<string> salida;
	public readonly int Puerto;

	public Servidor (params string[] opciones) {
		// The options become "--puerto 0 ..." so the server binds a free port; the server reads
		// its options in pairs.
		proceso = Process.Start(Ayudantes.Inicio("ServidorAnonimo.dll", Path.GetTempPath(), opciones.Prepend("0").Prepend("--puerto").ToArray()));
		Puerto = int.Parse(proceso.StandardOutput.ReadLine().Split(':').Last());
		// Draining the rest of stdout in the background keeps the output pipe from filling up, and
		// Parar returns it.
		salida = proceso.StandardOutput.ReadToEndAsync();
	}

	public string Pedir (string pagina, params string[] parametros) {
		string consulta = "";
		// A trailing name without a value is dropped, because i + 1 must stay inside the array.
		for (int i = 0; i + 1 < parametros.Length; i += 2) {
			consulta += "&" + parametros[i] + "=" + Uri.EscapeDataString(parametros[i + 1]);
		}
		// GetStringAsync throws on a non-success status, so an unknown page makes the test fail
		// here.
		return cliente.GetStringAsync("http://127.0.0.1:" + Puerto + "/Anonimo/" + pagina + ".php?" + consulta).Result;
	}

	public void Cuenta (string correo) {
		Pedir("registrarUsuario", "usuario", "ana", "password", "clave", "correo", correo, "pais", "Chile", "sexo", "mujer");
	}

	//Publica una historia y le da las respuestas
	public void Historia (string correo, string titulo, string idioma, params string[] respuestas) {
		Pedir("enviarHistoria", "usuario", correo, "titulo", titulo, "historia", "Texto de " + titulo, "fecha", "01/12/26", "idioma", idioma);
		// The server inserts each story at the front, so the first record is the one just sent;
		// "1|1|Luna}Texto de Luna}01/12/26}1" splits by '|' into the record at [2], and that
		// record splits by '}' into the id at [3].
		string id = Pedir("recibirHistoriasSociales", "idioma", idioma).Split('|')[2].Split('}')[3];
		foreach (string respuesta in respuestas) {
			Pedir("enviarContestacion", "idUnico", id, "contestacion", respuesta);
		}
	}

	//Lo que ha escrito en la consola hasta pararlo
	public string Parar () {
		// The server loops forever, so it is killed; the guard lets Dispose run after an explicit
		// Parar.
		if (!proceso.HasExited) {
			proceso.Kill();
		}
		return salida.Result;
	}

	public void Dispose () {
		Parar();
	}
}

sealed class Aplicacion : IDisposable {
	readonly Process proceso;
	public readonly StringBuilder Salida = new StringBuilder();
	public string[] Lineas { get; private set; }

	public Aplicacion (string carpeta, int puerto) {
		ProcessStartInfo inicio = Ayudantes.Inicio("Anonimo.dll", carpeta);
		// The app reaches the server through http_proxy, which the server accepts because it reads
		// full URLs in the request line.
		inicio.Environment["http_proxy"] = "http://127.0.0.1:" + puerto;
		proceso = Process.Start(inicio);
		// Waits for the first screen, so Lineas is ready once the constructor returns.
		Leer();
	}

	//Lee hasta la pantalla siguiente; sin pantalla (Lineas es null) la aplicacion se ha cerrado
	void Leer () {
		List<string> lineas = new List<string>();
		Lineas = null;
		for (string linea; (linea = proceso.StandardOutput.ReadLine()) != null; ) {
			Salida.AppendLine(linea);
			// A new screen header drops any lines gathered since the last screen, such as console
			// logs, which stay only in Salida.
			if (linea == "======== pantalla ========") {
				lineas.Clear();
			} else if (linea == "==========================") {
				Lineas = lineas.ToArray();
				return;
			} else {
				lineas.Add(linea);
			}
		}
	}

	public string Pantalla { get { return Lineas == null ? null : string.Join("\n", Lineas); } }

	/// <summary>
	/// Text-area lines "[N] «...»" match this pattern too and come back with their quotes.
	/// </summary>
	public IEnumerable<string> Botones { get { return Lineas.Select(linea => Regex.Match(linea, @"^\[\d+\] (.*)$")).Where(boton => boton.Success).Select(boton => boton.Groups[1].Value); } }

	public Aplicacion Orden (string orden) {
		proceso.StandardInput.WriteLine(orden);
		Leer();
		return this;
	}

	public Aplicacion Pulsar (string boton) {
		// The caption must match the whole line; buttons without a caption print their Rect, so
		// tests press them as "(x,y,w,h)".
		string linea = Lineas.FirstOrDefault(l => Regex.IsMatch(l, @"^\[\d+\] " + Regex.Escape(boton) + "$"));
		Assert.True(linea != null, "No hay boton " + boton + " en:\n" + Pantalla);
		return Orden("pulsar " + Numero(linea));
	}

	//Escribe en el primer cuadro de texto que sigue a la etiqueta
	public Aplicacion Escribir (string etiqueta, string texto) {
		// If the label is missing, SkipWhile skips everything and the lookup gives null.
		string linea = Lineas.SkipWhile(l => l != etiqueta).FirstOrDefault(l => Regex.IsMatch(l, @"^\[\d+\] «"));
		Assert.True(linea != null, "No hay cuadro de texto tras " + etiqueta + " en:\n" + Pantalla);
		// The player splits the order into at most three parts, so the text may contain spaces.
		return Orden("escribir " + Numero(linea) + " " + texto);
	}

	static string Numero (string linea) {
		// "[12] Next" gives "12".
		return linea.Substring(1, linea.IndexOf(']') - 1);
	}

	public void Dispose () {
		if (!proceso.HasExited) {
			// Closing stdin makes the player's ReadLine return null, which ends its order loop.
			proceso.StandardInput.Close();
		}
		proceso.WaitForExit();
	}
}
