/*
 * At start, shows the Japanese variant (index 0) or the English variant (index 1) of three UI
 * pairs, chosen from the saved "Language" preference, and hides the other variant in each pair.
 */
using UnityEngine;

public class Localize_Nineball : MonoBehaviour {
	
	private bool EnglishLocalize;
	
	//現在の言語の状態
	public GameObject[] OperationHelpWindow = new GameObject[2];
	public GameObject[] NineBallHelpWindow = new GameObject[2];
	public GameObject[] BallSetText = new GameObject[2];
	
	// Use this for initialization
	public void Start () {
		//取得するのは０の時日本語、１の時英語
		EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;
		// Any nonzero stored value selects English. All six array entries must be assigned in the
		// inspector, because every one of them is switched on or off.
		if(EnglishLocalize){
			
			OperationHelpWindow[0].SetActive(false);
			OperationHelpWindow[1].SetActive(true);
			NineBallHelpWindow[0].SetActive(false);
			NineBallHelpWindow[1].SetActive(true);
			BallSetText[0].SetActive(false);
			BallSetText[1].SetActive(true);
		}
		else{
			
			OperationHelpWindow[0].SetActive(true);
			OperationHelpWindow[1].SetActive(false);
			NineBallHelpWindow[0].SetActive(true);
			NineBallHelpWindow[1].SetActive(false);
			BallSetText[0].SetActive(true);
			BallSetText[1].SetActive(false);
		}
	}
}
