using UnityEngine;

/// <summary>
/// Shows the Japanese or the English sprite of a tk2d sprite for the saved "Language" (0 or a
/// missing key: Japanese, any other value: English). ENGLISH_CHANGE_FLG is true while English is
/// shown.
/// </summary>
public class tk2dSpriteController : MonoBehaviour {
	[Header("日本語スプライト名")]
	[SerializeField]
	private string mSpriteNameJP;
	[Header("英語スプライト名")]
	[SerializeField]
	private string mSpriteNameEN;

	public bool ENGLISH_CHANGE_FLG;

	//ローカライズ
	void OnEnable(){
		ENGLISH_CHANGE_FLG = (PlayerPrefs.GetInt ("Language", 0) == 0) ? false : true;	//情報取得

		tk2dSprite sprite = GetComponent<tk2dSprite> ();
		string spriteName = ENGLISH_CHANGE_FLG ? mSpriteNameEN : mSpriteNameJP;
		if (sprite != null && !string.IsNullOrEmpty (spriteName)) {
			sprite.SetSprite (spriteName);
		}
	}
}
