/*
 * On every enable, shows the Japanese or English sprite by the stored "Language" preference, where
 * 0 or a missing key means Japanese, and resizes the Image to that sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImage : MonoBehaviour {
	[Header("日本語画像")]
	[SerializeField]
	private Sprite mSpriteJP;
	[Header("英語画像")]
	[SerializeField]
	private Sprite mSpriteEN;
	private Image mImage;
	private bool EnglishLocalize = false;	//英語化フラグ

	// Use this for initialization
	void Awake () {
		// Cached in Awake, which Unity runs before the first OnEnable.
		mImage = GetComponent<Image> ();
	}

	//ローカライズ
	void OnEnable(){
		EnglishLocalize = (PlayerPrefs.GetInt ("Language", 0) == 0) ? false : true;	//情報取得

		if (EnglishLocalize) {
			mImage.sprite = mSpriteEN;
			mImage.SetNativeSize();
		} else {
			mImage.sprite = mSpriteJP;
			mImage.SetNativeSize ();
		}
	}
}
