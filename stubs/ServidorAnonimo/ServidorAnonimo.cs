// Sustituto del servidor de Anonimo (las paginas /Anonimo/*.php): guarda en memoria, mientras corre, las cuentas,
// las historias con sus respuestas, el diario personal, las denuncias y las cuentas bloqueadas, y contesta
// en texto plano como las leen los scripts. Escucha solo en 127.0.0.1 y acepta peticiones de proxy
// (la URL entera en la linea de la peticion), asi que la aplicacion llega con http_proxy=http://127.0.0.1:PUERTO.
// Opciones: --puerto N (8080), --version N (1), --bloqueada CORREO (una vez por cuenta).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

public class ServidorAnonimo {
	
	class Cuenta {
		public string usuario, password, correo, pais, sexo;
	}
	
	class Historia {
		public int id;
		public string correo, titulo, texto, fecha, idioma;
		public bool personal;
		public List<string> respuestas = new List<string>();
	}
	
	int versionAplicacion = 1;
	HashSet<string> bloqueadas = new HashSet<string>();
	Dictionary<string, Cuenta> cuentas = new Dictionary<string, Cuenta>();
	List<Historia> historias = new List<Historia>();
	List<string> denuncias = new List<string>();
	
	static void Main (string[] args) {
		ServidorAnonimo servidor = new ServidorAnonimo();
		int puerto = 8080;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--puerto") puerto = int.Parse(args[i + 1]);
			else if (args[i] == "--version") servidor.versionAplicacion = int.Parse(args[i + 1]);
			else if (args[i] == "--bloqueada") servidor.bloqueadas.Add(args[i + 1]);
		}
		
		TcpListener escucha = new TcpListener(IPAddress.Loopback, puerto);
		escucha.Start();
		Console.WriteLine("Servidor Anonimo escuchando en " + escucha.LocalEndpoint);
		while (true) {
			using TcpClient cliente = escucha.AcceptTcpClient();
			servidor.Atender(cliente.GetStream());
		}
	}
	
	void Atender (NetworkStream conexion) {
		StreamReader lector = new StreamReader(conexion, Encoding.UTF8);
		string[] peticion = (lector.ReadLine() ?? "").Split(' ');
		while (!string.IsNullOrEmpty(lector.ReadLine())) { }
		
		string respuesta = null;
		if (peticion.Length == 3 && peticion[0] == "GET") {
			Uri url = new Uri(new Uri("http://127.0.0.1/"), peticion[1]);
			string pagina = url.AbsolutePath;
			if (pagina.StartsWith("/Anonimo/") && pagina.EndsWith(".php")) {
				respuesta = Responder(pagina.Substring(9, pagina.Length - 13), HttpUtility.ParseQueryString(url.Query));
			}
		}
		
		byte[] cuerpo = Encoding.UTF8.GetBytes(respuesta ?? "Pagina no encontrada");
		byte[] cabecera = Encoding.ASCII.GetBytes((respuesta != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
			+ "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + cuerpo.Length + "\r\nConnection: close\r\n\r\n");
		conexion.Write(cabecera);
		conexion.Write(cuerpo);
	}
	
	string Responder (string pagina, NameValueCollection parametros) {
		Func<string, string> dato = nombre => parametros[nombre] ?? "";
		Cuenta cuenta;
		Historia historia;
		
		switch (pagina) {
			case "registrarUsuario":
				if (cuentas.ContainsKey(dato("correo"))) return "1";
				cuentas[dato("correo")] = new Cuenta { usuario = dato("usuario"), password = dato("password"), correo = dato("correo"), pais = dato("pais"), sexo = dato("sexo") };
				return "2";
			case "verificarUsuario":
				if (!cuentas.TryGetValue(dato("correoIS"), out cuenta) || cuenta.password != dato("passwordIS")) return "0";
				return string.Join("|", "1", cuenta.usuario, cuenta.password, cuenta.correo, cuenta.pais, cuenta.sexo);
			case "editarCuentaExistente":
				if (!cuentas.TryGetValue(dato("correo"), out cuenta)) return "0";
				cuenta.usuario = dato("usuario");
				cuenta.password = dato("password");
				cuenta.pais = dato("pais");
				cuenta.sexo = dato("sexo");
				return "1";
			case "estadoCuenta":
				return bloqueadas.Contains(dato("correo")) ? "1" : "0";
			case "estadoAplicacion":
				return "" + versionAplicacion;
			case "enviarHistoria":
			case "enviarHistoriaPersonal":
				if (!cuentas.ContainsKey(dato("usuario"))) return "0";
				historias.Insert(0, new Historia { id = historias.Count + 1, correo = dato("usuario"), titulo = dato("titulo"), texto = dato("historia"),
					fecha = dato("fecha"), idioma = dato("idioma"), personal = pagina == "enviarHistoriaPersonal" });
				return "1";
			case "recibirHistoria":
			case "recibirHistoriaPersonal":
				if (!cuentas.ContainsKey(dato("usuario"))) return "0|0";
				return Lista(historias.Where(h => h.correo == dato("usuario") && h.personal == (pagina == "recibirHistoriaPersonal")), false);
			case "recibirHistoriasSociales":
				return Lista(Sociales(dato("idioma")), true);
			case "recibirHistoriasSocialesComentadas":
				return Lista(Sociales(dato("idioma")).Where(h => h.respuestas.Count > 0).OrderBy(h => Random.Shared.Next()), true);
			case "recibirHistoriasSocialesBuscar":
				List<Historia> encontradas = Sociales(dato("idioma")).Where(h => h.titulo.Contains(dato("cadenaBuscar"), StringComparison.OrdinalIgnoreCase)).ToList();
				return encontradas.Count == 0 ? "0" : Lista(encontradas, true);
			case "enviarContestacion":
				historia = Social(dato("idUnico"));
				if (historia == null) return "0";
				historia.respuestas.Add(dato("contestacion"));
				return "1";
			case "denunciarHistoria":
				historia = Social(dato("idHistoria"));
				if (historia == null) return "0";
				denuncias.Add("Denuncia " + (denuncias.Count + 1) + " para revisar: historia " + historia.id + " \"" + historia.titulo + "\" (" + dato("idioma") + "), de " + historia.correo + ", denunciada por " + dato("usuario"));
				Console.WriteLine(denuncias.Last());
				return "1";
		}
		return null;
	}
	
	IEnumerable<Historia> Sociales (string idioma) {
		return historias.Where(h => !h.personal && h.idioma == idioma);
	}
	
	Historia Social (string id) {
		return historias.FirstOrDefault(h => !h.personal && "" + h.id == id);
	}
	
	//1|N| y cada historia como titulo}historia{respuesta{respuesta}fecha, con }id en las sociales
	static string Lista (IEnumerable<Historia> lista, bool conId) {
		List<string> registros = lista.Select(h => h.titulo + "}" + h.texto + string.Concat(h.respuestas.Select(r => "{" + r)) + "}" + h.fecha + (conId ? "}" + h.id : "")).ToList();
		return "1|" + registros.Count + "|" + string.Join("|", registros);
	}
}
