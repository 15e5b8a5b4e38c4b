/*
 * Animates the result window that ChallengeProduction activates at the end of a challenge. Awake
 * hides the pause window and puts every animated sprite into its starting pose: transparent,
 * scaled to 5 or 0, and buttons moved off to the sides. Start runs after ChallengeProduction has
 * written ButtonCheck. It switches the ads, plays a sound effect, and starts either the clear or
 * the failure coroutine. Those coroutines use iTween to fade and scale the titles in and slide the
 * buttons to their final x positions, staggered by short waits. OnDestroy hides the native ad that
 * Start showed.
 */
using UnityEngine;
using System.Collections;

public class ChallengeResultWindowAnimMaster : MonoBehaviour
{
	public Pausable Pausable;															//ポーズスクリプト
	
	/// <summary>
	/// ChallengeProduction writes 1 for clear or 2 for failure before activating the window. Start
	/// treats only 1 as clear.
	/// </summary>
	[Header("成功したかどうか")] 	/* 1：成功 それ以外：失敗 */
			[SerializeField]	public int ButtonCheck=0;
			
	public GameObject	buttonMission;													//ミッションボタン
	public GameObject	buttonNext;														//ネクストボタン
	public GameObject	buttonLine;														//ラインシェアボタン
	public GameObject	buttonTwitter;													//ツイッターシェアボタン
	public GameObject	buttonRetry;													//リトライボタン
	public GameObject	buttonTitle;													//タイトルボタン
	
	public GameObject	textMissionClear;												//成功
	public GameObject	textMissionFailure;												//失敗
	
	public GameObject	textClear;														//クリア画像
	public GameObject	textFailure;													//失敗画像	
	
	public GameObject	imgStar;														//星
	public GameObject	imgStarFrame;													//星フレーム
	public GameObject	imgStarWing;													//星の羽
	public GameObject	effectStardust;													//スターダスト
	
			//　初期化。
			void Awake () {
				// Kept inactive while the results are shown.
				Pausable.gameObject.SetActive(false);												//ポーズウインドウ OFF

				// Alpha 0 and scale 5 are the tween start values. The coroutines bring both to 1,
				// so the star and titles appear to shrink into place. The Vector4 converts
				// implicitly to a Color.
				imgStar.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, 0);				//星透明化
				imgStar.transform.localScale = new Vector3 (5, 5, 1);								//星拡大化	

				textClear.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, 0);				//成功テキスト透明化
				textClear.transform.localScale = new Vector3 (5, 5, 1);								//成功テキスト拡大化

				textFailure.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, 0);			//失敗テキスト透明化
				textFailure.transform.localScale = new Vector3 (5, 5, 1);							//失敗テキスト拡大化

				imgStarWing.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, 0);			//スターウィング透明化	
				// Starts at scale 0, so the wing grows to scale 1 in clearAnimation.
				imgStarWing.transform.localScale = new Vector3 (0, 0, 1);							//スターウィング縮小化
				imgStarWing.transform.localPosition = new Vector3 (0, 517, -20);					//スターウィング位置下に移動

				effectStardust.SetActive (false);													//スターダストのエフェクト Off

				textMissionClear.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, 0);		//成功テキスト透明化
				textMissionFailure.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, 0);	//失敗テキスト透明化

				// Next and Retry share a starting spot at x 750. Only the button for the actual
				// outcome slides to x 288, and the other stays where Awake put it.
				buttonNext.transform.localPosition = new Vector3 (750, 80, -10);					//ネクストボタン位置移動
				buttonRetry.transform.localPosition = new Vector3 (750, 80, -10);					//リトライボタン位置移動

				// Slide targets in both coroutines are Mission -650 → 0, Line -680 → -343, Twitter
				// -650 → -170 and Title -900 → -288.
				buttonMission.transform.localPosition = new Vector3 (-650, 80, -10);				//ミッションボタン位置移動
				buttonLine.transform.localPosition = new Vector3 (-680, 240, -10);					//ラインシェアボタン位置移動
				buttonTwitter.transform.localPosition = new Vector3 (-650, 240, -10);				//ツイッターシェアボタン位置移動
				buttonTitle.transform.localPosition = new Vector3 (-900, 80, -10);					//タイトルボタン位置移動
			}
			
			// Use this for initialization
			void Start () 
			{
				
				// Any exception from these ad calls is caught and only logged.
				try {
					AdManager.Instance.ShowInterstitial (0);						//アイモバイル飛び出す画面を表示
					AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, false);//アイモバイルバナー非表示
					AdManager.Instance.ShowRectangle (true);						//アイモバイル長方形の表示
				} catch {
					Debug.Log ("このシーンから再生しているのでアイモバイルマネージャーがありません");
				}
				
				// A ButtonCheck of 1 runs the clear path. Every other value, including the default
				// 0, runs the failure path.
				if(ButtonCheck==1){													//成功／失敗の判定
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("MissionClear");
					// Started by name, so the string must match the coroutine's method name
					// exactly.
					StartCoroutine ("clearAnimation");
					Debug.Log("成功");
					// Review and native ad calls sit outside the try block, so they check for a live
					// ad manager instance.
					if (AdManager.Instance != null) AdManager.Instance.ShowReviewDialog();							//成功時にレビュー依頼が来ていたら出す
				} else {
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("MissionFailure");
					StartCoroutine ("failureAnimation");
					Debug.Log("失敗");
				}			
				// Shown for both outcomes and hidden again in OnDestroy.
				if (AdManager.Instance != null) AdManager.Instance.ShowNativeAd (0,true);							//ネイティブ広告を出す
			}

			//　OnDestroy
			void OnDestroy () {
				if (AdManager.Instance != null) AdManager.Instance.ShowNativeAd (0,false);							//ネイティブ広告を非表示
			}
			
			// Update is called once per frame
			void Update () 
			{
			}
			
	//クリア時のリザルトアニメーション処理
	private IEnumerator clearAnimation() {
		
		// ColorTo with "a" tweens only the alpha channel, here from the 0 set in Awake up to 1.
		iTween.ColorTo (textMissionClear, iTween.Hash ("a", 1, "time", 3.0f, "easetype", iTween.EaseType.easeOutBack));//上部-MISSON	COMPLIETA.の透明度を100にする
		iTween.ColorTo (imgStar, iTween.Hash ("a", 1, "time", 1.5f, "easetype",iTween.EaseType.easeOutBack));			//星画像透明度100にする
		iTween.ScaleTo (imgStar, iTween.Hash ("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.easeOutExpo));				//星画像の大きさを1にする
		// The waits add up to 3.3 s: the buttons start moving at 0.7, 0.8 and 0.9 s, and the tint
		// flash starts at 1.0 s and reverts at 1.6 s.
		yield return new WaitForSeconds (0.7f);
		iTween.ColorTo (textClear, iTween.Hash ("a", 1, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));				//クリアテキストを透明度100にする
		iTween.ScaleTo (textClear, iTween.Hash ("x", 1, "y", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));				//クリア画像の大きさを1にする
		effectStardust.SetActive (true);																					//スターダストのエフェクトを有効にする
		iTween.ColorTo (imgStarWing, iTween.Hash ("a", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));						//スターウィング透明度100にする
		iTween.ScaleTo (imgStarWing, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));						//ウィンングの大きさを1にする
		// Tweens only y to 546, up from the 517 set in Awake.
		iTween.MoveTo (imgStarWing, iTween.Hash ("y",546, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));						//ウィンングをY方向に移動する
		iTween.MoveTo(buttonNext, iTween.Hash("x",288,"time",0.3f, "easetype",iTween.EaseType.easeOutExpo));				//ネクストボタンを左に移動
		// When tempData.nextButton is false, Next still slides in but is disabled and tinted to
		// half grey.
		if(!SaveLoad.data.tempData.nextButton){
			buttonNext.GetComponent<tk2dButton>().enabled = false;														//次のステージがなければボタンを灰色状態の非アクティブに
			buttonNext.GetComponent<tk2dSprite>().color = new Color(0.5f,0.5f, 0.5f, 1.0f); 							
		}
		yield return new WaitForSeconds (0.1f);														//0.1秒遅延させて	
		iTween.MoveTo(buttonLine, iTween.Hash("x",-343,"time",0.3f, "easetype",iTween.EaseType.easeOutExpo));				//ラインシェアボタンを左に移動		
		iTween.MoveTo(buttonTwitter, iTween.Hash("x",-170,"time",0.3f, "easetype",iTween.EaseType.easeOutExpo));			//ツイッターシェアボタンを左に移動
		yield return new WaitForSeconds (0.1f);														//0.1秒遅延させて	
		iTween.MoveTo(buttonMission, iTween.Hash("x",0,"time",0.3f, "easetype",iTween.EaseType.easeOutExpo));				//ミッション選択へボタンを左に移動
		iTween.MoveTo(buttonTitle, iTween.Hash("x",-288,"time",0.3f, "easetype",iTween.EaseType.easeOutExpo));				//ステージ選択へボタンを左に移動
		yield return new WaitForSeconds (0.1f);														//0.1秒遅延させて
		// Tweens only the blue channel, to 0.7 and then back to 1.0 after 0.6 s.
		iTween.ColorTo (textClear, iTween.Hash ("b", 0.7f, "time", 0.5f, "easetype",iTween.EaseType.easeOutBack));				//クリア画像のカラーを暗くする
		yield return new WaitForSeconds (0.6f);														//0.6秒遅延させて
		iTween.ColorTo (textClear, iTween.Hash ("b", 1.0f, "time", 0.5f, "easetype",iTween.EaseType.easeOutBack));				//クリア画像のカラーを戻す
		yield return new WaitForSeconds (1.7f);														//1.7秒遅延させて
	}
	
	//失敗時のリザルトアニメーション処理
	private IEnumerator failureAnimation() {
		
		iTween.ColorTo (textMissionFailure, iTween.Hash ("a", 1, "time", 3.0f, "easetype", iTween.EaseType.easeOutBack));			//上部-	MISSON	FAILURE.の透明度を100にする
		yield return new WaitForSeconds (0.7f);														//0.7秒遅延させて
		iTween.ColorTo (textFailure, iTween.Hash ("a", 1, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));				//失敗テキストを透明度100にする										
		iTween.ScaleTo (textFailure, iTween.Hash ("x", 1, "y", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));				//失敗画像の大きさを1にする
		// Rotates the failure image to -6 degrees on z over 0.8 s, overlapping the scale tween.
		iTween.RotateTo (textFailure, iTween.Hash ("z",-6	, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack));					//失敗画像を-6度回転する
		// Retry starts sliding at 0.7 s, the same moment Next does on the clear path.
		iTween.MoveTo(buttonRetry,iTween.Hash("x",288,"time",0.3f, "easetype", iTween.EaseType.easeOutExpo));				//リトライボタンを左に移動
		yield return new WaitForSeconds (0.1f);														//0.1秒遅延させて
		iTween.MoveTo(buttonLine, iTween.Hash("x",-343,"time",0.3f, "easetype", iTween.EaseType.easeOutExpo));				//ラインシェアボタンを左に移動		
		iTween.MoveTo(buttonTwitter, iTween.Hash("x",-170,"time",0.3f, "easetype", iTween.EaseType.easeOutExpo));			//ツイッターシェアボタンを左に移動
		yield return new WaitForSeconds (0.1f);														//0.1秒遅延させて
		iTween.MoveTo(buttonMission, iTween.Hash("x",0,"time",0.3f, "easetype",	iTween.EaseType.easeOutExpo));				//ミッション選択へボタンを左に移動
		iTween.MoveTo(buttonTitle, iTween.Hash("x",-288,"time",0.3f, "easetype", iTween.EaseType.easeOutExpo));				//ステージ選択へボタンを左に移動
		yield return new WaitForSeconds (0.1f);														//0.1秒遅延させて
		iTween.ColorTo (textClear, iTween.Hash ("b", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));				//クリア画像のカラーを暗くする
		yield return new WaitForSeconds (0.6f);														//0.6秒遅延させて
		iTween.ColorTo (textClear, iTween.Hash ("b", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));				//クリア画像のカラーを戻す
		yield return new WaitForSeconds (1.7f);														//1.7秒遅延させて
	}
}	
