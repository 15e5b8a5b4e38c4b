/*
 * At start, activates HelpWindow[1] for English or HelpWindow[0] for Japanese, based on whether
 * the saved "Language" value is nonzero.
 */
using UnityEngine;

public class Localize_Select : MonoBehaviour {

	private bool EnglishLocalize;
	
	//現在の言語の状態
	public GameObject[] HelpWindow = new GameObject[2];

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {

		//取得するのは０の時日本語、１の時英語
		EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;
		if(EnglishLocalize){
			
			HelpWindow[0].SetActive(false);
			HelpWindow[1].SetActive(true);
		}
		else{
			
			HelpWindow[0].SetActive(true);
			HelpWindow[1].SetActive(false);
		}
	}

}
