/*
 * Reads the saved "Language" preference at start into a private flag that is true for any nonzero
 * value.
 */
using UnityEngine;

public class SpriteLocalizeMaster : MonoBehaviour {

	public tk2dSpriteController[] tk2dSpriteController;

	private bool EnglishLocalize;
	
	// Use this for initialization
	void Start () {
		//取得するのは０の時日本語、１の時英語
		EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;

		for(int i = tk2dSpriteController.Length - 1; i >= 0; --i)
		{
		}
	}

}
