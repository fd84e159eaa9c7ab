/*
 * Asks the server for the application status while the IniciadoAplicacion preference is 0. The
 * reply is split on '|'; when its first field is above versionAplicacion, the main menu is
 * switched to state 1, at most once per gap of 100 in the yyMMddHH time integer, and the prompt
 * time is saved.
 */
using UnityEngine;
using System.Collections;

public class EstadoAplicacion : MonoBehaviour {
	private static string contrasenaBaseDeDatos = "contrasenaBaseDeDatos=DB_PASSWORD_PLACEHOLDER";
	private string estadoAplicacionURL = "http://zalreren.example/Anonimo/estadoAplicacion.php?" + contrasenaBaseDeDatos;

	public int estadoAplicacion;
	public int versionAplicacion = 1;
	private string contenidoComprobar;
	private string[] infoContenidoComprobar;

	//This is Start() function (JavaScript: function Start())
    void Start() {
		// The flag is set to 1 right after, so a later Start skips the request.
		if(PlayerPrefs.GetInt("IniciadoAplicacion") == 0 ){
			StartCoroutine(VerificarEstadoAplicacion());
		}
		PlayerPrefs.SetInt("IniciadoAplicacion", 1);
    }
	
    IEnumerator VerificarEstadoAplicacion() {
        WWW hs_get = new WWW(estadoAplicacionURL);
        yield return hs_get;
        if (hs_get.error != null) {
            Debug.Log("error al verificar el estado de la aplicacion: " + hs_get.error);
        }else{
			try{
				//comprobamos si la aplicacion tiene actualizaciones
				contenidoComprobar = "" + hs_get.text;
				
				infoContenidoComprobar =  contenidoComprobar.Split('|');
				
				// With versionAplicacion 1, a reply starting with 2| reaches the prompt check and
				// 1| skips it.
				if ( int.Parse (infoContenidoComprobar[0]) > versionAplicacion ){
					
					//Obtenemos la fecha actual
					int fechaActual = int.Parse(System.DateTime.Now.ToString("yyMMddHH"));
					//comprobamos la fecha de la anterior notificacion que recibimos y si han pasado 100 horas que volvemos a encender la pantalla de actualizar aplicacion
					int fechaGuardada;
					try {         
						fechaGuardada = int.Parse(PlayerPrefs.GetString("FechaIntentoActualizar"));
					} catch {
						// A missing or unparsable saved time counts as 0, so the check passes.
						fechaGuardada = 0;
					}
					
					if (fechaActual >= fechaGuardada + 100){
						GameObject.Find("InterfazPrincipal").GetComponent<MenuPrincipal>().estadoDelMenu = 1; 
						PlayerPrefs.SetString("FechaIntentoActualizar", ""+fechaActual);
						Debug.Log("--> Enviada la seÃ±al de Comentar Aplicacion");
						
					}else{
						Debug.Log("--> Tiempo para ver el estado de la aplicacion: Fecha Guardada + 100(" + ( fechaGuardada + 100) + ") - Fecha Actual(" + fechaActual + ") Quedan: (" + ( (double)(fechaGuardada + 100 - fechaActual) / 60 ).ToString ("#.##") + " horas)" );
					}
					
				}
			
				// A non-numeric first field throws earlier at the comparison, landing in the catch
				// and leaving this unchanged.
				estadoAplicacion = int.Parse(infoContenidoComprobar[0]);
				Debug.Log("Se ha verificado correctamente el estado de la aplicacion");
			}catch{
			
				Debug.Log("Hay un fallo con verificar el estado del servidor");
			}
		
        }
    }
	
}
