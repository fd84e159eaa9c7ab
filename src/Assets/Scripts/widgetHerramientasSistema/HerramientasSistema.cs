/*
 * Keeps the screen awake and replaces single quotes with double quotes.
 */
using UnityEngine;

public class HerramientasSistema : MonoBehaviour {
	
	
	void Start () {
	    Screen.sleepTimeout = -1;
	}
	
	public static string ReemplazarCaracteres( string cadena ){
        return cadena.Replace('\'','"');
    }
}
