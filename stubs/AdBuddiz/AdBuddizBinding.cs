// Sustituto del SDK de anuncios AdBuddiz: no muestra ningun anuncio, solo escribe en la consola que aqui se mostraria uno.
public class AdBuddizBinding {
	public static void showAd () {
		System.Console.WriteLine("AdBuddiz: aqui se mostraria un anuncio");
	}
}
