// Sustituto del reproductor de Unity: carga las escenas que registra el arranque del proyecto, llama a sus scripts
// en cada fotograma (Awake, Start, Update, corrutinas, OnGUI) y los maneja con las ordenes tecleadas en la consola:
// pulsar N, escribir N texto, escape, deslizar X Y y salir. Tras cada orden imprime la pantalla de texto.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Reproductor {
		//Fotogramas sin nada pendiente tras los que la pantalla se da por asentada (cubre la pantalla de carga de los scripts)
		const int fotogramasEnCalma = 20;
		//Segundos de espera como mucho que el juego recupera al llegar una orden
		const double esperaMaxima = 5;

		static readonly List<(string escena, string nombre, Type[] componentes)> registrados = new List<(string, string, Type[])>();
		internal static List<GameObject> objetos = new List<GameObject>();
		static string escenaPendiente;
		internal static bool cerrada;
		static readonly Queue<Touch[]> toques = new Queue<Touch[]>();

		public static void AgregarObjeto (string escena, string nombre, params Type[] componentes) {
			registrados.Add((escena, nombre, componentes));
		}

		public static void Ejecutar (string primeraEscena) {
			PedirEscena(primeraEscena);
			Stopwatch espera = new Stopwatch();
			for (string orden = ""; orden != null && orden.Trim() != "salir"; orden = Console.ReadLine()) {
				//Como en Unity, el tiempo del juego sigue mientras se espera la orden
				for (int fotogramas = (int)(Math.Min(espera.Elapsed.TotalSeconds, esperaMaxima) / Time.deltaTime); fotogramas > 0 && !cerrada; fotogramas--) {
					Fotograma();
				}
				if (!Interpretar(orden.Trim())) {
					Console.WriteLine("Orden desconocida: " + orden);
				}
				for (int enCalma = 0; enCalma < fotogramasEnCalma && !cerrada; ) {
					enCalma = Fotograma() ? 0 : enCalma + 1;
				}
				if (cerrada) {
					return;
				}
				Console.WriteLine("======== pantalla ========");
				Pantalla.lineas.ForEach(Console.WriteLine);
				Console.WriteLine("==========================");
				espera.Restart();
			}
		}

		static bool Interpretar (string orden) {
			string[] partes = orden.Split(' ', 3);
			int numero = 0, y = 0;
			bool conNumero = partes.Length > 1 && int.TryParse(partes[1], out numero);
			switch (partes[0]) {
				case "":
					return true;
				case "pulsar" when conNumero:
					Pantalla.botonPulsado = numero;
					return true;
				case "escribir" when conNumero:
					Pantalla.areaEscrita = numero;
					Pantalla.textoEscrito = partes.Length > 2 ? partes[2] : "";
					return true;
				case "escape":
					Input.escape = true;
					return true;
				case "deslizar" when conNumero && partes.Length > 2 && int.TryParse(partes[2], out y):
					Deslizar(numero, y);
					return true;
			}
			return false;
		}

		//Un dedo que sale del centro de la pantalla, llega a X,Y en diez fotogramas y se levanta
		static void Deslizar (float x, float y) {
			const int pasos = 10;
			float desdeX = Screen.width / 2, desdeY = Screen.height / 2;
			for (int paso = 0; paso <= pasos + 1; paso++) {
				float avance = Math.Min(paso, pasos) / (float)pasos;
				TouchPhase fase = paso == 0 ? TouchPhase.Began : paso > pasos ? TouchPhase.Ended : TouchPhase.Moved;
				Vector2 posicion = new Vector2 { x = desdeX + (x - desdeX) * avance, y = desdeY + (y - desdeY) * avance };
				toques.Enqueue(new Touch[] { new Touch { phase = fase, position = posicion } });
			}
		}

		internal static void PedirEscena (string nombre) {
			string escena = registrados.Select(objeto => objeto.escena).FirstOrDefault(registrada => string.Equals(registrada, nombre, StringComparison.OrdinalIgnoreCase));
			if (escena == null) {
				Debug.Log("La escena '" + nombre + "' no se puede cargar: no esta registrada");
			} else {
				escenaPendiente = escena;
			}
		}

		//Devuelve si ha habido algo pendiente: una orden, una escena por cargar o una respuesta del servidor
		static bool Fotograma () {
			bool ocupado = escenaPendiente != null || toques.Count > 0 || Input.escape || Pantalla.botonPulsado + Pantalla.areaEscrita > 0;
			if (escenaPendiente != null) {
				CargarEscena();
			}
			Task[] esperas = Componentes().SelectMany(componente => componente.corrutinas).Select(rutina => rutina.Current).OfType<WWW>().Select(www => www.peticion).ToArray();
			if (esperas.Any(peticion => !peticion.IsCompleted)) {
				Task.WaitAll(esperas);
				ocupado = true;
			}
			Input.touches = toques.Count > 0 ? toques.Dequeue() : new Touch[0];

			MonoBehaviour[] componentes = Componentes().ToArray();
			foreach (MonoBehaviour componente in componentes.Where(componente => !componente.iniciado)) {
				componente.iniciado = true;
				Llamar(componente, "Start");
			}
			foreach (MonoBehaviour componente in componentes) {
				Llamar(componente, "Update");
			}
			foreach (MonoBehaviour componente in componentes) {
				componente.AvanzarCorrutinas();
			}
			Pantalla.Empezar();
			foreach (MonoBehaviour componente in componentes) {
				Llamar(componente, "OnGUI");
				Pantalla.DibujarVentanas();
			}

			Pantalla.botonPulsado = Pantalla.areaEscrita = 0;
			Input.escape = false;
			return ocupado;
		}

		static IEnumerable<MonoBehaviour> Componentes () {
			return objetos.SelectMany(objeto => objeto.componentes);
		}

		//Los objetos de la escena anterior se destruyen, y con ellos sus corrutinas
		static void CargarEscena () {
			string escena = escenaPendiente;
			escenaPendiente = null;
			objetos = registrados.Where(objeto => objeto.escena == escena)
				.Select(objeto => new GameObject(objeto.nombre, objeto.componentes.Select(CrearComponente).ToArray())).ToList();
			foreach (MonoBehaviour componente in Componentes().ToArray()) {
				Llamar(componente, "Awake");
			}
		}

		//Como Unity al cargar la escena: un campo publico que la escena rellenaria y sigue en null toma el valor por defecto de Unity
		static MonoBehaviour CrearComponente (Type tipo) {
			MonoBehaviour componente = (MonoBehaviour)Activator.CreateInstance(tipo);
			foreach (FieldInfo campo in tipo.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(campo => campo.GetValue(componente) == null)) {
				if (campo.FieldType == typeof(string)) {
					campo.SetValue(componente, "");
				} else if (campo.FieldType.IsArray) {
					campo.SetValue(componente, Array.CreateInstance(campo.FieldType.GetElementType(), 0));
				} else if (campo.FieldType == typeof(GUIStyle)) {
					campo.SetValue(componente, new GUIStyle());
				}
			}
			return componente;
		}

		static void Llamar (MonoBehaviour componente, string metodo) {
			MethodInfo llamado = componente.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (llamado != null) {
				Proteger(() => llamado.Invoke(componente, null));
			}
		}

		//Como en Unity, una excepcion en un script se escribe en la consola y el juego sigue
		internal static void Proteger (Action accion) {
			try {
				accion();
			} catch (Exception excepcion) {
				Exception causa = excepcion is TargetInvocationException ? excepcion.InnerException : excepcion;
				Console.WriteLine(causa.GetType().Name + ": " + causa.Message);
			}
		}
	}
}
