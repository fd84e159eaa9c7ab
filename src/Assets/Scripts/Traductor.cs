/*
 * Returns the argument at the index saved as idiomaNum in PlayerPrefs.
 */
using UnityEngine;

public class Traductor : MonoBehaviour {
	public static string traducir (params string[] languageString){
		return languageString[ PlayerPrefs.GetInt("idiomaNum") ];
	}
}
