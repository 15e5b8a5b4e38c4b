/*
 * Runs one-pocket billiards as a state machine that advances one step per call to OnePocket.
 * GameState 0 places a ball and applies the point penalty after a foul, 1 judges each shot once
 * the cue ball has moved, and 3 credits a won rack and then either re-racks or ends the match.
 * Judging a shot first settles scores through WinPointScan. It then walks both holes and the
 * players with PointRepaymentPlayerSearch so that each PointBallGet with a ball debt returns
 * balls. Only after that does it play an animation and change the turn or record a foul. Step
 * counters and animation states hold progress across calls, and OnePocketReset rewinds the
 * per-shot ones before the next shot.
 */
using UnityEngine;

public class OnePocketRules : MonoBehaviour {
	public GameMaster GameMaster;

	public GameObject[] OnePocketStartPosObj = new GameObject[15];//コンストラクタ

	public bool[] BallPosSet = new bool[15];//ビリヤード用ルール進行用ステートコンストラクタ

	public GameObject[] PointCollider = new GameObject[4];//1～4Pファール確認用コンストラクタ

	public PointBallGet[] PointBallGet = new PointBallGet[4];//1～4Pポイント引継ぎボール数確認用コンストラクタ

	public GameObject[] HoleCollider = new GameObject[2];//穴の位置調整、プレイヤー割り振りコンストラクタ

	public GameObject WhiteBallDummy;

	public Vector3 DummyObjStartPosLog;



	/// <summary>
	/// GameState 0 places a ball after a foul, 1 judges shots and 3 handles a won rack;
	/// OnePocketFoul sends play back to 0.
	/// </summary>
	public int GameState;//ビリヤード用ルール進行用ステートコンストラクタ

	/// <summary>
	/// Recomputed on every OnePocket call as the number of players whose FoulCount is not 3; a
	/// value of 1 ends the rack.
	/// </summary>
	public int PenaltyCounter;//ビリヤード用ルール進行用ステートコンストラクタ

	/// <summary>
	/// True while waiting for the next shot. It is cleared once the cue ball is alive and moving,
	/// which lets judgment begin and lets OnePocketFoul count a foul.
	/// </summary>
	public bool JudgmentStopFlg = true;

	public bool[] Penalty = new bool[4];//ペナルティ参照用コンストラクタ



	private Vector3 whiteBallPosLog;//ビリヤード用ルール進行用変数コンストラクタ

	private Vector3 nineBallPosLog;

	/// <summary>
	/// Cleared when any object ball 1 to 15 reports a cushion hit during judgment; it stays true
	/// only if none did, which feeds the no-cushion foul check.
	/// </summary>
	public bool NonWallHit = true;//ビリヤード用ルール進行用コンストラクタ

	private int[] SimpleCalculationResults = new int[4];//ビリヤード用ルール進行用変数コンストラクタ

	/// <summary>
	/// Cursor for PointRepaymentPlayerSearch: -1 and -2 are the two hole colliders and 1 to 4 are
	/// players. It is set to -1 once per shot through InitialProcessing.
	/// </summary>
	private int Player = 1;//ビリヤード用ルール進行用ステートコンストラクタ

	private bool InitialProcessing = true;//ビリヤード用ルール進行用ステートコンストラクタ

	public int EventState;//ビリヤード用ルール進行用ステートコンストラクタ

	public RaycastHit HitPosObj;//タッチ方向取得用コンストラクタ

	public bool WhiteBallHit;//タッチ方向取得用コンストラクタ

	public GameObject arrow;//タッチ方向矢印コンストラクタ

	public GameObject LineManager;

	public GameObject OKButton;

	public DummyHit dummyHit;


	
	/// <summary>
	/// Lowest-numbered player without three fouls, because the descending loop in OnePocket assigns
	/// it last.
	/// </summary>
	public int NotPenaltyPlayerLog;

	public GameObject BallCollider;
	public bool BallGroundOKFlg;
	public int StateStep;
	public GameObject ActiveTrueBalls;
	public int BallStartPosState;

	public GameObject TouchManager;

	/// <summary>
	/// Set by WinPointScan so that scores are scanned once per shot before repayment and animations
	/// run.
	/// </summary>
	private bool PointCheckComplete;

	private int WinPlayer;
	private int RackAdditionState;
	private bool SearchCompleted;



	/// <summary>
	/// While true, OnePocket disables TouchManager so no input is taken during an animation.
	/// </summary>
	public bool ProductionFlg;
	public int PostProcessing;
	public int ProductionType;

	
	public MultipleAchAnim GameStartSprite;
	public int GameStartState;
	public int NormalReplacementState;
	public int ReplacementState;
	public MultipleAchAnim[] ReplacementSprite = new MultipleAchAnim[4];
	public MultipleAchAnim[] RackGetSprite = new MultipleAchAnim[4];
	public MultipleAchAnim[] GamesetSprite = new MultipleAchAnim[4];
	public MultipleAchAnim ContinuationSprite;
	public int ContinuationSpriteState;
	public MultipleAchAnim NoCushionSprite;
	public int NoCushionSpriteState;
	public MultipleAchAnim NoHitSprite;
	public int NoHitSpriteState;
	public MultipleAchAnim ScratchSprite;
	public int ScratchSpriteState;
	public int RackGetSpriteState;
	public int PlayerReplacement;
	public int GamesetSpriteState;

	
	// Use this for initialization
	void Start () {
		// Only game type 2 uses these rules. One point collider is enabled per player, indexes 0
		// to PlayerNumberPeople-1.
		if(GameMaster.GameTypeNumber == 2){
			for(int i = GameMaster.PlayerNumberPeople; i > 0; i--){
				PointCollider[i-1].SetActive(true);
			}
			ActiveTrueBalls.SetActive(true);
			BallStartPosState = 0;
			BallStartPos();
			DummyObjStartPosLog = WhiteBallDummy.transform.position;
		}
	}



	/// <summary>
	/// Most branches wait for a flag or an animation and return, so resolving a single shot spans
	/// many calls.
	/// </summary>
	public void OnePocket(){
		if(ProductionFlg){
			TouchManager.SetActive(false);
		}else{
			TouchManager.SetActive(true);
		}
		// Players with exactly three fouls are out: Penalty marks them and PenaltyCounter counts
		// the rest. The loop runs from the highest number down, so NotPenaltyPlayerLog ends as the
		// lowest remaining player; with 3 players and 2P out, it ends as 1.
		PenaltyCounter = GameMaster.PlayerNumberPeople;
		for(int i = GameMaster.PlayerNumberPeople; i > 0; i--){//プレイヤーの数だけ繰り返す
			if(GameMaster.FoulCount[i-1] == 3){
				Penalty[i-1] = true;//強制あがり
				PenaltyCounter--;
			}else{
				Penalty[i-1] = false;
				NotPenaltyPlayerLog = i;
			}
		}
		int WinPlayerLog = NotPenaltyPlayerLog;
		// A single remaining player wins the rack outright, whatever state the current shot is in.
		if(PenaltyCounter == 1){
				WinPlayer = WinPlayerLog;
				GameState = 3;
				Debug.Log("勝利処理");
				Debug.Log("NotPenaltyPlayer:"+WinPlayerLog);
		}
		// A penalized player's turn is skipped at once.
		if(Penalty[GameMaster.CurrentPlayer-1]){
			//交代処理
			PlayerSubstitution();
		}

		switch(GameState){
		case 0://ゲームスタート処理
			switch(EventState){
				case 0:
					switch(StateStep){
						// Puts the placement collider at start position index 8 and waits for
						// BallGroundOKFlg, which this class only ever sets to false.
						case 0:
							Debug.Log("二人以内処理実行");
							BallGroundOKFlg = false;
							BallCollider.transform.position = OnePocketStartPosObj[8].transform.position;
							BallCollider.SetActive(true);
							StateStep = 1;
						break;
						case 1:
							if(BallGroundOKFlg){
								switch(ReplacementState){
									case 0:
										// Foul penalty: the fouling player's first pocketed ball,
										// GetBall[0], is revived, stopped and placed at the
										// collider, and NotLifeObjNumberLog drops by one.
										if(PointBallGet[GameMaster.CurrentPlayer-1].point > 0){
											PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].GetComponent<BallManager>().StopBall = true;														 PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].GetComponent<BallManager>().LifeFlg = true;
											PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].rigidbody.velocity = new Vector3(0, 0, 0);						 PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].transform.position = BallCollider.transform.position;															PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].transform.rotation = Quaternion.Euler(270, 180, 0);
											GameMaster.NotLifeObjNumberLog--;
										}
										BallCollider.SetActive(false);
										// DownPoint runs before PlayerSubstitution so the point
										// comes off the fouling player; the sprite started next
										// belongs to the incoming player.
										PointBallGet[GameMaster.CurrentPlayer-1].DownPoint();
										PlayerSubstitution();
										ReplacementSprite[GameMaster.CurrentPlayer-1].Initialization();
										ReplacementState = 1;
										break;
									case 1:
										if(ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion){
											// If the cue ball was pocketed it is put back first,
											// and play resumes only once it is placed again.
											if(!GameMaster.BallObj[0].GetComponent<BallManager>().LifeFlg || WhiteBallDummy.activeSelf){
												GameMaster.WhiteBallRelocation();
											}else{
												Debug.Log("交代演出終了");
												OnePocketReset();
												GameState = 1;
												ProductionFlg = false;
											}
										}
										break;
								}
							}
						break;
					}
				break;

			}
		break;
		case 1://ゲーム進行処理
			// The shot counts as started once the cue ball is alive and no longer stopped; nothing
			// is judged before that.
			if(JudgmentStopFlg){
				if(!GameMaster.BallObj[0].GetComponent<BallManager>().StopBall && GameMaster.BallObj[0].GetComponent<BallManager>().LifeFlg){
					JudgmentStopFlg = false;
				}
			}
			if(GameMaster.ShotFlg && !GameMaster.ShotChanceFlg && !JudgmentStopFlg){//ショットフラグが立っており、ショットチャンスフラグが経っていない。かつ停止後の場合

				for(int i = 1; i <= 15; i++){
					if(GameMaster.BallObj[i].GetComponent<BallManager>().WallHitFlg){//ボール１～１５番のいずれかのクッション当たり判定フラグが立っている場合
						NonWallHit = false;
					}
				}
				
				// Checks run in the order scratch, no first hit, no cushion. Only a shot that
				// passes all three reaches the pocketed-ball test, so a scratch that also pockets
				// a ball is still a foul.
				if(!GameMaster.BallObj[0].GetComponent<BallManager>().LifeFlg){//ホワイトボールポケット(スクラッチファール)
					Debug.Log("白球ポケット");
					// Runs once per shot so the repayment search starts at the first hole.
					if(InitialProcessing){
						Player = -1;
						SearchCompleted = false;
						InitialProcessing = false;
					}
					// Each foul resolves in stages: scores are settled with the shooter lowered by
					// one, every ball debt is repaid, then the animation plays. Each stage spans
					// several calls.
					if(!PointCheckComplete){
						WinPointScan(true);
					}else if(PointCheckComplete == true){
						
						if(!SearchCompleted){
							GameMaster.ShotFlg = false;
							PointRepaymentPlayerSearch();
						}else{
							switch(ScratchSpriteState){
							case 0:
								ProductionFlg = true;
								ScratchSprite.Initialization();
								ScratchSpriteState = 1;
								break;
							case 1:
								if(ScratchSprite.ProcessingCompletion){
									BallCollider.GetComponent<BallSet>().InstallationMode = 0;
									int FoulType = 0;
									// FoulType 0 selects EventState 0, the ball-placement path of
									// GameState 0.
									OnePocketFoul(FoulType);
								}
								break;
							}

						}
					}
					
				}else if(!GameMaster.BallObj[0].GetComponent<BallManager>().FastHit){//ホワイトボールがファーストヒットしていない(ノーヒット1ポケットファール)
					Debug.Log("ノーヒット1ポケット");
					if(InitialProcessing){
						Player = -1;
						SearchCompleted = false;
						InitialProcessing = false;
					}
					if(!PointCheckComplete){
						WinPointScan(true);
					}else if(PointCheckComplete == true){
						
						if(!SearchCompleted){
							GameMaster.ShotFlg = false;
							PointRepaymentPlayerSearch();
						}else{
							switch(NoHitSpriteState){
							case 0:
								ProductionFlg = true;
								NoHitSprite.Initialization();
								NoHitSpriteState = 1;
								Debug.Log("NoHitSpriteState:"+NoHitSpriteState);
								break;
							case 1:
								if(NoHitSprite.ProcessingCompletion){
									Debug.Log("ノーヒットファール処理突入");
									BallCollider.GetComponent<BallSet>().InstallationMode = 0;
									int FoulType = 0;
									OnePocketFoul(FoulType);
								}
								break;
							}

						}
					}
					

				}else if(!GameMaster.LifeObj[0].GetComponent<BallManager>().WallHitFlg && NonWallHit){//ノークッション(ノークッション1ポケットファール)
					Debug.Log("ノークッション1ポケット");
					if(InitialProcessing){
						Player = -1;
						SearchCompleted = false;
						InitialProcessing = false;
					}
					if(!PointCheckComplete){
						WinPointScan(true);
					}else if(PointCheckComplete == true){
						
						if(!SearchCompleted){
							GameMaster.ShotFlg = false;
							PointRepaymentPlayerSearch();
						}else{
							switch(NoCushionSpriteState){
							case 0:
								ProductionFlg = true;
								NoCushionSprite.Initialization();
								NoCushionSpriteState = 1;
								break;
							case 1:
								if(NoCushionSprite.ProcessingCompletion){
									ProductionFlg = false;
									BallCollider.GetComponent<BallSet>().InstallationMode = 0;
									int FoulType = 0;
									OnePocketFoul(FoulType);
								}
								break;
							}
						}
						
					}

				}else if(GameMaster.PocketInFlg){//ナンバーボール入った場合(継続)
					Debug.Log("継続");
					// Pocketing keeps the turn: scores are scanned without the foul deduction, and
					// the shooter's foul count is cleared after the animation.
					if(!PointCheckComplete){
						WinPointScan(false);
					}else if(PointCheckComplete == true){

						switch(ContinuationSpriteState){
						case 0:
							ProductionFlg = true;
							ContinuationSprite.Initialization();
							ContinuationSpriteState = 1;
							break;
						case 1:
							if(ContinuationSprite.ProcessingCompletion){
								ProductionFlg = false;
								GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
								OnePocketReset();
							}
							break;
						}

					}

				}else{//それ以外なら交代
					Debug.Log("交代処理");
					if(InitialProcessing){
						Player = -1;
						SearchCompleted = false;
						InitialProcessing = false;
					}
					Debug.Log("Player:"+Player);

					if(!PointCheckComplete){
						WinPointScan(true);
					}else if(PointCheckComplete == true){
						
						if(!SearchCompleted){
							GameMaster.ShotFlg = false;
							PointRepaymentPlayerSearch();
						}else{

							switch(NormalReplacementState){
							case 0:
								ProductionFlg = true;
								// A legal miss clears the shooter's foul count before passing the
								// turn, so only fouls without a legal shot in between add up to
								// three.
								GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
								PlayerSubstitution();
								// Called after PlayerSubstitution, so the incoming player's sprite
								// is shown.
								ReplacementSprite[GameMaster.CurrentPlayer-1].Initialization();
								NormalReplacementState = 1;
								break;
							case 1:
								if(ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion){
									ProductionFlg = false;
									OnePocketReset();
								}
								break;
							}
						}
					}

				}
				
			}
		break;
		case 3://勝利処理
			// Case 0 runs once per won rack: it resets the cue ball and adds the win. Case 1 then
			// decides between ending the match and starting a new rack.
			switch(RackAdditionState){
				case 0:
					GameMaster.WhiteBallPlacementQuickReset();
					GameMaster.RackCount[WinPlayer-1]++;
					RackAdditionState = 1;
				break;
				case 1:
					// Reaching ThisRack wins the match; with ThisRack 3, the third rack won ends
					// it.
					if(GameMaster.RackCount[WinPlayer-1] >= GameMaster.ThisRack){
							Debug.Log("勝利");
						switch(GamesetSpriteState){
						case 0:
							GamesetSprite[WinPlayer-1].Initialization();
							GamesetSpriteState = 1;
							break;
						case 1:
							if(GamesetSprite[WinPlayer-1].ProcessingCompletion){
								// Removes the object named Mode, then loads the Title scene.
								Destroy(GameObject.Find("Mode"));
								Application.LoadLevel("Title");
							}
							break;
						}
						

					}else{
					
						switch(RackGetSpriteState){
						case 0:
							ProductionFlg = true;
							RackGetSprite[WinPlayer-1].Initialization();
							RackGetSpriteState = 1;
							break;
						case 1:
							if(RackGetSprite[WinPlayer-1].ProcessingCompletion){
								switch(PlayerReplacement){
								case 0:
									// New rack: all four scoring objects are cleared regardless of
									// player count, foul counts are zeroed, 1P starts and the
									// balls are re-racked.
									for(int i = 4; i > 0; i--){
										PointBallGet[i-1].VariableReset();
										Debug.Log("Length:"+i);
									}
									GameMaster.FoulCount = new int[4];
									GameMaster.CurrentPlayer = 1;
									BallStartPos();
									
									ReplacementSprite[0].Initialization();
									PlayerReplacement = 1;
									break;
								case 1:
									if(ReplacementSprite[0].ProcessingCompletion){
										ProductionFlg = false;
										GameState = 1;
										OnePocketReset();
									}
									break;
								}
							}
							break;
						}
					}
				break;
			}
		break;
		}
	}

	public void BallStartPos(){
		//ビリヤードのボールのスタート位置決め
		for(int i = 15; i > 0; i--){//ボールの数だけ繰り返す
			// Every object ball is revived and stopped before it is moved.
			GameMaster.BallObj[i].GetComponent<BallManager>().StopBall = true;
			GameMaster.BallObj[i].GetComponent<BallManager>().LifeFlg = true;
			GameMaster.BallObj[i].rigidbody.velocity = new Vector3(0, 0, 0);//速度を0にする
		}
		// The cue ball goes to a random spot: x from -300 to 300, y 20, and z an integer drawn
		// between -361 and -660.
		GameMaster.BallObj[0].transform.position = new Vector3(Random.Range(-300f, 300f), 20, Random.Range(-361, -660));//白球位置指定
		int n = 15;
		// Rejection sampling: a slot from 1 to 15 is drawn until an unused one turns up, so every
		// ball gets a distinct slot. The loop ends after 15 placements, and the last balls may
		// need many draws.
		while(n > 0){
			int Pos = Random.Range(1, 16);//1～15ランダム数生成
			if(!(BallPosSet[Pos-1])){//該当位置が使用されていない場合
				GameMaster.BallObj[n].transform.position = OnePocketStartPosObj[Pos-1].transform.position;//スタート位置決定
				GameMaster.BallObj[n].transform.rotation = Quaternion.Euler(270, 180, 0);//向き調整(ランダム向きすると狂う可能性)
				n--;//カウントダウン
				BallPosSet[Pos-1] = true;//繰り返しチェック
			}
		}
		// Cleared so the next call starts with every slot free.
		BallPosSet = new bool[15];//繰り返しチェックリセット
	}

	/// <summary>
	/// Cycles 1, 2 … N and back to 1; with 3 players, 3 becomes 1. A CurrentPlayer above
	/// PlayerNumberPeople is left unchanged.
	/// </summary>
	public void PlayerSubstitution(){
		if(GameMaster.CurrentPlayer < GameMaster.PlayerNumberPeople){
			GameMaster.CurrentPlayer++;
		}else if(GameMaster.CurrentPlayer == GameMaster.PlayerNumberPeople){
				GameMaster.CurrentPlayer = 1;
		}
	}

	/// <summary>
	/// Rewinds the per-shot flags and step counters so the next shot is judged from scratch;
	/// ShotChanceFlg allows shooting again.
	/// </summary>
	public void OnePocketReset(){
		JudgmentStopFlg = true;//全ボール停止チェックフラグを立てる
		for(int i = 0; i <= 15; i++){//ボールの数だけ繰り返す
			GameMaster.BallObj[i].GetComponent<BallManager>().WallHitFlg = false;//ボールの当たり判定フラグを下げる
		}
		GameMaster.BallObj[0].GetComponent<BallManager>().FastHit = false;//白球ファーストヒットフラグを下げる
		StateStep = 0;
		InitialProcessing = true;
		NonWallHit = true;//ノークッションフラグを上げる
		GameMaster.LifeObj[0].GetComponent<BallManager>().YoungNumberObjHit = false;//ノーヒットフラグを下げる
		GameMaster.PocketInFlg = false;
		GameMaster.YoungNumberObjNameLogHit = false;
		GameMaster.ShotChanceFlg = true;//ショットチャンスフラグを立てる
		PointCheckComplete = false;
		RackAdditionState = 0;
		NoHitSpriteState = 0;
		NoCushionSpriteState = 0;
		NormalReplacementState = 0;
		ContinuationSpriteState = 0;
		ReplacementState = 0;//交代演出リプレイスステートステートリセット
		ScratchSpriteState = 0;
		RackGetSpriteState = 0;
		PlayerReplacement = 0;
	}

	

	/// <summary>
	/// Stays on a target while it still flags BallRelocation, setting LiquidationTrigger so that
	/// its PointBallGet returns a ball, and moves on only once the flag clears. The order is hole
	/// 0, hole 1, then players 1 to 4, whose checks pass straight through with 3 or more players.
	/// At least six calls are needed before SearchCompleted is set.
	/// </summary>
	public void PointRepaymentPlayerSearch(){
		switch(Player){
			case -1:
				if(HoleCollider[0].GetComponent<PointBallGet>().BallRelocation){
					HoleCollider[0].GetComponent<PointBallGet>().LiquidationTrigger = true;
				}else{
					Player = -2;
				}
			break;
			case -2:
				if(HoleCollider[1].GetComponent<PointBallGet>().BallRelocation){
					HoleCollider[1].GetComponent<PointBallGet>().LiquidationTrigger = true;
				}else{
					Player = 1;
				}
			break;
			case 1:
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3){
					PointBallGet[Player-1].LiquidationTrigger = true;
				}else{
					Player = 2;
				}
			break;
			case 2:
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3){
					PointBallGet[Player-1].LiquidationTrigger = true;
				}else{
					Player = 3;
				}
			break;
			case 3:
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3){
					PointBallGet[Player-1].LiquidationTrigger = true;
				}else{
					Player = 4;
				}
			break;
			case 4:
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3){
					PointBallGet[Player-1].LiquidationTrigger = true;
				}else{
					SearchCompleted = true;
				}
				break;
			}
	}

	/// <summary>
	/// Only the current player's count rises, and only while a shot is under judgment
	/// (JudgmentStopFlg false).
	/// </summary>
	public void OnePocketFoul(int FoulType){
		if(!JudgmentStopFlg){
			for(int i = 1; i <= 4; i++){
				if(i == GameMaster.CurrentPlayer){
					GameMaster.FoulCount[i-1]++;
				}
			}
		}
		switch(FoulType){
			case 0:
				EventState = 0;
				GameState = 0;
				break;
			case 1:
				EventState = 1;
				GameState = 0;
				break;
			}
	}

	/// <summary>
	/// Copies each point, takes one off the current player on a foul, and declares a win for any
	/// player at 8 or more; 2P holding 8 who fouls is scored 7 and does not win. If several players
	/// reach 8, the loop keeps the highest-numbered one. PointCheckComplete is always set by the
	/// end.
	/// </summary>
	public void WinPointScan(bool Foul){
		for(int i = 1;i <= 4; i++){
			SimpleCalculationResults[i-1] = PointBallGet[i-1].point;
		}
		if(Foul){
			for(int i = 1; i <= 4; i++){
				if(GameMaster.CurrentPlayer == i){
					SimpleCalculationResults[i-1] = SimpleCalculationResults[i-1] - 1;
				}
			}
		}
		for(int i = 1; i <= 4; i++){
			if(SimpleCalculationResults[i-1] >= 8){
				WinPlayer = i;
				GameState = 3;
				Debug.Log(i + "P勝利!!");
			}
			if(i == 4){
				PointCheckComplete = true;
			}
		}
	}

}
