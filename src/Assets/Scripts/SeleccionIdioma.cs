/*
 * Shows a background image and two buttons, English and Español, laid out for 640x960 and scaled
 * to the actual screen through GUI.matrix. A press stores the language's position and code in
 * PlayerPrefs, then loads CrearPerfilEditar if datosGuardados is 1 and CrearPerfil otherwise.
 */
using UnityEngine;

public class SeleccionIdioma : MonoBehaviour {
	
	private Vector3 scale;
	
	private float originalWidth = 640;
	private float originalHeight = 960;
	
	public Texture2D imagenPrincipal;
	public GUIStyle estiloIdioma;
	
	void OnGUI () {
		// On a 1280x1920 screen both factors are 2, so a 560-wide button covers 1120 pixels.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),imagenPrincipal);
		
		if(GUI.Button(new Rect(40,310,560,130),"English",estiloIdioma))
		{
			ElegirIdioma(0,"en");
		}
		
		if(GUI.Button(new Rect(40,500,560,130),"Español",estiloIdioma))
		{
			ElegirIdioma(1,"es");
		}
		
		GUI.matrix = svMat;
	}
	
	//idiomaNum es la posicion del idioma en cada llamada a Traductor.traducir, idiomaId el que se manda al servidor
	void ElegirIdioma (int idiomaNum, string idiomaId) {
		PlayerPrefs.SetInt("idiomaNum", idiomaNum);
		PlayerPrefs.SetString("idiomaId", idiomaId);
		
		if(PlayerPrefs.GetInt("datosGuardados") == 1){
			Application.LoadLevel("CrearPerfilEditar");
		}else{
			Application.LoadLevel("CrearPerfil");
		}
	}
}
