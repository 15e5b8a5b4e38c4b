/*
 * Judges the outcome of each shot and ends play by writing State.clear or State.exit into
 * ChallengeProduction.GameState. Start counts red balls or takes RedBallSpecifiedNumber, snapshots
 * ball positions and records the white ball's start. Update stops once a result is set. Otherwise
 * it arms judging when a launch is detected, fails at once on a black ball hit, a lost white ball
 * or, in pocket mode, a ball in a disallowed pocket, and calls Judgement after the shot. Judgement
 * takes two frames: state 0 tallies pocketed red balls, and state 1 applies the JudgeType rule.
 * The rule ends in ReShot while shots remain, otherwise in clear or failure. Other scripts call
 * DedBallSet as balls drop, to enforce DedBallOrder.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeRules : MonoBehaviour
{
	public ChallengeMaster ChallengeMaster;		//ステージマスタースクリプト

	public int MaxShotNumber = 1;				//最大ショット数
	public bool PositionReset = false;       	//白球のポジション再センタライズフラグ

	/// <summary>
	/// Compared against Ruler.JudgeType values: Over, Just, SelectPoketIn and BallInOrder.
	/// </summary>
	public int JudgeType = 0;                	//0:指定個数以上 1:指定個数のみ 4:指定ポケットに指定個数 5:指定した順番

	public int RedBallSpecifiedNumber = 1;	  	//指定個数
	public int SelectPoketNum = -1;           	//指定ポケットナンバー


	public bool PocketInSpecifiedNumber = false;//指定ポケットに一番人で限定するかのフラグ
	/// <summary>
	/// DedBallSet indexes this list with OrderBallNum, and Judgement compares it element by element
	/// with DedBallOrderBall.
	/// </summary>
	public List<GameObject> DedBallOrder;		//指定した玉を指定したポケットに落とした順番に落とさないといけない時のポケットイン順のため用変数
	private Vector3 WhiteBallStartPos;		  	//白球開始位置

	public BallTouchManager BallTouchManager;	//タッチマネージャースクリプト

	/// <summary>
	/// True while waiting for a launch. Update clears it once a launch is detected, and ReShot sets
	/// it again.
	/// </summary>
	public bool JudgmentStopFlg = true;			//判定初回だけ行うためのフラグ
	private bool StadiumOutside = false;		//玉がステージ外にハマったかどうかの確認用

	private int RedBallCnt = 0;					//玉の数格納用
	private int DeadRedBallCnt = 0;			    //入った玉の数格納用

	public ChallengeProduction ChallengeProduction;					//チャレンジプロダクションスクリプト
	public Vector3[] BallCoordinate;								//画面内の玉の数だけ初期配置を格納する配列


	public ResultFade ReseFade;										//リセットフェードスクリプト

	/// <summary>
	/// 0 tallies, 1 decides, and 2 means judging is done. State 2 also exempts the white ball and
	/// wrong-pocket checks in Update.
	/// </summary>
	public int JudgementState = 0;									//判定用ステート

	/// <summary>
	/// Once Reset sets this, Judgement is no longer called before the scene reloads.
	/// </summary>
	public bool ResetRun = false;									//リセットの色変え行っていいかどうか用フラグ


	int SelectPoketInBallNum = 0;									//指定ポケットインカウント格納用


	public List<GameObject> DedBallOrderBall;						//パラメータで設定された落としていいポケットに落ちた玉の格納配列
	public OrederBallEffect OrderEffect;							//玉の順番表示エフェクトスクリプト
	int OrderBallNum=0;												//玉の順番用
	//-------------------------------------------------------
	// 開始時処理
	//-------------------------------------------------------
	void Start () 
	{
		bool fa = false;	//falseフラグ用
		bool tr = true;		//trueフラグ用
		// Same length and order as BallObj, holding each ball's position when this script first
		// starts.
		BallCoordinate = new Vector3[ChallengeMaster.BallObj.Count];					//ステージマスタースクリプトから玉の配置を持ってくる
		ChallengeMaster.BlackBallHit = false;											//黒球に触れたらゲームオーバーフラグ

		//初期配置を配列に格納
		for (int i = 0; i < ChallengeMaster.BallObj.Count; ++i) {
			//現在設置されてる玉だけを格納（他のゲームオブジェクトは格納しない）
			BallCoordinate[i] = this.ChallengeMaster.BallObj[i].transform.position;
		}
									
		// In the default case, counts BallObj entries whose name equals RedBall's name. For
		// example, 3 red balls plus the white and black balls give 3.
		if (PocketInSpecifiedNumber == fa) { 											//判定タイプデフォルトの設定
			foreach (GameObject Obj in ChallengeMaster.BallObj) {
				//--------------------------------------------------
				//指定ポケットに入る玉が最初に入らなければいけない人数が指定されてない時
				//--------------------------------------------------
				if (Obj.name == ChallengeMaster.RedBall.name) {
					RedBallCnt++;	//赤玉の数を格納する
				}
			}
		}else if(PocketInSpecifiedNumber==tr){											//判定タイプ指定人数設定
			//-------------------------------------------------
			//指定ポケットに入る玉が最初に入らなければいけない人数が指定されている時
			//-------------------------------------------------
			RedBallCnt = RedBallSpecifiedNumber;										//指定人数を格納する
		}

		// BallObj[0] is treated as the white ball, the same index as BallManager[0] checked in
		// Update. ReShot puts the ball back here.
		WhiteBallStartPos = ChallengeMaster.BallObj[0].transform.position;				//指定人数に関わらず順番に玉を入れるかどうかの判定用に白球の初期配置を格納する						
	}
	
	//-------------------------------------------------------
	// 更新処理
	//-------------------------------------------------------
	void Update () 
	{
		// While RetryButtonOn is true, no checks run at all.
		if (!ChallengeMaster.RetryButtonOn) {								//リトライがなければ判定実行
			// Returning once a result exists keeps later checks from overwriting clear with
			// failure, or the reverse.
			switch (ChallengeProduction.GameState) {
			case ChallengeProduction.State.clear:
			case ChallengeProduction.State.exit:
				return;
			}
			
			// Fires on the launch frame, before ShotFlg is true. Clearing JudgmentStopFlg makes it
			// fire only once per shot.
			if (JudgmentStopFlg && !ChallengeMaster.ShotFlg && ChallengeMaster.BallTouchManager.RealLaunchTiming) {
				//------------------------------
				//発射した時に判定をアクティブに
				//------------------------------
				JudgementState = 0;			//ステートを０にする	
				JudgmentStopFlg = false;	//もう一度判定実行しないように非アクティブに
			}
			
			// Checked on every frame, so a black ball hit fails the challenge before the shot is
			// judged.
			switch (ChallengeMaster.BlackBallHit) {
			case false:
				break;
			case true:															//黒球に触れていたら
				ChallengeProduction.TouchManager.SetActive (false);				//タッチマネージャーOFF
				ChallengeProduction.GameState=ChallengeProduction.State.exit;								//失敗に
				Debug.Log("黒球に触れてしまった!!ゲームオーバー");
				break;
			}
			
			if (!ChallengeMaster.BallManager [0].LifeFlg&&JudgementState!=2) {	//ゲーム開始時は0番目の玉はtrueだが、ゲーム開始後にfalseになるとファールが確定＝＞ゲームオーバー
				ChallengeProduction.TouchManager.SetActive (false);				//タッチマネージャーOFF
				ChallengeProduction.GameState=ChallengeProduction.State.exit;								//失敗に
				Debug.Log("白球が落ちてしまった!!ゲームオーバー");
			}

			// In pocket mode, any non-white ball that drops without SelectPoketInFlag fails the
			// challenge immediately.
			if(JudgeType==(int)Ruler.JudgeType.SelectPoketIn){														//指定したポケットに指定個数以上の玉を落とさないといけない時
				for(int i=1;i<ChallengeMaster.BallManager.Count;++i){				//１番目以降の玉から判定
					if(!ChallengeMaster.BallManager[i].LifeFlg&&JudgementState!=2&&!ChallengeMaster.BallManager[i].SelectPoketInFlag){	//落としていいポケットインの玉にいれていないかどうか
						//指定したポケット以外に玉が入っていれば失敗
						ChallengeProduction.TouchManager.SetActive (false);			//タッチマネージャーOFF
						ChallengeProduction.GameState=ChallengeProduction.State.exit;							//失敗に
						Debug.Log("違うポケットに落ちてしまった!!ゲームオーバー");
					}
				}
			}

			//--------------------------------------------------------
			//ゲームオーバーにしていなければ判定
			//--------------------------------------------------------
			if (ChallengeMaster.ShotFlg && !ChallengeMaster.ShotChanceFlg&& !JudgmentStopFlg && !ResetRun) {		//撃ったなら判定ステップ＝＞判定ステートなら判定かリセットの確認
				Judgement();		//判定実行
			}
		}
	}
	
	//-------------------------------------------------------
	//落とされるべき玉が入ったかどうかの判定 -> ステージマネージャー、ボールタッチマネージャーから呼ばれる
	//-------------------------------------------------------
	public void DedBallSet(GameObject Obj){
		// A match stores the ball and advances OrderBallNum, and a mismatch fails at once. ReShot
		// resets neither OrderBallNum nor DedBallOrderBall, so order progress carries across
		// shots.
		if (Obj == DedBallOrder [OrderBallNum]) {
			DedBallOrderBall.Add (Obj);										//配列に格納
			OrderBallNum++;													//格納したので玉の数を加算
		} else {		//ポケットに入った玉の順番が違ったら
			ChallengeProduction.TouchManager.SetActive (false);				//タッチマネージャーOFF
			ChallengeProduction.GameState=ChallengeProduction.State.exit;								//失敗に
			Debug.Log("順番に落ちなかった!!ゲームオーバー");
		}
	}

	//-------------------------------------------------------
	//判定
	//-------------------------------------------------------
	public void Judgement()
	{
		int SelectedStageTemp;											//ステージ判定取得用変数

		SelectedStageTemp =SaveLoad.data.tempData.selectedStage;		//ステージ判定取得用変数

		switch (JudgementState) {										//ステートが０なら判定作成
		case 0:
			// Only balls named like RedBall are counted. legalPocketIn adds to DeadRedBallCnt, and
			// illegalPocketIn sets StadiumOutside, which ReShot does not clear.
			for(int i = 0; i < ChallengeMaster.BallObj.Count; ++i) {								//玉の数だけループして玉の状態を判定
				if(ChallengeMaster.BallObj[i].name == ChallengeMaster.RedBall.name)					//玉の名前が指定色の玉と同じなら
				{
					if(ChallengeMaster.BallManager[i].legalPocketIn) {								//正常に入ったら入った個数を格納
						DeadRedBallCnt ++;														
					}
					else if(ChallengeMaster.BallManager[i].illegalPocketIn) {						//ステージ外にハマったら
						StadiumOutside = true;														//ハマったフラグを作成
					}
					if(ChallengeMaster.BallManager[i].SelectPoketIn) {								//指定したポケットインなら
						SelectPoketInBallNum++;														//指定ポケットにいれた数を格納
					}
				}
			}

			Debug.Log("DedBall" + DeadRedBallCnt+"指定ポケットイン" + SelectPoketInBallNum);
			JudgementState = 1;																		//判定実行へ
			break;
		case 1:																						//判定実行
			// Sets failure; judging continues, but a passing rule below cannot turn it into clear.
			if(StadiumOutside) {																	//ステージ外にハマっていれば失敗
				ChallengeProduction.TouchManager.SetActive (false);									//画面タッチ不可
				ChallengeProduction.GameState=ChallengeProduction.State.exit;													//ゲームオーバーへ変更
				Debug.Log("全て落とせなかった（ゲームオーバー）");
			}

			// Set to true when the rule is satisfied. The block at the end then turns true into
			// clear, provided StadiumOutside is false.
			bool GameOver=false;																	//ゲームオーバーフラグ

			switch (JudgeType) {																	//判定タイプでの分岐
			case (int)Ruler.JudgeType.Over:								    												//0:指定個数以上
				Debug.Log("ルール00:決められた個数以上赤玉を入れろの判定中");
				Debug.Log(RedBallSpecifiedNumber + "個以上落とす" + DeadRedBallCnt + "個落とした");
				// For example, with 2 required, 3 pocketed passes. With 1 pocketed, MaxShotNumber
				// 3 and ShotNumber 1, ReShot runs instead of failure.
				if( DeadRedBallCnt>=RedBallSpecifiedNumber ){										//指定した数以上の玉が入っていればチェック
					GameOver = true;
				}
				if(MaxShotNumber>ChallengeMaster.BallTouchManager.ShotNumber&&DeadRedBallCnt<RedBallSpecifiedNumber) {	//指定した数以上の玉が入っていなければ再度ショットするか判定
					ReShot();																		//再ショットチェック
					return;
				}
				break;
			case (int)Ruler.JudgeType.Just:																					//1:指定個数のみ
				Debug.Log("ルール01:決められた個数赤玉を入れろの判定中");
				Debug.Log(RedBallSpecifiedNumber + "個だけ落とす" + DeadRedBallCnt + "個落とした");
				// Only an exact count passes. Too few with shots left triggers ReShot, while too
				// many goes straight to failure.
				if( DeadRedBallCnt==RedBallSpecifiedNumber ){										//指定した数のみの玉が入っていればチェック
					GameOver = true;
				}
				if(MaxShotNumber>ChallengeMaster.BallTouchManager.ShotNumber&&DeadRedBallCnt<RedBallSpecifiedNumber) {	//指定した数のみの玉が入っていなければ再度ショットするか判定
					ReShot();																		//再ショットチェック
					return;
				}
				break;
			case (int)Ruler.JudgeType.SelectPoketIn:
				Debug.Log("ルール04:決められたポケットに赤玉を入れろの判定中");					//4:指定したポケットに指定個数以上
				// If any pocketed red ball is outside the chosen pocket, GameOver stays false and
				// the shot fails.
				if(DeadRedBallCnt != SelectPoketInBallNum){										//落とす玉全てが指定ポケットに入っていなければ失敗
					break;
				}
				if(SelectPoketInBallNum==RedBallSpecifiedNumber)
				{																					//指定ポケットに入った個数と指定個数が同じであればチェック
					GameOver = true;	
				}
				if(MaxShotNumber>ChallengeMaster.BallTouchManager.ShotNumber&&SelectPoketInBallNum<RedBallSpecifiedNumber) {//指定した数の玉を指定ポケットに入れられていなければ再度ショットするか判定
					ReShot(); 																		//再ショットチェック
					return;
				}
				
				break;
			case (int)Ruler.JudgeType.BallInOrder:
				Debug.Log("ルール05:決められた順にポケットに赤玉を入れろの判定中");					//5:指定した順番にポケットイン
				int OrderCnt = 0;
				// For example, with DedBallOrder [A,B,C] and recorded [A,B], OrderCnt is 2. One
				// ball remains, so the effect anchors on C, and ReShot follows if shots remain.
				// With [A] recorded, the effect anchors on B and C.
				for(int i=0;i<DedBallOrderBall.Count;++i){
					if(DedBallOrder[i]==DedBallOrderBall[i]){	//順番通りに玉が入っていたら
						OrderCnt++;								//通過数を記録
					}else{										//順番通りに入らなかった時
						OrderCnt=-1;							//-1は順番が違う玉が先に落ちちゃたことの表示
						Debug.Log("違う玉が先に落ちました");
					}
				}
					
				if(OrderCnt==DedBallOrder.Count){				//順番通りに落ちていたら
					GameOver = true;							//ゴールを有効に
				}
				if(OrderCnt!=-1){								//追加判定用
					// Number of balls still to drop in order. When it is 0, all of them have
					// dropped and the order effect is turned off.
					switch(DedBallOrder.Count-OrderCnt){
					case 0 :									//追加判定時のエフェクト表示処理
						OrderEffect.ActiveChenge(false);
					break;
					case 1 :
						OrderEffect.SetAnchor(0,DedBallOrder[OrderCnt]);
						OrderEffect.CheckOut(1);
					break;
					default :
						OrderEffect.SetAnchor(0,DedBallOrder[OrderCnt]);
						OrderEffect.SetAnchor(1,DedBallOrder[OrderCnt+1]);
					break;
					}

					if( MaxShotNumber>ChallengeMaster.BallTouchManager.ShotNumber&&OrderCnt<DedBallOrder.Count){	//ショットチャンスが残っていてまだ全て落ちていない時は追加判定を実行
							ReShot();								//ReShot実行
							return;									//Returnを付けないと次の判定が処理されて失敗になってしまう
					}
				}
				break;
			}

			if(GameOver&&!StadiumOutside){															//ゲームオーバーフラグがtrueならクリア
				ChallengeProduction.TouchManager.SetActive (false);
				ChallengeProduction.GameState=ChallengeProduction.State.clear;													//クリア処理にして									
					
				// selectedStage is 1-based, so stage 1 writes index 0. The save happens
				// immediately.
				int stageIndex = SaveLoad.data.tempData.selectedStage-1;								//クリア記録用セーブデータへ
				SaveLoad.data.stageData.stageClearFlag[stageIndex]=true;
				SaveLoad.Save ();
				Debug.Log("全て落とせた(クリア)");		
			}else{																					//そうでないならゲームオーバー
				ChallengeProduction.TouchManager.SetActive (false);
				ChallengeProduction.GameState=ChallengeProduction.State.exit;													//失敗処理にして
				Debug.Log("全て落とせなかった（ゲームオーバー）");
			}

			// Stops further steps. Update would also return on the next frame because GameState is
			// now 5 or 6.
			JudgementState=2;																		//判定停止状態に
			break;
		}
	}

	//------------------------------------------
	//再ショット処理
	//------------------------------------------
	public void ReShot(){
		Debug.Log ("ChallengeRules:ReShot()");
		// Cleared so that Update arms judging again only on the next real launch.
		ChallengeMaster.BallTouchManager.RealLaunchTiming = false;							//外の早打ち用変数を判定用変数にいれてるので初期化判定開始の際にはfalseに
		if(PositionReset){																	//ポジションリセットフラグがtrueならオリジナルポジションにセット
			// Velocities are zeroed before the move, so the ball does not keep rolling from its
			// restored position.
			ChallengeMaster.BallObj[ 0 ].rigidbody.velocity = Vector3.zero;
			ChallengeMaster.BallObj[ 0 ].rigidbody.angularVelocity = Vector3.zero;
			ChallengeMaster.BallObj[ 0 ].transform.position = WhiteBallStartPos;
		}

		JudgementState=0;
		// The tallies restart from zero because state 0 recounts every ball's flags.
		DeadRedBallCnt=0;														//ゴールに入った赤玉数リセット
		SelectPoketInBallNum=0;													//指定ポケットに入った玉をリセット
		JudgmentStopFlg=true;													//再度判定をONに
		ChallengeMaster.ShotChanceFlg =true;									//ChallengeMasterにショットチャンスが来たことを知らせる
	}

	//------------------------------------------
	//リセット
	//------------------------------------------
	public void Reset(){															//リセットボタンを押したら
		Debug.Log ("ChallengeRules:Reset()");
		// ResetRun stops Judgement, and productionSkip makes the reloaded ChallengeProduction go
		// from state 1 straight to play, skipping the intro.
		ResetRun = true;															//リセット実行フラグでScriptを非アクティブに
		SaveLoad.data.tempData.productionSkip = true;								//プロダクションスキップさせる
		Application.LoadLevel("challenge");											//シーン再ロード
	}
}
