// Sustituto de la GUI inmediata de Unity (GUI y GUILayout) sobre una pantalla de texto: no dibuja, anota en orden
// lo que OnGUI pone en pantalla en cada fotograma, y devuelve la pulsacion o el texto que se ha tecleado.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public static class GUI {
		public delegate void WindowFunction (int id);

		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static bool enabled = true;

		public static void DrawTexture (Rect posicion, Texture2D imagen) { }

		public static void Label (Rect posicion, string texto, GUIStyle estilo) {
			Pantalla.Etiqueta(texto);
		}

		public static bool Button (Rect posicion, string texto, GUIStyle estilo) {
			return Pantalla.Boton(texto, posicion.ToString());
		}

		//Como en Unity, el contenido de la ventana se dibuja al terminar el OnGUI que la pide
		public static Rect Window (int id, Rect posicion, WindowFunction funcion, string titulo) {
			Pantalla.ventanas.Add(() => funcion(id));
			return posicion;
		}

		public static void BeginGroup (Rect posicion) { }

		public static void EndGroup () { }
	}

	public static class GUILayout {
		public static void BeginVertical () { }

		public static void EndVertical () { }

		public static void BeginHorizontal () { }

		public static void EndHorizontal () { }

		public static Vector2 BeginScrollView (Vector2 posicion) {
			return Pantalla.Desplazamiento(posicion);
		}

		public static Vector2 BeginScrollView (Vector2 posicion, bool barraHorizontal, bool barraVertical) {
			return Pantalla.Desplazamiento(posicion);
		}

		public static void EndScrollView () { }

		public static void Label (string texto, string estilo) {
			Pantalla.Etiqueta(texto);
		}

		public static bool Button (string texto, string estilo) {
			return Pantalla.Boton(texto, "");
		}

		public static string TextArea (string texto, int longitudMaxima, string estilo) {
			return Pantalla.AreaDeTexto(texto, longitudMaxima);
		}
	}

	static class Pantalla {
		internal static readonly List<string> lineas = new List<string>();
		internal static readonly List<Action> ventanas = new List<Action>();
		static int controles;

		//Lo que manda la orden tecleada, para el fotograma siguiente
		internal static int botonPulsado;
		internal static int areaEscrita;
		internal static string textoEscrito;

		internal static void Empezar () {
			lineas.Clear();
			controles = 0;
			GUI.enabled = true;
		}

		internal static void DibujarVentanas () {
			Action[] pendientes = ventanas.ToArray();
			ventanas.Clear();
			foreach (Action ventana in pendientes) {
				Reproductor.Proteger(ventana);
			}
		}

		internal static void Etiqueta (string texto) {
			texto = ("" + texto).Trim();
			if (texto != "") {
				lineas.Add(texto);
			}
		}

		internal static bool Boton (string texto, string posicion) {
			int numero = ++controles;
			texto = ("" + texto).Trim();
			lineas.Add("[" + numero + "] " + (texto != "" ? texto : posicion));
			return numero == botonPulsado;
		}

		internal static string AreaDeTexto (string texto, int longitudMaxima) {
			int numero = ++controles;
			if (numero == areaEscrita && GUI.enabled) {
				texto = textoEscrito.Length > longitudMaxima ? textoEscrito.Substring(0, longitudMaxima) : textoEscrito;
			}
			lineas.Add("[" + numero + "] «" + texto + "»" + (GUI.enabled ? "" : " (desactivado)"));
			return texto;
		}

		//Como en Unity, el desplazamiento no baja de cero
		internal static Vector2 Desplazamiento (Vector2 posicion) {
			posicion.x = Math.Max(0, posicion.x);
			posicion.y = Math.Max(0, posicion.y);
			lineas.Add(string.Format(CultureInfo.InvariantCulture, "desplazamiento: {0},{1}", posicion.x, posicion.y));
			return posicion;
		}
	}
}
