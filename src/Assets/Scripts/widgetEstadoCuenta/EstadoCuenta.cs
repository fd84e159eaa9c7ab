using UnityEngine;
using System.Collections;

public class EstadoCuenta : MonoBehaviour {
	private static string contrasenaBaseDeDatos = "contrasenaBaseDeDatos=DB_PASSWORD_PLACEHOLDER";
	private string estadoCuentaURL = "http://zalreren.example/Anonimo/estadoCuenta.php?" + contrasenaBaseDeDatos;

    public int estadoCuenta;
	private bool controlCuentaBaneada;
	private string contenidoComprobar;
	private string[] infoContenidoComprobar;

    //This is Start() function (JavaScript: function Start())
    void Start() {        
		// PlayerPrefs persists between launches, so the account check runs only while
		// IniciadoCuenta is 0.
		if(PlayerPrefs.GetInt("IniciadoCuenta") == 0 ){
			StartCoroutine(VerificarEstadoCuenta());				
		}
		PlayerPrefs.SetInt("IniciadoCuenta", 1);
    }
	
	void Update(){
		// The banned state is set again on every frame, so any other code that changes
		// estadoDelMenu cannot leave the ban screen.
		if(controlCuentaBaneada){
			GameObject.Find("InterfazPrincipal").GetComponent<MenuPrincipal>().estadoDelMenu = 3;
		}
	}

    IEnumerator VerificarEstadoCuenta() {
        // The account is identified by the email saved in PlayerPrefs, which is empty if no
        // profile has been stored.
        WWW hs_get = new WWW(estadoCuentaURL + "&correo=" + WWW.EscapeURL(PlayerPrefs.GetString("correo")));
        yield return hs_get;
        if (hs_get.error != null) {
            Debug.Log("error al verificar el estado de la cuenta: " + hs_get.error);
        }else{
			try{
				//Comprobamos si la cuenta te ha sido baneada
				contenidoComprobar = "" + hs_get.text;
					
				infoContenidoComprobar =  contenidoComprobar.Split('|');
						
				// A first field of 1 means the account is banned. Any other number only updates
				// estadoCuenta.
				if ( int.Parse (infoContenidoComprobar[0]) == 1 ){
					
					//Si la cuenta te ha sido baneada abrimos la ventana para las conexiones baneadas y no te dejamos jugar al juego
					controlCuentaBaneada = true;
					
					GameObject.Find("InterfazPrincipal").GetComponent<MenuPrincipal>().estadoDelMenu = 3; 
								
				}
			
				estadoCuenta = int.Parse(infoContenidoComprobar[0]);
				Debug.Log("Se ha verificado correctamente el estado de la cuenta");
				
			}catch{
				Debug.Log("Hay un fallo con verificar el estado del servidor");
			}
		
        }
    }
}
