/*
 * Each instance is one area of the challenge select screen. On Awake it counts the cleared stages
 * among its buttons, shows their stars, writes their stage numbers into shared slots and decides
 * whether the next area is due to unlock. ChallengeSelectManager reads isUnlock and clearCnt. When
 * an unlock is due, it calls UnlockArea on the next area's instance, which fades out the dim
 * cover, lifts the key and saves that area's release flag.
 */
using UnityEngine;
using System.Collections;

public class ChallengeLevel : MonoBehaviour
{
		const int STAGE_NUM = 9;
		public const int CLEAR_STAGE_NUM = 6;

		public GameObject releaseEffect;

		public GameObject[] challengeButton;
		public tk2dSprite backFadeSprite;
		public tk2dSprite[] lockSprite;

		public ChallengeSelectManager challengeSelectManager;
	
		public bool isUnlock;
		public int levelNo;
		public int clearCnt;

		public bool IsKeyDisplay;

		
		void Awake ()
		{
				isUnlock = false;
				for (int i = 0; i < challengeButton.Length; i++) {
						int stageNo = challengeButton [i].GetComponent<ThisStageNoSet> ().StageNo;
						// Slots are laid out nine per area: with levelNo 2 and button index 3,
						// slot is 3 + 2 * 9 = 21. Stage numbers are 1-based, so clear flags are
						// read at stageNo - 1.
						int slot = i + (levelNo * STAGE_NUM);
						//クリア本数をカウント
						if (SaveLoad.data.stageData.stageClearFlag [(stageNo - 1)]) {
								clearCnt++;
						}
						//セーブデータ格納
						SaveLoad.data.tempData.StageNumArray [slot] = stageNo;
						challengeSelectManager.stageNoList [slot] = stageNo;
						//クリアしたらスターのやつ表示
						Transform trans = challengeButton [i].transform.FindChild ("Challenge_Star");
						trans.gameObject.SetActive (SaveLoad.data.stageData.stageClearFlag [stageNo - 1]);
				}

				//開かれていないエリアでクリア数が
				if (clearCnt >= CLEAR_STAGE_NUM && levelNo != 8 && !SaveLoad.data.stageData.areaReleaseFlag [levelNo + 1]) {
						// Six or more clears mark the next area for unlocking, unless this is the
						// last area (levelNo 8) or the next area is already released; failing
						// that, a locked area other than the first gets the dim cover.
						isUnlock = true;
				} else if (levelNo != 0 && !SaveLoad.data.stageData.areaReleaseFlag [levelNo]) {
						backFadeSprite.gameObject.SetActive (true);
				}
		}

		public void UnlockArea ()
		{
				Debug.Log ("ここを現在呼ばれました");
				//鍵＋エフェクト作成
				Instantiate (releaseEffect, lockSprite [0].transform.position, Quaternion.identity);
				float DURATION = 2f;

				//黒フェード
				Hashtable hash = new Hashtable ();
				hash.Add ("from", 0.4f);
				hash.Add ("to", 0f);
				hash.Add ("time", DURATION);
				hash.Add ("onupdate", "BackFade");
				hash.Add ("easeType", iTween.EaseType.easeOutQuad);
				hash.Add ("oncomplete", "FadeEnd");
				iTween.ValueTo (gameObject, hash);
				hash.Clear ();

				//鍵が開く時の動き
				hash.Add ("position", lockSprite [1].transform.localPosition + new Vector3 (0, 1, 0));
				hash.Add ("easeType", iTween.EaseType.easeOutElastic);
				hash.Add ("time", 1f);
				hash.Add ("islocal", true);
				iTween.MoveTo (lockSprite [1].gameObject, hash);

				//開く時のSE
				AudioManager.Instance.PlaySE ("KeyUnLock");

				//解放フラグを立てる
				SaveLoad.data.stageData.areaReleaseFlag [levelNo] = true;
				SaveLoad.Save ();
		}

		public void LockImageMove ()
		{
				if (isUnlock) {
						return;
				}
				AudioManager.Instance.PlaySE ("KeyLock");
				GameObject target = lockSprite [0].transform.parent.gameObject;
				Hashtable hash = new Hashtable ();
				hash.Add ("z", 10);
				iTween.ShakeRotation (target, hash);
		}

		void BackFade (float value)
		{
				backFadeSprite.color = new Color (backFadeSprite.color.r, backFadeSprite.color.g, backFadeSprite.color.b, value);
		}

		public void AreaRelease ()
		{
				for (int i = 0; i < challengeButton.Length; i++) {
						int stageNo = challengeButton [i].GetComponent<ThisStageNoSet> ().StageNo;
						SaveLoad.data.stageData.stageClearFlag [stageNo - 1] = true;
				}
		}

		public void FadeEnd ()
		{
				backFadeSprite.gameObject.SetActive (false);
		}
}
