/*
 * Decides when every ball of a shot has come to rest. While ShotFlg is false, each frame checks
 * every ball's StopFlag. Once all have stayed stopped for longer than stopInterval, it sets
 * ShotFlg and wakes every rigidbody. The BallManager list is built in Start from BallObj, so
 * BallObj must be assigned before then. It also reloads the scene for a retry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//　レッドチャレンジモードのマスタ。
//	各レッドボールの管理、ターンの管理、ルールの管理等などをする。
public class ChallengeMaster : MonoBehaviour
{
	public bool ChallengeMode;
	public bool ShotFlg;
	public BallTouchManager BallTouchManager;
	public int ShotNumber;
	public bool BlackBallHit;
	//ボール格納リスト
	public List<GameObject> BallObj = new List<GameObject> ();
	public List<BallManager> BallManager = new List<BallManager> ();
	public GameObject RedBall;
	public GameObject BlackBall;
	public GameObject blueBall;
	public GameObject arrow;
	public GameObject GuidLine;
	public bool ShotChanceFlg = true;
	private float cnt;
	public float stopInterval;
	//ボール初期化についての管理
	public bool RetryButtonOn;

	void Start ()
	{
		foreach (GameObject ballObj in BallObj) {
			BallManager.Add (ballObj.GetComponent<BallManager> ());
		}
		ShotNumber = 0;
	}

	void Update ()
	{
		if (ShotFlg == false) {
			TimingSearch ();
		}
	}

	//　ボールが停止しきったか判断し停止した場合攻撃不可にする処理
	public void TimingSearch ()
	{
		bool StopFunctionFlag = true;						//　停止しきったかの判定
		foreach (var Ball in BallManager) {
			if (!Ball.GetComponent<BallManager> ().StopFlag) {
				StopFunctionFlag = false;							//　停止しきってなかった場合フラグを折る。
				break;
			}
		}
		if (StopFunctionFlag) {
			// The timer only runs while every ball is stopped, and any moving ball resets it to 0,
			// so with stopInterval 0.5 the balls must stay still for over half a second in a row.
			cnt += Time.deltaTime;

			//遊びを入れない限りは速攻で終わる
			if (cnt > stopInterval) {
				cnt = 0;
				ShotFlg = true;
				foreach (GameObject Ball in BallObj) {
					Ball.rigidbody.WakeUp ();
				}

				Debug.Log ("AllBallStop");
			}
		} else {
			if (ShotChanceFlg) {
				ShotChanceFlg = false;
			}
			ShotFlg = false;
			cnt = 0;
		}
	}

	//　挑戦モードのリトライ処理
	public void ChallengeAgain ()
	{
		//リトライボタンを押したらプロダクションを短縮するようにする
		RetryButtonOn = true;

		try {
			AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, false);
			AdManager.Instance.ShowRectangle (false);
		} catch {
			Debug.Log ("アイモバイルマネージャーがありません");
		}

		AudioManager.Instance.PlaySE ("se_ok");
		// Tells the reloaded scene to shorten its production.
		SaveLoad.data.tempData.productionSkip = true;
		FadeManager.Instance.LoadLevel (Application.loadedLevelName, 0.5f);
	}

	void DebugButtonDown ()
	{
		StartCoroutine ("AllRedballFall");
	}

	IEnumerator AllRedballFall ()
	{
		foreach (var Obj in BallObj) {
			if (Obj.name == RedBall.name) {
				Obj.transform.position = new Vector3
					(342, 34, 680);
				yield return new WaitForSeconds (0.5f);
			}
		}
	}
}
