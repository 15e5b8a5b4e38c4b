/*
 * On first launch, sets the saved language from the device language, then shows the Japanese
 * (index 0) or English (index 1) variant of four help windows. Japanese devices get 0, and every
 * other system language gets 1.
 */
using UnityEngine;

public class Localize_Title : MonoBehaviour {

	private bool EnglishLocalize;
	
	//現在の言語の状態
	public GameObject[] HelpWindow = new GameObject[2];
	public GameObject[] NineBallHelpWindow = new GameObject[2];
	public GameObject[] EightBallHelpWindow = new GameObject[2];
	public GameObject[] FirstStartHelpWindow = new GameObject[2];
	
	//言語を設定するキー
	private string LanguageSetUp = "LanguageSetUp_Text";
	
	// Use this for initialization
	public void Start () {

		//LanguageSetUpの判定
		if (PlayerPrefs.GetInt (LanguageSetUp, 0) == 0) {
			
			//日本語の時は日本語のデータに、それ以外の時は英語のデータに
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				
				PlayerPrefs.SetInt ("Language", 0);
			} else {

				PlayerPrefs.SetInt ("Language", 1);
			}
			
			//言語を日本語か英語か判定した時　１　に切り替える
			PlayerPrefs.SetInt (LanguageSetUp, 1);
		}

		//取得するのは０の時日本語、１の時英語
		EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;
		if(EnglishLocalize){
			
			HelpWindow[0].SetActive(false);
			HelpWindow[1].SetActive(true);
			NineBallHelpWindow[0].SetActive(false);
			NineBallHelpWindow[1].SetActive(true);
			EightBallHelpWindow[0].SetActive(false);
			EightBallHelpWindow[1].SetActive(true);
			FirstStartHelpWindow[0].SetActive(false);
			FirstStartHelpWindow[1].SetActive(true);			

		}
		else{
			
			HelpWindow[0].SetActive(true);
			HelpWindow[1].SetActive(false);
			NineBallHelpWindow[0].SetActive(true);
			NineBallHelpWindow[1].SetActive(false);
			EightBallHelpWindow[0].SetActive(true);
			EightBallHelpWindow[1].SetActive(false);
			FirstStartHelpWindow[0].SetActive(true);
			FirstStartHelpWindow[1].SetActive(false);

		}
	}
}
