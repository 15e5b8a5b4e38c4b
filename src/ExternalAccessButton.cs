using UnityEngine;

/// <summary>
/// Share buttons that build a post from a tagline, a store link, a studio line and a homepage link,
/// localized by Define.IsEnglishLanguage.
/// </summary>
public class ExternalAccessButton : MonoBehaviour {

	public TitleMaster TitleMaster;

	/// <summary>
	/// シェアボタンが押されたときに呼ばれる
	/// </summary>
	public void ShareButtonOn () {

		// Only shares while a TitleMaster is assigned and enabled; otherwise the press does
		// nothing, not even the sound.
		if(TitleMaster != null && TitleMaster.enabled)
		{
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");

			//投稿する文章
			string text1 = "「ビリヤード８」変化球を駆使してポケットイン!";
			string text2 = "";
			
			// On platforms other than Android and iPhone the store link stays empty, so the post
			// carries two spaces in a row.
			if(Application.platform == RuntimePlatform.Android){
				text2 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				text2 = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string text3 = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string text4 = "http://studio.example";

			// English replaces the tagline, the store link and the studio line, but the homepage
			// link in text4 is shared by both languages.
			if(Define.IsEnglishLanguage())
			{
				text1 = "「Billiards8」Come on Let's Play!";

				if(Application.platform == RuntimePlatform.Android){
					text2 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					text2 = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}

				text3 = "Studio Example:";
			}
			
			// Parts are joined with single spaces in a fixed order: tagline, store link, studio
			// line, homepage.
			AdManager.Instance.ShowShare ((text1 + " " + text2 + " " + text3 + " " + text4), string.Empty);
		}
	}

	public void TwitterButtonOn () {

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");

		// The post depends on the loaded scene name; any scene other than "EightBall" or
		// "challenge" shares nothing after the sound has played.
		switch(Application.loadedLevelName){
		case "EightBall":

			//投稿する文章
			string text1 = "「ビリヤード８」８ボールで白熱バトル!";

			string text5 = "ビリヤード８";

			string text2 = "";
			
			if(Application.platform == RuntimePlatform.Android){
				text2 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				text2 = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string text3 = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string text4 = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				text1 = "「Billiards8」Come on Let's EightBall!";

				text5 = "Billiards8";

				if(Application.platform == RuntimePlatform.Android){
					text2 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					text2 = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				text3 = "Studio Example:";
			}
			
			// The third argument is the short game title, localized separately from the post body.
			AdManager.Instance.ShowShareTwitter ((text1 + " " + text2 + " " + text3 + " " + text4), string.Empty,text5);

			break;
		case "challenge":
			
			//投稿する文章
			string text6 = "「ビリヤード８」様々なミッションに挑戦しよう!";
			
			string text7 = "ビリヤード８";
			
			string text8 = "";
			
			if(Application.platform == RuntimePlatform.Android){
				text8 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				text8 = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string text9 = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string text10 = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				text6 = "「Billiards8」Let's challenge to various missions!";
				
				text7 = "Billiards8";
				
				if(Application.platform == RuntimePlatform.Android){
					text8 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					text8 = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				text9 = "Studio Example:";
			}
			
			AdManager.Instance.ShowShareTwitter ((text6 + " " + text8 + " " + text9 + " " + text10), string.Empty,text7);
			
			break;
		}
	}

	/// <summary>
	/// Same text rules as the Twitter post, but ShowShareLine takes only the joined message, with
	/// no title.
	/// </summary>
	public void LineButtonOn () {
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		
		switch(Application.loadedLevelName){
		case "EightBall":
			
			//投稿する文章
			string text1 = "「ビリヤード８」８ボールで白熱バトル!";
			
			string text2 = "";
			
			if(Application.platform == RuntimePlatform.Android){
				text2 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				text2 = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string text3 = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string text4 = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				text1 = "「Billiards8」Come on Let's EightBall!";
				
				if(Application.platform == RuntimePlatform.Android){
					text2 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					text2 = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				text3 = "Studio Example:";
			}
			
			AdManager.Instance.ShowShareLine ((text1 + " " + text2 + " " + text3 + " " + text4));

			break;
		case "challenge":
			
			//投稿する文章
			string text5 = "「ビリヤード８」様々なミッションに挑戦しよう!";
			
			string text6 = "";
			
			if(Application.platform == RuntimePlatform.Android){
				text6 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				text6 = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string text7 = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string text8 = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				text5 = "「Billiards8」Let's challenge to various missions!";
				
				if(Application.platform == RuntimePlatform.Android){
					text6 = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					text6 = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				text7 = "Studio Example:";
			}
			
			AdManager.Instance.ShowShareLine ((text5 + " " + text6 + " " + text7 + " " + text8));
			
			break;
		}
	}
}
