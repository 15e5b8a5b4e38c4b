/*
 * Drives the area select screen. A ScrollManager moves between area anchors, and each frame the
 * area index is derived from the scroll position, which sets the area number sprites and the arrow
 * buttons. Tapping a stage zooms out a preview popup, and Yes loads the challenge scene with the
 * chosen slot, while a tapped lock tells how many clears remain. Only one window (popup, help or
 * dialog) is open at a time, tracked by windowState, and while one is open scrolling is disabled.
 * Areas whose ChallengeLevel reports isUnlock play an unlock sequence after Init.
 */
using UnityEngine;
using System.Collections;

public class ChallengeSelectManager : MonoBehaviour
{
		const string SAVE_LEVEL_NO = "NowLevelNumber";
		const string SAVE_STAGE_NO = "StageNo";
		const string SAVE_ISFISST = "IsFirst";
		const string NUM_SPRITE_STR = "level_no_0";

		const int BACK_BUTTON_NO = 0;
		const int NEXT_BUTTON_NO = 1;

		const int DIGIT_10 = 0;
		const int DIGIT_01 = 1;

		const float POPUP_TIME = 0.5f;
		const float POPCLOSE_TIME = 0.5f;
		const float FADE_ALPHA = 0.7f;
		/// <summary>
		/// Shared with ChallengeLevel so the remaining-clears text matches the unlock threshold.
		/// </summary>
		const int CLEAR_STAGE_NUM = ChallengeLevel.CLEAR_STAGE_NUM;

		/// <summary>
		/// How far, in world units, the scroll may be from an area's anchor for taps on its stages
		/// or lock to count; farther means the view is still moving.
		/// </summary>
		const float SCROLL_LENGH_MAX = 1.5f;


		public float areaDistance;
		public GameObject debugObj;
		public GameObject helpObj;
		public GameObject popupObj;
		public GameObject dialogObj;

		public tk2dButton[] ArrowButton_Button = new tk2dButton[2];
		public tk2dSprite[] ArrowButton_Sprite = new tk2dSprite[2];
		public tk2dButton[] ArrowButton_ButtonSkip = new tk2dButton[2];
		public tk2dSprite[] ArrowButton_SpriteSkip = new tk2dSprite[2];

		public tk2dSprite NumSpriteSingle;
		public tk2dSprite[] NumSpriteDouble = new tk2dSprite[2];

		public tk2dSprite selectFadeBackSprite;
		public tk2dSprite stageSprite;

		public ScrollManager scrollObj;

		/// <summary>
		/// Filled by each ChallengeLevel in its Awake, nine slots per area; the slot index, not the
		/// stage number, is what gets saved as the selection.
		/// </summary>
		public int[] stageNoList = new int[SaveLoad.StageCount];
		public ChallengeLevel[] challengeList = new ChallengeLevel[9];

		/// <summary>
		/// Captured from the popup's scene position in Init; tweenPos keeps the popup's start point
		/// so closing can fly it back there.
		/// </summary>
		Vector3 POPUP_POS = Vector3.zero;
		Vector3 POPUP_SCALE = Vector3.one;
		Vector3 tweenPos = Vector3.zero;
		Color buttonEnabledColor = new Color (1f, 1f, 1f, 1f);
		Color buttonDisEnabledColor = new Color (1f, 1f, 1f, 0.5f);

		bool isScaleTween;
		bool isUnlockStaging;

		int selectStageNo;
		int nowLevelNo;
		int maxLevelNo;
		WindowState windowState;

		public TextLocalize TextLocalize;

		void Start ()
		{
				// Avoids restarting the menu music when it is already playing.
				if (AudioManager.Instance.bgmClipName != "Billiards9_BGM_Menu_0") {
						AudioManager.Instance.PlayBGM ("Billiards9_BGM_Menu_0", true);
				}

				SaveLoad.data.tempData.shotType = 0;
				windowState = WindowState.None;
				// Init is deferred until the scroll manager invokes its action, because Init reads
				// the scroll anchors.
				scrollObj.action += Init;
				AdManager.Instance.ShowInterstitial (0);
				AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, true);
		}


		void Init ()
		{
				// The first area is always released, whatever the save holds.
				SaveLoad.data.stageData.areaReleaseFlag [0] = true;
				SaveLoad.Save ();

				POPUP_POS = popupObj.transform.position;
				maxLevelNo = scrollObj.mAutoScrollAnchor.Length - 1;
				// Restores the last viewed area, saved whenever the player moves or leaves;
				// defaults to area 0.
				nowLevelNo = PlayerPrefs.GetInt (SAVE_LEVEL_NO, 0);

				scrollObj.Move (scrollObj.mAutoScrollAnchor [nowLevelNo]);
				LevelNumberCheck ();
				CheckLevelNo ();

				//アンロックが必要なエリアであれば演出呼び出し
				for (int i = 0; i < challengeList.Length; i++) {
						// An area with isUnlock has met its clear count, so the sequence unlocks
						// the next area, i + 1.
						if (challengeList [i].isUnlock) {
								StartCoroutine ("AreaUnlockStaging", i + 1);
						}
				}

				//初回起動時にヘルプを表示
				if (PlayerPrefs.GetInt (SAVE_ISFISST, 0) == 0) {
						// IsFirst stays 0 until the help has been shown once; InitAreaAll sets it
						// back to 0.
						HelpOpen ();
						PlayerPrefs.SetInt (SAVE_ISFISST, 1);
						Debug.Log ("初回起動");
				}

		}

		void Update ()
		{
				// Recomputed every frame, so manual scrolling keeps the area number and arrows in
				// step.
				CheckLevelNo ();


				//Androidバックボタン
				if (Input.GetKeyDown (KeyCode.Escape)) {
						// With a window open, Escape closes it like its own close button
						// instead of leaving the screen.
						if (windowState == WindowState.HelpWindow) {
								HelpClose ();
						} else if (windowState == WindowState.DialogWindow) {
								DialogClose ();
						} else if (windowState != WindowState.None) {
								// The popup is the only remaining window state, closed the same
								// way as its No button.
								NoButtonDown ();
						} else {
								BackButtonDown ();
						}
				}
		}

		void CheckLevelNo ()
		{
				// The area index is the scroll distance over areaDistance, rounded: with x at -27
				// and areaDistance 10 it gives round(2.7) = 3.
				nowLevelNo = Mathf.RoundToInt (Mathf.Abs (scrollObj.transform.position.x) / areaDistance);
				LevelNumberCheck ();
				
				// Back controls are disabled and dimmed to half alpha at the first area, next
				// controls at the last.
				ArrowButton_Button [BACK_BUTTON_NO].enabled = nowLevelNo != 0 ? true : false;
				ArrowButton_Button [NEXT_BUTTON_NO].enabled = nowLevelNo != maxLevelNo ? true : false;

				ArrowButton_Sprite [BACK_BUTTON_NO].color = nowLevelNo != 0 ? buttonEnabledColor : buttonDisEnabledColor;
				ArrowButton_Sprite [NEXT_BUTTON_NO].color = nowLevelNo != maxLevelNo ? buttonEnabledColor : buttonDisEnabledColor;

				ArrowButton_ButtonSkip [BACK_BUTTON_NO].enabled = nowLevelNo != 0 ? true : false;
				ArrowButton_ButtonSkip [NEXT_BUTTON_NO].enabled = nowLevelNo != maxLevelNo ? true : false;
				
				ArrowButton_SpriteSkip [BACK_BUTTON_NO].color = nowLevelNo != 0 ? buttonEnabledColor : buttonDisEnabledColor;
				ArrowButton_SpriteSkip [NEXT_BUTTON_NO].color = nowLevelNo != maxLevelNo ? buttonEnabledColor : buttonDisEnabledColor;
		}

		public void NextStageArrow ()
		{
				// Ignored while the popup is scaling, a window is open or an unlock sequence runs;
				// the same guard sits on all four arrow handlers.
				if (isScaleTween || windowState != WindowState.None || isUnlockStaging) {
						return;
				}



				AudioManager.Instance.PlaySE ("se_ok");
				// Relies on CheckLevelNo disabling the next button at the last area to keep
				// nowLevelNo + 1 in range.
				scrollObj.ForcingMove (scrollObj.mAutoScrollAnchor [nowLevelNo + 1]);
				LevelNumberCheck ();
				PlayerPrefs.SetInt (SAVE_LEVEL_NO, nowLevelNo + 1);
		}

		public void BackStageArrow ()
		{
				if (isScaleTween || windowState != WindowState.None || isUnlockStaging) {
						return;
				}
				AudioManager.Instance.PlaySE ("se_ok");
				scrollObj.ForcingMove (scrollObj.mAutoScrollAnchor [nowLevelNo - 1]);
				LevelNumberCheck ();
				PlayerPrefs.SetInt (SAVE_LEVEL_NO, nowLevelNo - 1);
		}

		public void NextStageArrowSkip ()
		{
				if (isScaleTween || windowState != WindowState.None || isUnlockStaging) {
						return;
				}
				AudioManager.Instance.PlaySE ("se_ok");
				// Jumps five areas, clamped to the last anchor: with nine anchors and nowLevelNo
				// 6, 6 + 5 = 11 is past the end, so the target is 8.
				int targetAreaNo = nowLevelNo + 5 >= scrollObj.mAutoScrollAnchor.Length ? scrollObj.mAutoScrollAnchor.Length - 1 : nowLevelNo + 5;
				scrollObj.ForcingMove (scrollObj.mAutoScrollAnchor [targetAreaNo]);
				LevelNumberCheck ();
				PlayerPrefs.SetInt (SAVE_LEVEL_NO, targetAreaNo);
		}

		public void BackStageArrowSkip ()
		{
				if (isScaleTween || windowState != WindowState.None || isUnlockStaging) {
						return;
				}
				AudioManager.Instance.PlaySE ("se_ok");
				// Jumps five areas back, clamped at 0: from area 3 the target is 0.
				int targetAreaNo = nowLevelNo - 5 < 0 ? 0 : nowLevelNo - 5;
				scrollObj.ForcingMove (scrollObj.mAutoScrollAnchor [targetAreaNo]);
				LevelNumberCheck ();
				PlayerPrefs.SetInt (SAVE_LEVEL_NO, targetAreaNo);
		}

		public void StageButtonDown (int _stageNo, GameObject buttonObj, tk2dSprite _sprite)
		{
				// The slot's position in stageNoList divided by SaveLoad.StagePerArea gives the
				// tapped stage's area, so the tap counts only when the scroll rests near that
				// area.
				int targetAreaNo = System.Array.IndexOf (stageNoList, _stageNo) / SaveLoad.StagePerArea;
				if (Mathf.Abs (scrollObj.mAutoScrollAnchor [targetAreaNo].x - scrollObj.transform.position.x) > SCROLL_LENGH_MAX) {
						return;
				}

				if (windowState != WindowState.None) {
						return;
				}
				// Saving the area here brings the player back to it after the challenge scene.
				PlayerPrefs.SetInt (SAVE_LEVEL_NO, nowLevelNo);

				scrollObj.SetDisableFlg (true);
				windowState = WindowState.PopupWindow;
				selectStageNo = System.Array.IndexOf (stageNoList, _stageNo);

				SaveLoad.data.tempData.selectedArrayNum = selectStageNo;
				Debug.Log ("選んだステージ: " + selectStageNo);

				//プレビュー背景を表示、ポップアップウィンドウも
				string t_name = _sprite.GetTextureName ();
				// The preview reuses the tapped button's own sprite collection and sprite.
				int spriteId = _sprite.GetSpriteIdByName (t_name);
				tk2dSpriteCollectionData data = _sprite.Collection;

				selectFadeBackSprite.gameObject.SetActive (true);
				popupObj.SetActive (true);

				stageSprite.SetSprite (data, spriteId);

				///ポップアップウィンドウの拡大処理
				isScaleTween = true;
				Hashtable hash = new Hashtable();
				hash.Add ("scale", POPUP_SCALE); 
				hash.Add ("time", POPUP_TIME); 
				hash.Add ("easeType", iTween.EaseType.easeOutQuad); 
				iTween.ScaleTo (popupObj, hash); 
				//ポップアップウィンドウの移動処理
				hash.Clear ();
				hash.Add ("position", POPUP_POS);
				hash.Add ("time", POPUP_TIME);
				hash.Add ("easeType", iTween.EaseType.easeOutQuad);
				// The popup starts at the tapped button, keeping its own z, then scales to
				// POPUP_SCALE and moves to POPUP_POS over POPUP_TIME.
				Vector3 popupPos = buttonObj.transform.position;
				popupPos.z = POPUP_POS.z;
				popupObj.transform.position = popupPos; 
				tweenPos = popupPos;
				iTween.MoveTo (popupObj, hash);

				//黒背景のフェードイン
				hash.Clear ();
				// Fades the overlay in over half of POPUP_TIME; StageSelectFade scales the value
				// by FADE_ALPHA, so full strength is alpha 0.7.
				hash.Add ("from", 0f);
				hash.Add ("to", 1f);
				hash.Add ("time", POPUP_TIME / 2);
				hash.Add ("onupdate", "StageSelectFade");
				hash.Add ("easeType", iTween.EaseType.easeOutQuad);
				iTween.ValueTo (gameObject, hash);
		}

		void RockButtonDown ()
		{
				// Only the lock of the area in view responds, and only once the scroll rests near
				// its anchor.
				if (Mathf.Abs (scrollObj.mAutoScrollAnchor [nowLevelNo].x - scrollObj.transform.position.x) > SCROLL_LENGH_MAX) {
						return;
				}
				if (windowState != WindowState.None) {
						return;
				}
				if (isUnlockStaging) {
						//後で演出を再生して解放させる
						return;
				}

				//鍵が激しく揺れる演出作成
				challengeList [nowLevelNo].LockImageMove ();


				// A Language value of 0 picks Japanese, any other value English.
				bool EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;
				
				if (!EnglishLocalize) {
						// The count comes from the previous area, whose clears unlock this one:
						// six needed and four cleared there leaves 2. Areas are shown 1-based, so
						// nowLevelNo is the previous area's shown number.
						DialogOpen ("エリア" + nowLevelNo.ToString () + "のステージを、\n" 
								+ "残り" + (CLEAR_STAGE_NUM - challengeList [nowLevelNo - 1].clearCnt).ToString () + "ステージクリアすると\nこのエリアが解放されます", 1);
				} else if ((CLEAR_STAGE_NUM - challengeList [nowLevelNo - 1].clearCnt) == 1) {
						// Singular wording when exactly one stage remains.
						DialogOpen ("Clear " + (CLEAR_STAGE_NUM - challengeList [nowLevelNo - 1].clearCnt).ToString () 
								+ " more stage in\nArea " + nowLevelNo.ToString () + " to unlock this area.", 1);
				}else {
						DialogOpen ("Clear " + (CLEAR_STAGE_NUM - challengeList [nowLevelNo - 1].clearCnt).ToString () 
								+ " more stages in\nArea " + nowLevelNo.ToString () + " to unlock this area.", 1);
				}
		}

		void StageSelectFade (float value)
		{
				selectFadeBackSprite.color = new Color (0f, 0f, 0f, value * FADE_ALPHA);
		}

		/// <summary>
		/// Completion callback of NoButtonDown's scale tween; it hides the popup and overlay and
		/// hands input back to scrolling and taps.
		/// </summary>
		public void TweenEnd ()
		{
		
				selectFadeBackSprite.gameObject.SetActive (false);
				popupObj.SetActive (false);
				isScaleTween = false;
				scrollObj.SetDisableFlg (false);
				windowState = WindowState.None;
		}

		public void YesButtonDown ()
		{
				AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, false);
				AudioManager.Instance.PlaySE ("se_ok");

				// Saves the slot index under StageNo before loading the challenge scene.
				PlayerPrefs.SetInt (SAVE_STAGE_NO, selectStageNo);

				FadeManager.Instance.LoadLevel ("challenge", 0.5f);
		}

		public void NoButtonDown ()
		{
				AudioManager.Instance.PlaySE ("BackButton_2");

				Hashtable hash = new Hashtable ();
				hash.Add ("scale", Vector3.zero);
				hash.Add ("time", POPCLOSE_TIME);
				hash.Add ("oncomplete", "TweenEnd");
				hash.Add ("oncompletetarget", gameObject);
				hash.Add ("easeType", iTween.EaseType.easeInQuad);
				iTween.ScaleTo (popupObj, hash); 

				hash.Clear ();
				hash.Add ("position", tweenPos);
				hash.Add ("time", POPCLOSE_TIME);
				hash.Add ("easeType", iTween.EaseType.easeInQuad);
				iTween.MoveTo (popupObj, hash); 

				//黒背景のフェードアウト
				hash.Clear ();
				hash.Add ("from", 1f);
				hash.Add ("to", 0f);
				hash.Add ("time", POPCLOSE_TIME);
				hash.Add ("onupdate", "StageSelectFade");
				hash.Add ("easeType", iTween.EaseType.easeInQuad);
				iTween.ValueTo (gameObject, hash);
		}

		public IEnumerator AreaUnlockStaging (int areaNo)
		{

				bool EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;

				// isUnlockStaging blocks arrows and lock taps; scrolling stays disabled after the
				// sequence until its closing dialog is closed.
				isUnlockStaging = true;
				scrollObj.SetDisableFlg (true);
				//前振り
				yield return new WaitForSeconds (FADE_ALPHA);
				//スクロールする演出
				scrollObj.ForcingMove (scrollObj.mAutoScrollAnchor [areaNo]);
				// Gives the forced scroll half a second before the area's unlock effect starts.
				yield return new WaitForSeconds (0.5f);
				//エリア解放演出
				challengeList [areaNo].UnlockArea ();
				yield return new WaitForSeconds (0.8f);

				if (!EnglishLocalize) {
						// areaNo is 0-based, so index 2 is shown as Area 3.
						DialogOpen ("エリア" + (areaNo + 1).ToString () + "が解放されました！", 1);
				} else {
						DialogOpen ("Area " + (areaNo + 1).ToString () + " is now unlocked.", 1);
				}

				isUnlockStaging = false;
		}

		public void LevelNumberCheck ()
		{
				// The 1-based area number as two digits: index 2 gives 03, whose tens digit 0
				// selects the single sprite; index 11 gives 12 and shows both sprites.
				string numStr = (nowLevelNo + 1).ToString ("00");
				// num_01 holds the ones digit and num_10 holds the tens digit.
				string num_01 = NUM_SPRITE_STR + numStr.Substring (DIGIT_01, 1);
				string num_10 = NUM_SPRITE_STR + numStr.Substring (DIGIT_10, 1);

				bool isDigit = num_10 != NUM_SPRITE_STR + "0" ? true : false;

				NumSpriteSingle.gameObject.SetActive (!isDigit);
				NumSpriteDouble [0].gameObject.SetActive (isDigit);
				NumSpriteDouble [1].gameObject.SetActive (isDigit);

				//２桁のとき
				if (isDigit) {
						NumSpriteDouble [0].SetSprite (num_01);
						NumSpriteDouble [1].SetSprite (num_10);
				} else {
						//１桁の時
						NumSpriteSingle.SetSprite (num_01);
				}
		}

		public enum WindowState
		{
				None = 0,
				PopupWindow,
				HelpWindow,
				DialogWindow,
		}

		public void BackButtonDown ()
		{
				// Leaving is refused while any window is open.
				if (windowState != WindowState.None) {
						return;
				}
				AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, false);
				AudioManager.Instance.PlaySE ("se_ok");
				PlayerPrefs.SetInt (SAVE_LEVEL_NO, nowLevelNo);
				FadeManager.Instance.LoadLevel ("title", 0.5f);
		}

		public void DialogOpen (string str, int lineSpace)
		{
				// A second window never opens over the first; the call is dropped.
				if (windowState != WindowState.None) {
						return;
				}
				AudioManager.Instance.PlaySE ("se_ok");
				selectFadeBackSprite.gameObject.SetActive (true);

				Hashtable hash = new Hashtable ();
				hash.Add ("from", 0f);
				hash.Add ("to", 1f);
				hash.Add ("time", POPUP_TIME / 2);
				hash.Add ("onupdate", "StageSelectFade");
				hash.Add ("easeType", iTween.EaseType.easeOutQuad);
				iTween.ValueTo (gameObject, hash);

				scrollObj.SetDisableFlg (true);
				windowState = WindowState.DialogWindow;
				dialogObj.GetComponent <ChallengeSelectDialog> ().SetText (str, lineSpace, TextAnchor.MiddleCenter);
				dialogObj.SetActive (true);
		}

		public void DialogClose ()
		{

				AudioManager.Instance.PlaySE ("se_ok");

				// The overlay fades to alpha 0 over a quarter second but stays active, whereas
				// closing the popup deactivates it.
				Hashtable hash = new Hashtable ();
				hash.Clear ();
				hash.Add ("from", 1f);
				hash.Add ("to", 0f);
				hash.Add ("time", POPCLOSE_TIME / 2);
				hash.Add ("onupdate", "StageSelectFade");
				iTween.ValueTo (gameObject, hash);
				windowState = WindowState.None;
				scrollObj.SetDisableFlg (false);
				dialogObj.SendMessage ("Close");
		}

		public void HelpOpen ()
		{
				if (windowState != WindowState.None) {
						return;
				}
				AudioManager.Instance.PlaySE ("se_ok");
				selectFadeBackSprite.gameObject.SetActive (true);

				Hashtable hash = new Hashtable ();
				hash.Add ("from", 0f);
				hash.Add ("to", 1f);
				hash.Add ("time", POPUP_TIME / 2);
				hash.Add ("onupdate", "StageSelectFade");
				hash.Add ("easeType", iTween.EaseType.easeOutQuad);
				iTween.ValueTo (gameObject, hash);
				windowState = WindowState.HelpWindow;
				helpObj.SetActive (true);

				scrollObj.SetDisableFlg (true);
		}

		public void HelpClose ()
		{
				AudioManager.Instance.PlaySE ("BackButton_2");

				Hashtable hash = new Hashtable ();
				hash.Clear ();
				hash.Add ("from", 1f);
				hash.Add ("to", 0f);
				hash.Add ("time", POPUP_TIME / 2);
				hash.Add ("onupdate", "StageSelectFade");
				iTween.ValueTo (gameObject, hash);
				windowState = WindowState.None;
				helpObj.SetActive (false);

				scrollObj.SetDisableFlg (false);
		}

		public void CommingSoonDown ()
		{
				DialogOpen ("また来てください", 1);
		}

		public void DebugOpen ()
		{
				AudioManager.Instance.PlaySE ("se_ok");
				debugObj.SetActive (true);
		}

		public void DebugClose ()
		{
				AudioManager.Instance.PlaySE ("se_ok");
				debugObj.SetActive (false);
		}

		public void ReleaseAreaAll ()
		{

				// Debug action: marks every area released, saves, and reloads the select scene so
				// each ChallengeLevel reruns Awake with the new flags.
				for (int i = 0; i < challengeList.Length; i++) {
						SaveLoad.data.stageData.areaReleaseFlag [i] = true;
				}
				SaveLoad.Save ();
				FadeManager.Instance.LoadLevel ("Select", 0.2f);
		}

		public void ReleaseArea ()
		{
				// Walks this area's slots, from nowLevelNo * StagePerArea up to the next area's
				// first slot, then also sets the flags of this area's buttons through AreaRelease.
				for (int i = (nowLevelNo * SaveLoad.StagePerArea); i < (nowLevelNo * SaveLoad.StagePerArea) + SaveLoad.StagePerArea; i++) {
						SaveLoad.data.stageData.stageClearFlag [stageNoList [i]] = true;
						Debug.Log ("Stage : " + stageNoList [i]);
				}
				challengeList [nowLevelNo].AreaRelease ();

				SaveLoad.Save ();
				FadeManager.Instance.LoadLevel ("Select", 0.2f);
		}

		public void InitAreaAll ()
		{
				//初回判定
				PlayerPrefs.SetInt (SAVE_ISFISST, 0);

				// Resets progress: help shows again on the next Init, the current area stays the
				// saved view, areas from index 1 lock again while area 0 stays open, and every
				// stage clear flag is cleared.
				PlayerPrefs.SetInt (SAVE_LEVEL_NO, nowLevelNo);
				//エリアが解放されているか判定用フラグ配列
				for (int i = 1; i < challengeList.Length; i++) {
						SaveLoad.data.stageData.areaReleaseFlag [i] = false;
				}
				//チャレンジステージのクリアフラグ配列
				for (int i = 0; i < SaveLoad.StageCount; i++) {
						SaveLoad.data.stageData.stageClearFlag [i] = false;
				}

				SaveLoad.Save ();
				FadeManager.Instance.LoadLevel ("Select", 0.2f);
		}

}
