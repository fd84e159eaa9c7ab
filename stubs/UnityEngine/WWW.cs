// Sustituto de WWW de Unity: una peticion GET de verdad con HttpClient de .NET, que sigue la variable http_proxy.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient cliente = new HttpClient();

		internal readonly Task peticion;
		public string error;
		public string text = "";

		public WWW (string url) {
			peticion = Pedir(url);
		}

		async Task Pedir (string url) {
			try {
				using HttpResponseMessage respuesta = await cliente.GetAsync(url);
				text = await respuesta.Content.ReadAsStringAsync();
				if (!respuesta.IsSuccessStatusCode) {
					error = (int)respuesta.StatusCode + " " + respuesta.ReasonPhrase;
				}
			} catch (Exception excepcion) {
				error = excepcion.Message;
			}
		}

		public static string EscapeURL (string texto) {
			return Uri.EscapeDataString(texto);
		}
	}
}
