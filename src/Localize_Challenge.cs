/*
 * At start, shows OperationHelpWindow[1] for English or [0] for Japanese from the saved "Language"
 * value and hides the other; any nonzero value counts as English.
 */
using UnityEngine;

public class Localize_Challenge : MonoBehaviour {

	public bool EnglishLocalize;

	//現在の言語の状態
	public GameObject[] OperationHelpWindow = new GameObject[2];

	// Use this for initialization
	public void Start () {
		//取得するのは０の時日本語、１の時英語
		EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;
		if(EnglishLocalize){

			OperationHelpWindow[0].SetActive(false);
			OperationHelpWindow[1].SetActive(true);
		}
		else{

			OperationHelpWindow[0].SetActive(true);
			OperationHelpWindow[1].SetActive(false);
		}
	}
}
