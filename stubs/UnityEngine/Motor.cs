// Sustituto del motor Unity (UnityEngine): solo los miembros que llaman los scripts de src/, sin dibujar nada.
// La pantalla de texto esta en GUI.cs y el reproductor que carga las escenas en Reproductor.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public class MonoBehaviour {
		internal readonly List<IEnumerator> corrutinas = new List<IEnumerator>();
		internal bool iniciado;

		//Como en Unity, la corrutina avanza hasta su primer yield en el momento de empezarla
		public void StartCoroutine (IEnumerator rutina) {
			corrutinas.Add(rutina);
			Avanzar(rutina);
		}

		internal void AvanzarCorrutinas () {
			foreach (IEnumerator rutina in corrutinas.ToArray()) {
				if (!(rutina.Current is WWW www && !www.peticion.IsCompleted)) {
					Avanzar(rutina);
				}
			}
		}

		void Avanzar (IEnumerator rutina) {
			bool sigue = false;
			Reproductor.Proteger(() => sigue = rutina.MoveNext());
			if (!sigue) {
				corrutinas.Remove(rutina);
			}
		}

		public static void print (object mensaje) {
			Debug.Log(mensaje);
		}
	}

	public class GameObject {
		internal readonly string nombre;
		internal readonly MonoBehaviour[] componentes;

		internal GameObject (string nombre, MonoBehaviour[] componentes) {
			this.nombre = nombre;
			this.componentes = componentes;
		}

		public static GameObject Find (string nombre) {
			return Reproductor.objetos.FirstOrDefault(objeto => objeto.nombre == nombre);
		}

		public T GetComponent<T> () {
			return componentes.OfType<T>().FirstOrDefault();
		}
	}

	public static class Debug {
		public static void Log (object mensaje) {
			Console.WriteLine(mensaje);
		}
	}

	public static class Application {
		public static void LoadLevel (string nombre) {
			Reproductor.PedirEscena(nombre);
		}

		public static void Quit () {
			Reproductor.cerrada = true;
			Console.WriteLine("Application.Quit: fin de la ejecucion");
		}

		public static void OpenURL (string url) {
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}

	//Un movil de 640x960, el tamano para el que se escribieron las pantallas
	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout { set { Console.WriteLine("Screen.sleepTimeout = " + value); } }
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Input {
		internal static bool escape;

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetKeyDown (KeyCode tecla) {
			return escape && tecla == KeyCode.Escape;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public class Texture2D { }

	public class GUIStyle { }

	public class GUISkin { }

	public struct Rect {
		readonly float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2},{3})", x, y, width, height);
		}
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;

		public static Vector3 zero { get { return new Vector3(); } }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	//La pantalla de texto no escala nada, asi que la matriz no guarda nada
	public struct Matrix4x4 {
		public static Matrix4x4 TRS (Vector3 posicion, Quaternion rotacion, Vector3 escala) {
			return new Matrix4x4();
		}
	}
}
