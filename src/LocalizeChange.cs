/*
 * Flips the saved language between Japanese and English, removes the banner, and reloads the title
 * scene through a fade. If no FadeManager is assigned, Update looks one up by object name each
 * frame until one is found.
 */
using UnityEngine;

public class LocalizeChange : MonoBehaviour {

	private bool ButtonOn;

	public FadeManager FadeManager;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if(FadeManager == null)
		{
			FadeManager = GameObject.Find ("FadeManager").GetComponent<FadeManager>();
		}
	}

	/// <summary>
	/// ローカライズを変更する
	/// </summary>
	void LocalizeChangeOn(){

		if (FadeManager != null && !FadeManager.isFading){

			// Any stored value other than 0 becomes 0; only 0 becomes 1.
			int lang = (PlayerPrefs.GetInt("Language",0)==0)? 1:0;
			PlayerPrefs.SetInt("Language",lang);

			//バナーを削除
			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");

			FadeManager.LoadLevel ("title", 0.5f);
		}
	}

}
