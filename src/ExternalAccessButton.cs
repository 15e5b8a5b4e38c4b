/*
 * Builds a promotional message from a tagline, a store link chosen by platform, a studio line and
 * a homepage link, then passes it to one of three AdManager share calls. Japanese text is the
 * default, and each part except the homepage link is replaced when Define.IsEnglishLanguage
 * returns true. ShareButtonOn runs only while the TitleMaster component is enabled.
 * TwitterButtonOn and LineButtonOn pick their tagline from the active scene name, and each press
 * plays the "se_ok" sound before sharing.
 */
using UnityEngine;

public class ExternalAccessButton : MonoBehaviour {

	public TitleMaster TitleMaster;

	/// <summary>
	/// シェアボタンが押されたときに呼ばれる
	/// </summary>
	public void ShareButtonOn () {

		// Both checks must pass or the press does nothing at all, not even the sound; a missing
		// TitleMaster reference is treated the same as a disabled one.
		if(TitleMaster != null && TitleMaster.enabled)
		{
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");

			//投稿する文章
			string tagline = "「ビリヤード８」変化球を駆使してポケットイン!";
			// Starts empty and keeps that value on any platform other than Android and iOS, so the
			// joined message then carries no store link between the tagline and the studio line.
			string storeUrl = "";
			
			// Application.platform reports the running player, so in the Editor neither branch
			// matches and the link stays empty.
			if(Application.platform == RuntimePlatform.Android){
				storeUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				storeUrl = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string studioLine = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string homepageUrl = "http://studio.example";

			// English replaces the tagline, the store link and the studio line, but the homepage
			// link in homepageUrl is shared by both languages.
			if(Define.IsEnglishLanguage())
			{
				tagline = "「Billiards8」Come on Let's Play!";

				if(Application.platform == RuntimePlatform.Android){
					storeUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					// For iOS the English text points at the us storefront path instead of the jp
					// one; the Android link is the same in both languages.
					storeUrl = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}

				studioLine = "Studio Example:";
			}
			
			// The parts are joined with single spaces in a fixed order: tagline, store link,
			// studio line, homepage link. The second argument is always an empty string here.
			AdManager.Instance.ShowShare ((tagline + " " + storeUrl + " " + studioLine + " " + homepageUrl), string.Empty);
		}
	}

	/// <summary>
	/// Unlike ShareButtonOn there is no TitleMaster check, and the sound plays before the scene
	/// test. Scenes other than the two cases below play the sound but post nothing.
	/// </summary>
	public void TwitterButtonOn () {

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");

		// The match on the active scene name is exact and case-sensitive, so the lower-case
		// "challenge" must equal the scene's name as built.
		switch(Application.loadedLevelName){
		case "EightBall":

			//投稿する文章
			string eightBallTagline = "「ビリヤード８」８ボールで白熱バトル!";

			// The hashtag is passed to ShowShareTwitter as its own third argument, not inside the
			// message, and it switches language along with the tagline.
			string eightBallHashtag = "ビリヤード８";

			string eightBallStoreUrl = "";
			
			if(Application.platform == RuntimePlatform.Android){
				eightBallStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				eightBallStoreUrl = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string eightBallStudioLine = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string eightBallHomepageUrl = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				eightBallTagline = "「Billiards8」Come on Let's EightBall!";

				eightBallHashtag = "Billiards8";

				if(Application.platform == RuntimePlatform.Android){
					eightBallStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					eightBallStoreUrl = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				eightBallStudioLine = "Studio Example:";
			}
			
			AdManager.Instance.ShowShareTwitter ((eightBallTagline + " " + eightBallStoreUrl + " " + eightBallStudioLine + " " + eightBallHomepageUrl), string.Empty,eightBallHashtag);

			break;
		// Builds the message the same way as the EightBall case; only the tagline wording differs.
		case "challenge":
			
			//投稿する文章
			string challengeTagline = "「ビリヤード８」様々なミッションに挑戦しよう!";
			
			string challengeHashtag = "ビリヤード８";
			
			string challengeStoreUrl = "";
			
			if(Application.platform == RuntimePlatform.Android){
				challengeStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				challengeStoreUrl = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string challengeStudioLine = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string challengeHomepageUrl = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				challengeTagline = "「Billiards8」Let's challenge to various missions!";
				
				challengeHashtag = "Billiards8";
				
				if(Application.platform == RuntimePlatform.Android){
					challengeStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					challengeStoreUrl = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				challengeStudioLine = "Studio Example:";
			}
			
			AdManager.Instance.ShowShareTwitter ((challengeTagline + " " + challengeStoreUrl + " " + challengeStudioLine + " " + challengeHomepageUrl), string.Empty,challengeHashtag);
			
			break;
		}
	}

	/// <summary>
	/// Follows TwitterButtonOn with the same scene cases and texts, but sends no hashtag because
	/// ShowShareLine takes only the message string.
	/// </summary>
	public void LineButtonOn () {
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		
		switch(Application.loadedLevelName){
		case "EightBall":
			
			//投稿する文章
			string eightBallTagline = "「ビリヤード８」８ボールで白熱バトル!";
			
			string eightBallStoreUrl = "";
			
			if(Application.platform == RuntimePlatform.Android){
				eightBallStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				eightBallStoreUrl = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string eightBallStudioLine = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string eightBallHomepageUrl = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				eightBallTagline = "「Billiards8」Come on Let's EightBall!";
				
				if(Application.platform == RuntimePlatform.Android){
					eightBallStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					eightBallStoreUrl = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				eightBallStudioLine = "Studio Example:";
			}
			
			AdManager.Instance.ShowShareLine ((eightBallTagline + " " + eightBallStoreUrl + " " + eightBallStudioLine + " " + eightBallHomepageUrl));

			break;
		case "challenge":
			
			//投稿する文章
			string challengeTagline = "「ビリヤード８」様々なミッションに挑戦しよう!";
			
			string challengeStoreUrl = "";
			
			if(Application.platform == RuntimePlatform.Android){
				challengeStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
				challengeStoreUrl = "https://itunes.apple.com/jp/app/billiards8-8-ball-mission/id1101562772";
			}
			
			string challengeStudioLine = "文房具系アプリでおなじみのStudio Example！ホームページもチェック！";
			string challengeHomepageUrl = "http://studio.example";
			
			if(Define.IsEnglishLanguage())
			{
				challengeTagline = "「Billiards8」Let's challenge to various missions!";
				
				if(Application.platform == RuntimePlatform.Android){
					challengeStoreUrl = "https://play.google.com/store/apps/details?id=jp.example.Billiards8";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer){
					challengeStoreUrl = "https://itunes.apple.com/us/app/billiards8-8-ball-mission/id1101562772";
				}
				
				challengeStudioLine = "Studio Example:";
			}
			
			AdManager.Instance.ShowShareLine ((challengeTagline + " " + challengeStoreUrl + " " + challengeStudioLine + " " + challengeHomepageUrl));
			
			break;
		}
	}
}
