// Sustituto de PlayerPrefs de Unity: los valores se guardan en PlayerPrefs.json, en la carpeta de trabajo,
// y se conservan de una ejecucion a otra.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		const string archivo = "PlayerPrefs.json";
		static readonly Dictionary<string, object> valores = Leer();

		static Dictionary<string, object> Leer () {
			Dictionary<string, object> leidos = new Dictionary<string, object>();
			if (File.Exists(archivo)) {
				foreach (KeyValuePair<string, JsonElement> par in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(archivo))) {
					leidos[par.Key] = par.Value.ValueKind == JsonValueKind.Number ? par.Value.GetInt32() : par.Value.GetString();
				}
			}
			return leidos;
		}

		static void Guardar (string clave, object valor) {
			valores[clave] = valor;
			// Each set rewrites the whole file at once, unlike Unity, which holds changes in
			// memory until PlayerPrefs.Save or the application quits.
			File.WriteAllText(archivo, JsonSerializer.Serialize(valores));
		}

		public static int GetInt (string clave) {
			return valores.TryGetValue(clave, out object valor) && valor is int entero ? entero : 0;
		}

		public static void SetInt (string clave, int valor) {
			Guardar(clave, valor);
		}

		public static string GetString (string clave) {
			return valores.TryGetValue(clave, out object valor) && valor is string cadena ? cadena : "";
		}

		public static void SetString (string clave, string valor) {
			Guardar(clave, valor);
		}
	}
}
