/*
 * Once per start, compares the current yyMMddHH time as an integer with a saved one and, after a
 * gap of 1000, switches the main menu to state 2.
 */
using UnityEngine;

public class Comentar : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

 		int fechaActual = int.Parse(System.DateTime.Now.ToString("yyMMddHH"));
		int fechaGuardada;
		try {
			fechaGuardada = int.Parse(PlayerPrefs.GetString("FechaIntentoComentar"));
		} catch {
			// A missing or unparsable value is stored now and set one ahead, so this run never
			// triggers.
			fechaGuardada = fechaActual + 1;
			PlayerPrefs.SetString("FechaIntentoComentar", ""+fechaActual);
		}
		
		// Values below 1001 are treated like a missing value.
		if(fechaGuardada < 1001){ // Cuando es la primera vez, aun no hay tiempo guardado
			fechaGuardada = fechaActual + 1;
		}
		
		if (fechaActual >= fechaGuardada + 1000){
			GameObject.Find("InterfazPrincipal").GetComponent<MenuPrincipal>().estadoDelMenu = 2; 
			PlayerPrefs.SetString("FechaIntentoComentar", ""+fechaActual);
			Debug.Log("--> Enviada la seÃ±al de Comentar Aplicacion");
			
		}else{
			Debug.Log("--> Tiempo para Comentar: Fecha Guardada + 1000(" + ( fechaGuardada + 1000) + ") - Fecha Actual(" + fechaActual + ") Quedan: (" + ( fechaGuardada + 1000 - fechaActual ).ToString ("#.##") + " horas)" );
		}
		
		Debug.Log("Estado Comentar Comprobado");
	}
}
