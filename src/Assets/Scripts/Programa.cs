// Arranque de Anonimo fuera de Unity: registra las escenas del proyecto con sus scripts en el reproductor
// del sustituto de UnityEngine (stubs/UnityEngine) y carga la primera.
using UnityEngine;

public class Programa {
	
	static void Main () {
		Reproductor.AgregarObjeto("MenuPrincipal", "InterfazPrincipal", typeof(MenuPrincipal));
		Reproductor.AgregarObjeto("MenuPrincipal", "widgetEstadoAplicacion", typeof(EstadoAplicacion));
		Reproductor.AgregarObjeto("MenuPrincipal", "widgetEstadoCuenta", typeof(EstadoCuenta));
		Reproductor.AgregarObjeto("MenuPrincipal", "widgetComentar", typeof(Comentar));
		Reproductor.AgregarObjeto("MenuPrincipal", "widgetHerramientasSistema", typeof(HerramientasSistema));
		Reproductor.AgregarObjeto("MisHistorias", "MisHistorias", typeof(MisHistorias));
		Reproductor.AgregarObjeto("historiasSociales", "HistoriasSociales", typeof(HistoriasSociales));
		Reproductor.AgregarObjeto("diarioPersonal", "DiarioPersonal", typeof(DiarioPersonal));
		Reproductor.AgregarObjeto("CrearPerfil", "CrearPerfil", typeof(CrearPerfil));
		Reproductor.AgregarObjeto("CrearPerfilEditar", "CrearPerfilEditar", typeof(CrearPerfilEditar));
		Reproductor.AgregarObjeto("SeleccionIdioma", "SeleccionIdioma", typeof(SeleccionIdioma));
		
		//El estado de la aplicacion y el de la cuenta se comprueban una vez en cada arranque
		PlayerPrefs.SetInt("IniciadoAplicacion", 0);
		PlayerPrefs.SetInt("IniciadoCuenta", 0);
		
		Reproductor.Ejecutar(PlayerPrefs.GetInt("perfilCreado") == 1 ? "MenuPrincipal" : "SeleccionIdioma");
	}
}
