/*
 * Runs the rules of an eight-ball game as a state machine driven by repeated calls to EightBall,
 * which dispatches on GameState: 0 re-spots balls after a foul, 1 judges a finished shot, 3 plays
 * the game-set animation, and 4 plays the start or player-change animation. TurnJudgement runs
 * once after all balls stop and hands off to one coroutine (ChangePlayer, ContinuationPlayer,
 * NoHit, NoWallHit, WhiteBallDed, PenaltyWindow) or to NineBallRack. Each coroutine plays a
 * MultipleAchAnim by calling Initialization and then polling ProcessingCompletion each frame,
 * keeping ProductionFlg true meanwhile so EightBall disables TouchManager. Fouls run NoHit,
 * NoWallHit or WhiteBallDed, then DedDisply, then NineBallFoul, which calls NineBallReset and
 * PlayerSubstitution. Most state lives in public flags here and in GameMaster, and NineBallReset
 * clears the per-shot part of it before the next shot.
 */
using UnityEngine;
using System.Collections;

public class EightBallRules : MonoBehaviour {
	public GameMaster GameMaster = null;
	
	private Vector3		whiteBallPosLog;
	private Vector3		nineBallPosLog;
	
	/// <summary>
	/// EightBall acts only on 0 (foul re-spot), 1 (shot judgement), 3 (game set) and 4 (start or
	/// player-change production); any other value does nothing there.
	/// </summary>
	public int			GameState;
	/// <summary>
	/// Sub-state used while GameState is 0: 0 re-spots the 8 ball and then moves to 1, and 1 plays
	/// the player-change animation and then relocates the cue ball.
	/// </summary>
	public int			EventState;
	
	public bool			WhiteBallHit;

	//トータルの矢印
	public GameObject 	arrow;
	
	
	public int			NotPenaltyPlayerLog;
	/// <summary>
	/// Starts at the player count in Start and drops by one on each PlayerSubstitution pass in
	/// which a player's foul count equals 3.
	/// </summary>
	public int			PenaltyCounter;


	public GameObject	BallCollider;
	//ボールが地面に置けるターンを管理したいよ
	public bool			BallGroundOKFlg;
	
	/// <summary>
	/// Step inside EventState 0: 0 waits for BallSetSearch to finish, and 1 places the 8 ball and
	/// returns to 0.
	/// </summary>
	public int		StateStep;
	
	public GUIText 		Text;
	
	public int	player;
	
	//この中に玉いれときます
	
	public GameObject 	ActiveFalseBalls;
	
	//すべてのボタンを管理しています
	
	public GameObject	TouchManager;
	
	// プロダクション管理//
	
	// 製品向けにチェックを入れず
	public bool		ProductionFlg = false;
	
	// 交代文開始!などの管理用
	public int		PostProcessing;

	//0 = ゲーム開始 1 = 交代
	public int		ProductionType;
	
	//スタートプロダクション 用変数 //
	
	// ゲーム開始ムービー//
	public MultipleAchAnim	GameStartSprite;
	
	/// <summary>
	/// 0 starts the game-start animation and 1 waits for it to complete.
	/// </summary>
	public int		GameStartState;
		
	//プレイヤー交代ムービー//
	
	// 交代文アニメ
	public int			NormalReplacementState;
	
	/// <summary>
	/// Step of SubstitutionProduction: 0 starts the animation, 1 waits for it, and 2 applies
	/// PostProcessing.
	/// </summary>
	public int			ReplacementState; // 交代文のスプライト管理用整変数
	
	public MultipleAchAnim		ContinuationSprite;
	//プレイヤー継続
	public int			ContinuationSpriteState;
	
	public MultipleAchAnim		NoCushionSprite;
	public int			NoCushionSpriteState;
		
	public MultipleAchAnim		NoHitSprite;
	public int			NoHitSpriteState;
		
	public MultipleAchAnim		ScratchSprite;

	public int			ScratchSpriteState;
		
	//ラック獲得//
	
	// 配列[プレイヤー番号-1]で管理 //
	
	public MultipleAchAnim[]		ReplacementSprite = new MultipleAchAnim[4];
	/// <summary>
	/// Step of the rack-won production; NineBallRack and RackGetProduction both read and write it.
	/// </summary>
	public int			RackGetSpriteState;
	
	public MultipleAchAnim[]		RackGetSprite = new MultipleAchAnim[4];
	
	
	//スリーファウルガット
	public int PlayerReplacement;
		
	public MultipleAchAnim	ThreeFoulSprite;
		
	//ゲーム終了
	public MultipleAchAnim 	GameSetSprite;
		
	/// <summary>
	/// Makes sure GameSetAnim starts once; nothing in this class sets it back to 0.
	/// </summary>
	private int 		GameSetState;
	
	//ペナルティウィンドウ展開
	public MultipleAchAnim	PenaltySprite;
	
	//ゲームセット管理
	public int		GamesetSpriteState;

	//結果シーンに対して渡す文//
	
	//配列// GameMaster.PlayerNumberPeopleで判別可能
	
	// 配列は [配列番号= パブリック数-1] //
	public MultipleAchAnim[]			GamesetSprite = new MultipleAchAnim[4];
	
	//結果処理
	public 	NineBallResultMaster 	Result;
		
	//*********************予約文***********************///
	
	//予約文のステートバリエーション//
	// 	ゲーム開始			//
	// 継続					//
	// 交代 				//
	// ラック獲得			//
	
	
	/*************************************************/
	/********************オリジナル変数***************/
	
	public BallControlUIMaster bcum;
	
	/// <summary>
	/// Zero-based index of the winner, passed to GameSetAnim and on to Result.
	/// </summary>
	private int	VictoryPlayer;

	/// <summary>
	/// Indexed by player number minus one; a true entry makes PlayerSubstitution skip that player.
	/// Only NineBallRack clears it, when a rack is counted.
	/// </summary>
	public bool[] Penalty = new bool[4]{false,false,false,false};
	
	/// <summary>
	/// Set true by the scan in TurnJudgement once any ball reports WallHitFlg; while false, a shot
	/// that pockets nothing is judged a no-cushion foul.
	/// </summary>
	public bool NonWallHit;
	
	/// <summary>
	/// Keeps the wall scan to one pass per shot until NineBallReset or PlayerSubstitution clears
	/// it.
	/// </summary>
	bool WallHitSearch;
	
	public GameObject[]	NineBallStartPosObj = new GameObject[9];

	//あまり配置を検索に置ける場所を記録 //
	public bool[] BallPosSet = new bool[15];
	
	public EightBallTargetMaercer EightBallTargetMaercer;

	public RealtimeNotLifeObjSearch RealtimeNotLifeObjSearch;
		
	/// <summary>
	/// True while no groups are assigned; TurnJudgement clears it on the first pocket that leaves
	/// the 8 ball on the table.
	/// </summary>
	public bool OpenTarget = true;
		
	/// <summary>
	/// True until NineBallReset runs for the first time.
	/// </summary>
	public bool BreakShot = true;
	

	/// <summary>
	/// Guards against starting BallSetSearch.SetPosSearch twice for one re-spot; NineBallReset
	/// clears it.
	/// </summary>
	public bool	EightBallSetExe;
	public BallSetSearch BallSetSearch;
		
	/// <summary>
	/// One counter for each of two players, raised on every judged shot in which that player's
	/// group check (TargetBallType 0 for the low check, 1 for the high check) returns true; the
	/// 8-ball win and loss tests need it to be at least 2.
	/// </summary>
	public int[]	GroupAllPocketInTurnCnt = new int[2]{0,0};
		
	/// <summary>
	/// TurnJudgement acts only while this is false and sets it true when done, so each stop is
	/// judged once.
	/// </summary>
	public bool		JudgmentStopFlg = true; //定常状態OFF	
	public bool		TargetNumberObjHit;
	//******************* 全プラグインにおいて *******************//
	// 最初にBallManagerの数を確保しておき、読み込みで時間を削減//
	private BallManager[] BallManager = new BallManager[16];
	
	
	
	void Start () 
	{
		// Caches BallManager for all 16 balls (0..15) from GameMaster.BallObj.
		for(int i = 0; i <= 15; i++) 
		{
			// GameMaster.BallObj must hold at least 16 entries, or this loop indexes past its end.
			BallManager[i] = GameMaster.BallObj[i].GetComponent<BallManager>();
		}

		bcum.GyroReset (0);
		


		// GameState 4 makes the first EightBall call play the start animation; the cue ball starts
		// at a random x between -300 and 300.
		if(GameMaster.GameTypeNumber == 1)
		{
			GameState = 4;

			GameMaster.BallObj[0].transform.position = new Vector3(Random.Range(-300.0f,300.0f),20.0f,-361.0f);
			//配置無効化玉一掃 下に沈めるぜ空中配置
			ActiveFalseBalls.SetActive(false);
			
			//現在のプレイヤー集団にプレイヤー数を代入
			PenaltyCounter = GameMaster.PlayerNumberPeople;


			// Marks GameMaster.BallManager entries 10 to 15 as not alive.
			for(int i = 11;i <= 16;i++)
			{
				GameMaster.BallManager[i-1].LifeFlg = false;
			}
		}

	}
	
	/// <summary>
	/// Re-applies the touch lock from ProductionFlg on every call, before acting on the current
	/// state.
	/// </summary>
	public void EightBall () 
	{
		//プロダクション中はボタンを押せなくします

		if(ProductionFlg)
		{

				TouchManager.SetActive(false);


		}
		else
		{

				TouchManager.SetActive(true);


			
		}
		
		switch (GameState)
		{
				case 0:
				//指定コリジョンの時、ボールフェルトリセットが起動

					FaulBallReset();
				break;
				case 1:
					TurnJudgement();
				break;


				case 3:
				Debug.Log ("ゲームセットと結果");
				//引数必要	終了プロダクション (勝利者と対応するサーバーナイキ)

				//追加               プレイヤーナンバー-1
				if(GameSetState == 0)
				{
					// Starts the coroutine by name with the winner index, and the counter stops
					// later calls in state 3 from starting it again.
					StartCoroutine ("GameSetAnim",VictoryPlayer);
					GameSetState++;
				}

				break;

				case 4:

					GameStartProduction();
				break;
		}
	
	}
	
	//---------------------ファウル処理----------------------//
	
	private void FaulBallReset()
	{		
		// Re-spots the 8 ball when EventState is 0, then runs the player-change sequence when
		// EventState is 1.
		switch (EventState) 
		{
			
			case 0:
				switch(StateStep)
				{
				
					case 0:
					Debug.Log ("8番ボール再配置で止めました。ここでループが可能か確認");
					//再検索してダメだったらまた検索して あきらめたら消える
					if(!EightBallSetExe)
					{	
						BallSetSearch.StartCoroutine("SetPosSearch");
						Debug.Log ("8ボールが置けるかのサーチ起動");
						EightBallSetExe = true;
					}

					else
					{
						Debug.Log ("処理が正確に行われなかった");
					}

					if(BallSetSearch.SearchEnd)
					{
										
						StateStep = 1;
					}
						

					break;
					
					// Stops the 8 ball, marks it alive, puts it at the found spot, adds it back to
					// LifeObj and lowers the pocketed count by one to match.
					case 1:
					
					//各種セット//
						//移動
						GameMaster.BallManager[8].StopBall = true;
						GameMaster.BallManager[8].LifeFlg = true;
						GameMaster.BallObj[8].rigidbody.velocity = new Vector3 (0.0f,0.0f,0.0f);
						GameMaster.BallObj[8].transform.position = BallSetSearch.PosLog;
						//回転値設定
						GameMaster.BallObj[8].transform.rotation = Quaternion.Euler(270.0f,180.0f,0.0f);
						//最後に追加してるンゴ
						GameMaster.LifeObj.Add (GameMaster.BallObj[8]);
						//ポケットインしてるボールが減ったの
						GameMaster.NotLifeObjNumberLog--;
						
						StateStep = 0;

						// NineBallReset clears EventSetExe-style flags such as EightBallSetExe, so
						// a later re-spot can search again.
						NineBallReset();	

						//おけたけどまだ異常事態ありそうだから解除
						EventState = 1;
		
					break;
				}
				
				break;
				
					
				 // プレイヤー入れ替え// 
			case 1:
			// While the new player's change animation is unfinished, control goes to GameState 4
			// with PostProcessing 1. SubstitutionProduction plays the animation and returns to
			// GameState 0 with the completion flag still set, so the next call here takes the else
			// branch. That branch then runs on each call until something, such as NineBallReset,
			// clears the flag.
			if(ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion == false)
			{

				ProductionFlg = true;
				PostProcessing = 1;
				ReplacementState = 0;
				ProductionType = 1;
				GameState = 4;
			}
			else
			{
				ProductionFlg = false;
				// In CPU mode, player 2 has its cue ball placed by the AI routine.
				if(GameMaster.CPUModeFlg && GameMaster.CurrentPlayer == 2)
				{
					GameMaster.WhiteBallRelocation_AI();
				}
				else
				{
					GameMaster.WhiteBallRelocation();
				}
			}
				break;
		}

	}
	
	
	/// <summary>
	/// Applies the eight-ball rules to a shot that has come to rest and chooses exactly one
	/// outcome, a coroutine or NineBallRack.
	/// </summary>
	private void TurnJudgement()
	{
		//判定開始間
		if(GameMaster.AllBallStop && !JudgmentStopFlg)
		{
			
			//全ての球がポケットに落ちているかを検索
			if(EightBallTargetMaercer.AllPocketIn_LowCheck()){Debug.Log("RealtimeNotLifeObjSearch.TargetBallType [0]" + RealtimeNotLifeObjSearch.TargetBallType[0]);
				// Example: if player 1 holds the low group (TargetBallType[0] is 0) and the low
				// check returns true on two judged shots, GroupAllPocketInTurnCnt[0] reaches 2.
				if(RealtimeNotLifeObjSearch.TargetBallType[0] == 0)
				{
					GroupAllPocketInTurnCnt[0]++;
				}
				if(RealtimeNotLifeObjSearch.TargetBallType[1] == 0)
				{
					GroupAllPocketInTurnCnt[1]++;
				}
				
			}
			if(EightBallTargetMaercer.AllPocketIn_HightCheck())
			{
				Debug.Log ("HightBallが全滅したのがわかったよ");
				if(RealtimeNotLifeObjSearch.TargetBallType[0] == 1)
				{
					GroupAllPocketInTurnCnt[0]++;
				}
				if(RealtimeNotLifeObjSearch.TargetBallType[1] == 1)
				{
					GroupAllPocketInTurnCnt[1]++;
				}
				
			}
			
			// 0 means the player holds the low group and 1 the high group; it stays 0 while the
			// table is open.
			int CheckType = 0;
			//オープン後
			if(!OpenTarget)
			{
				
				// Scans balls 7 down to 1 for the cue ball's first contact; a match sets
				// TargetNumberObjHit and forces i to 0 to end the loop. If the first contact was
				// the 8 ball, the scan is skipped and the test at the next block decides.
				if(RealtimeNotLifeObjSearch.TargetBallType[GameMaster.CurrentPlayer-1] == 0){if(GameMaster.BallManager[0].FirstHitBallName != GameMaster.BallObj[8].name)
					{
						for(int i = 7;i > 0;i--)
						{
							
							if(GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[i].name)
							{
								TargetNumberObjHit = true;
								//抜けるため
								i = 0;
							}
							else
							{
								TargetNumberObjHit = false;
							}
							
						}
					}	
					CheckType = 0;
				}
				else if(RealtimeNotLifeObjSearch.TargetBallType[GameMaster.CurrentPlayer-1] == 1){if(GameMaster.BallManager[0].FirstHitBallName != GameMaster.BallObj[8].name)
					{
						// Same scan for the high group, from the last ball down to 9.
						for(int i = GameMaster.BallObj.Length-1;i > 8;i--)
						{
							Debug.Log ("GameMaster.BallObj [BallLen].name:" + GameMaster.BallObj[i].name);
							if(GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[i].name)
							{									
								TargetNumberObjHit = true;
								//抜けるため
								i = 8;
							}
							else
							{
								TargetNumberObjHit = false;
							}
							
						}
					}
					CheckType = 1;
				}
				
				
				// Hitting the 8 ball first counts as a legal contact only when the player's group
				// check is set and its counter is at least 2.
				if(GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[8].name)
				{
					switch(CheckType)
					{
							//Lowのとき
						case 0:
							if(EightBallTargetMaercer.AllPocketIn_Low && GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[8].name && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1] >= 2){TargetNumberObjHit = true;}else{TargetNumberObjHit = false;}
							
							break;
							//Hightのとき
						case 1:
							if(EightBallTargetMaercer.AllPocketIn_Hight && GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[8].name && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1] >= 2){TargetNumberObjHit = true;}else{TargetNumberObjHit = false;}
							
							break;
					}
				}
				
			}
			
			
			//壁にあたってるかどうかを漁ろうとしたけどオービービー材だったかもしれない
			if(!WallHitSearch)
			{
				// Any ball with WallHitFlg sets NonWallHit; WallHitSearch is set during this pass,
				// so later judgements of the same shot skip the scan.
				for(int i = 0;i <= 15;i++)
				{
					///砲弾に当たってるか///
					if(BallManager[i].WallHitFlg == true)
					{
						NonWallHit = true;
					}
					///
					if(i == 9)
					{
						WallHitSearch = true;
					}
					Debug.Log ("Number:" + i);
				}
			}
			
			Debug.Log("///***********判定開始*************///");
			// 球にすべて当たっていない時
			if(!GameMaster.BallManager[0].LifeFlg) 
			{
				
				// 白球がポケットしているか確認 //
				
				//ナチュラル
				if(OpenTarget && !BreakShot && !GameMaster.BallManager[8].LifeFlg || EightBallTargetMaercer.AllPocketIn && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1] >= 2 && !GameMaster.BallManager[8].LifeFlg)
				{
					RealtimeNotLifeObjSearch.LogReset();
					StartCoroutine("PenaltyWindow");
				}
				else
				{

					if(OpenTarget)
					{
						RealtimeNotLifeObjSearch.LogReset();
					}
					Debug.Log ("白球がポケットしました_8ball");
					StartCoroutine("WhiteBallDed");
				}
			}	
			else
				
			{
				
				// 当たった球に当たっているか確認 //
				if(TargetNumberObjHit == false && OpenTarget == false )
				{
					Debug.Log ("ノーヒット検索開始");
					// ポケットインしてたらスリーファウルの可能性
					
					
					if(GameMaster.PocketInFlg && !GameMaster.BallManager[8].LifeFlg || EightBallTargetMaercer.AllPocketIn && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1] >= 2 && !GameMaster.BallManager[8].LifeFlg)
					{
						switch(CheckType)
						{
							case 0:
								StartCoroutine("PenaltyWindow");
							break;
							case 1:
								StartCoroutine("PenaltyWindow");
							break;
						}
					}
					else
					{
						StartCoroutine("NoHit");
					}
				}
				
				else
				{
					
					// ポケットインしてるか //
					if(GameMaster.PocketInFlg)
					{
						Debug.Log ("******何かしらの玉を落としたよ！");
						//8番ボールがポケットしているか
						if(!GameMaster.BallManager[8].LifeFlg)
						{
							switch(CheckType)
							{
								case 0:
								//オープン状態でブレイクのみ
								if(OpenTarget && BreakShot)
								{
									RealtimeNotLifeObjSearch.LogReset();
									StartCoroutine("ChangePlayer");
								}
								//オープン状態かつブレイクショットできない
								else if(OpenTarget && !BreakShot)
								{
									RealtimeNotLifeObjSearch.LogReset();
									StartCoroutine("PenaltyWindow");
								}
								else
								{
									//8番ボールが落ち、ターゲットボールも全滅している
									if(EightBallTargetMaercer.AllPocketIn_Low && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1] >= 2)
									{
										//ラックコールバック
										Debug.Log ("ラック獲得8ball * 勝利");
										NineBallRack(GameMaster.CurrentPlayer-1);
									}
									else
									{
										StartCoroutine("PenaltyWindow");
									}
								}
								break;
								case 1:
								//オープン状態でブレイクのみ
								if(OpenTarget && BreakShot)
								{
									RealtimeNotLifeObjSearch.LogReset();
									StartCoroutine("ChangePlayer");
								}
								//オープン状態かつブレイクショットできない
								else if(OpenTarget && !BreakShot)
								{
									RealtimeNotLifeObjSearch.LogReset();
									StartCoroutine("PenaltyWindow");
								}
								else
								{
									//8番ボールが落ち、ターゲットボールも全滅している
									if(EightBallTargetMaercer.AllPocketIn_Hight && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1] >= 2)
									{
										//ラックコールバック
										Debug.Log ("ラック獲得8ball * 勝利");
										NineBallRack(GameMaster.CurrentPlayer-1);
									}
									else
									{
										StartCoroutine("PenaltyWindow");
									}
								}
								
								break;
							}
							
						}
						//8番ボールがポケットしていない
						else
						{
							//ターゲットが解除できるか
							if(OpenTarget == true)
							{
								OpenTarget = false;
								//ターゲットを決める
								RealtimeNotLifeObjSearch.TargetBallSet();
							}
							
							
							// ポケットインした球の範囲を調べ、RealtimeNotLifeObjSearch.TargetBallTypeと照らし合わせる 
							
							
							
							//ハズレまたは玉の入った範囲が目的体と違う //現状入った球の種類は無関係//
							if(RealtimeNotLifeObjSearch.OutRangePocketIn == true && RealtimeNotLifeObjSearch.RangePocketIn == false)
							{
								Debug.Log ("ネクストピーポー");
								StartCoroutine("ChangePlayer");
								
								
							}
							else
							{
								StartCoroutine("ContinuationPlayer");
								Debug.Log ("自分のターン継続");
							}
						}
						
						
					}
					
					// ポケットインしていない //
					else{
						// Nothing pocketed: with no rail contact, the 8-ball loss tests from the
						// scratch branch apply first and then NoWallHit; with rail contact, the
						// turn simply passes.
						if(!NonWallHit)
						{
							//ナチュラル
							if(OpenTarget && !BreakShot && !GameMaster.BallManager[8].LifeFlg || EightBallTargetMaercer.AllPocketIn && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1] >= 2 && !GameMaster.BallManager[8].LifeFlg)
							{
								RealtimeNotLifeObjSearch.LogReset();
								StartCoroutine("PenaltyWindow");
							}
							else
							{
								if(OpenTarget)
								{
									RealtimeNotLifeObjSearch.LogReset();
								}
								StartCoroutine("NoWallHit");
							}
						}
						else
						{
							Debug.Log ("ネクストピーポー");
								StartCoroutine("ChangePlayer");
							
						}
					}
				}
			}
			
			
			//ページの経過
			JudgmentStopFlg = true;
		}
	}
	
	//************************演出管理//********************

	//スタートプロダクション文//
	private void GameStartProduction()
	{
		// Blocks shooting on every call while a production runs.
		GameMaster.ShotFlg = false;

		switch(ProductionType)
		{
				
				//スタート宣言
			case 0:	
				switch(GameStartState)
				{
						
					case 0:
					
						GameStartSprite.Initialization();
						
						GameStartState = 1;
						
						break;
						
					case 1:
						
						if(GameStartSprite.ProcessingCompletion)
						{
							// Switches to case 1, so the next call plays the change animation for
							// the current player; with PostProcessing at 0 it ends in GameState 1.
							ProductionType ++;
						}
					
					break;
				}
			break;
				
				//交代
			case 1:
			SubstitutionProduction(GameMaster.CurrentPlayer);
			break;
		}
	
	}
	
	//*****************メインラックゲッツ*////

	//勝利判定//
	
	public void NineBallRack(int RackGetPlayerNumber)
	{
		//合計獲得数をプラスします
		if(RackGetSpriteState == 0 &&GameMaster.RackCount[RackGetPlayerNumber] < GameMaster.ThisRack)
		{
			Penalty = new bool[4]{false,false,false,false};
			
			GameMaster.RackCount[RackGetPlayerNumber] ++;
		}
		
		//規定数に達していなければそのままゲームの続行 可能判定//
		if(GameMaster.RackCount[RackGetPlayerNumber] >= GameMaster.ThisRack)
		{
			//結果管理に入る
			Debug.Log((RackGetPlayerNumber+1) + "Pの勝利!!");
			
			VictoryPlayer = RackGetPlayerNumber;
			
			GameState = 3;
		}
		else
		{

		switch(RackGetSpriteState)
		{
			//プロダクションスイッチ展開
			case 0:
				// After this, steps advance only when NineBallRack is called again; then the rack
				// animation finishes, player 1's change animation plays, and a new rack is set up.
				GameState = 1;
				//プロダクション中はボタンを押せなくします//今順番としてはこれが適切//
				ProductionFlg = true;
				
				RackGetSprite[RackGetPlayerNumber].Initialization();
				
				RackGetSpriteState = 1;
				
			break;	
			
			//プロダクション終了
			case 1:
			
//------------------交代プロダクション開始		
				if(RackGetSprite[RackGetPlayerNumber].ProcessingCompletion)
				{
				//引数処理				
				switch(PlayerReplacement)
				{
						
					case 0:
					//起動開始//
					
					ReplacementSprite[0].Initialization();
						
					PlayerReplacement = 1;
					
					break;
					
					case 1:
					
					//終了比較文//
					
					if(ReplacementSprite[0].ProcessingCompletion)
					{
						
						//終了変数初期
						
						GameMaster.FoulCount[0] = 0;
						GameMaster.FoulCount[1] = 0;
						GameMaster.FoulCount[2] = 0;
						GameMaster.FoulCount[3] = 0;
						
						//ボールの位置、軌道を初期化
						NineBallReset();
						
						//プロダクション開始はH/Sスタートからなので、今のプレイヤーナンバーを最初にする（予約文）
						// 以下、ゲームスタートが予定値-1 アフターが予約値
						GameMaster.CurrentPlayer = 1;
						
						//ゲームスタート中、左下で待機する
						GameMaster.WhiteBallPlacementQuickReset();
						
						
						//レプリケーション終了
						ProductionFlg = false;
						
						//フェーズ変数初期化
						RackGetSpriteState = 0;
						
						PlayerReplacement = 0;
						
						//フラグオフ
						ReplacementSprite[0].ProcessingCompletion = false;
						
						//入れ子処理なくなったので初期化
						RackGetSprite[RackGetPlayerNumber].ProcessingCompletion = false;
						
					}
					break;
						
				}
			
				}
			break;
		}
		
		}
	}
	
	//ファウル処理//
	
	//ファウル後の判別
	public void NineBallFoul(int FoulType)
	{

		for(int i = 1 ;i <= 4;i++)
		{
			if(i == GameMaster.CurrentPlayer)
			{
				GameMaster.FoulCount[i-1] ++;
			}

		}
		
		//状態でファウルの種類を管理
		
		switch(FoulType)
		{
				//グループに当たらない //プレイヤー後 
			case 0:
				NineBallReset();
			break;
				//スクラッチファウル
			case 1:
				

				
				//オープン中の８番ボールスクラッチ 以下以外思手弛緩てっちする
				if(!GameMaster.BallManager[8].LifeFlg && OpenTarget)
				{
					Debug.Log ("オープン状態でスクラッチでなおかつ、8番ボールがポケットインされている状態");
					EventState = 0; GameState = 0;

				}
				else
				{
					EventState = 1; GameState = 0;

				}
				

				
				NineBallReset();
			break;
		}
		
		//終了文//
		PlayerSubstitution();

	}
	
	//ボール初期配置リセット//
	
	public void NineBallReset()
	{	
		if(BreakShot)
		{
			BreakShot = false;
		}
		

		
		Debug.Log ("NineBallReset");
		
		//コール文を取りこぼしてプレイヤー受け持ち変更を継続しているので、ここでフラグリセット//
		for(int i = 0; i <= 15; i++)
		{
			BallManager[i].WallHitFlg = false;
		}
		
		//コール文を取りこぼしてプレイヤー受け持ち変更を継続しているので、ここでフラグリセット//
		NonWallHit = false;
		
		WallHitSearch = false;
		
		//範囲外に入った//
		RealtimeNotLifeObjSearch.OutRangePocketIn = false;
		
		//ハズレの穴にホールインなのでリセット//
		RealtimeNotLifeObjSearch.RangePocketIn = false;

		
		//ゲーム判定用文リセット//
		//当たった玉が違った//
		TargetNumberObjHit = false;
		
		//壁は止まってリセットしたんだからリセットしないとね//
		EightBallSetExe = false;
		
		//速度が遅いとき同士//
		GameMaster.BallManager[0].FastHit = false;
		GameMaster.BallManager[0].FirstHitBallName = string.Empty;
		//なかったためリセット//
		GameMaster.BallManager[0].YoungNumberObjHit = false;
		
		GameMaster.BallManager[0].WallHitFlg = false;
		
		// Index 1 is null-checked here, while index 0 is used directly.
		if(GameMaster.BallManager[1] != null)
		{
			GameMaster.BallManager[1].WallHitFlg = false;
		}
		
		GameMaster.PocketInFlg = false;
		
		
		
		
		//////////プロダクション文///////
		
		//チャンスフラグは絶対的にリセットさせておく//
		GameMaster.ShotChanceFlg = true;
		
		
		//ステート//
		ContinuationSpriteState = 0;
		//フラグ戻しておかないとステートが動かない//
		ContinuationSprite.ProcessingCompletion = false;
		
		//ステート//
		NormalReplacementState = 0;
		//フラグ戻しておかないとステートが動かない//
		ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion = false;
		
		NoHitSpriteState = 0;
		
		ScratchSpriteState = 0;
		
		
		NoCushionSpriteState = 0;

	}
	
	
	//プレイヤーの交代を行う関数
	public void PlayerSubstitution()
	{
		
	

		//コール文を取りこぼしてプレイヤー受け持ち変更を継続しているので、ここでフラグリセット//
		for(int i = 0; i <= 15; i++)
		{
			BallManager[i].WallHitFlg = false;
		}
		
		//コール文を取りこぼしてプレイヤー受け持ち変更を継続しているので、ここでフラグリセット//
		NonWallHit = false;
		
		WallHitSearch = false;
		
		Debug.Log ("プレイヤー人数" + GameMaster.PlayerNumberPeople);
		
		//プレイヤーの次の担当を決める//
		if(GameMaster.CurrentPlayer < GameMaster.PlayerNumberPeople)
		{
			GameMaster.CurrentPlayer++;
			
		}
		else if(GameMaster.CurrentPlayer == GameMaster.PlayerNumberPeople)
		{
			
			GameMaster.CurrentPlayer = 1;
			
			
		}

		//ペナルティを適用しているプレイヤーだったら選出をかけ直す
		if(Penalty[GameMaster.CurrentPlayer-1])
		{
			PlayerSubstitution();
		}
		
		bcum.GyroReset (0);

		//---------------------------ラック三回ファウル Plyer5人対応 ------------------
		
		//破統で終了すべきなので、ここで負けフラグを立てる
		for(int i = GameMaster.PlayerNumberPeople;i > 0;i--)
		{
			// Example: a player already at 2 fouls sees the three-foul animation in DedDisply,
			// NineBallFoul raises the count to 3, and this sets the penalty. In a two-player game
			// that leaves one survivor, who wins.
			if(GameMaster.FoulCount[i-1] == 3)
			{
				Penalty[i-1] = true;
				
				PenaltyCounter --;
			}
			
		}
		
		//---------------------------ここから結果呼び出し-------------------------------
		//プレイヤーをすべて調べて、勝利できる人がいないか順番に調べる//
		
		//仲良く終わる数 or ポケットインしたプレイヤーの数をリセット
		int	NotPenaltyPlayerNum = 0;
		
		//ゲーム終了後の結果処理に渡す //5プレイヤー内どの人が残っているのか特定する//
		int LastPlayerNo = 0;
		
		for(int i = 0; i < GameMaster.PlayerNumberPeople; i++)
		{
			//ペナルティに受けていないプレイヤーを調べる
			if(!Penalty[i])
			{
				//Num 初期リセットなんで0に等しくなるから、そのまま入れる
				LastPlayerNo = i;

				//処理するため返す
				NotPenaltyPlayerNum++;
			}
			
		}
		

		Debug.Log ("生存者人数" + NotPenaltyPlayerNum);
		//規定数に満たしていない人が一人しかいないならゲーム終了して勝利 PC人数で判別しないから。。。
		if(NotPenaltyPlayerNum == 1)
		{
			//結果管理に入る
			Debug.Log((LastPlayerNo+1) + "Pの勝利!!");
			
			// Zero-based, as the loop index is.
			VictoryPlayer = LastPlayerNo;
			
			GameState = 3;
		
		}
		
		
	}
	
	
	
	
	//**********************プロダクション関連文************//

	//プレイヤー入れ替え処理//
	public void	SubstitutionProduction(int CurrentPlayer)
	{
		//リプレイスメント//
		switch(ReplacementState)
		{
			
					
			case 0:
				
				//プロダクション中はボタンを押せなくします
				ProductionFlg = true;
				
				ReplacementSprite[CurrentPlayer-1].Initialization();
				ReplacementState = 1;
			break;
			
			case 1:
			
				if(ReplacementSprite[CurrentPlayer-1].ProcessingCompletion)
				{
					ReplacementState = 2;
				}

			break;
			
			case 2:
				
				switch(PostProcessing)
				{
						
					case 0:
									
					//フラグオフ
					ReplacementSprite[CurrentPlayer-1].ProcessingCompletion = false;
					
					//プロダクション終了
					ProductionFlg = false;
					
					GameState = 1;
					
					break;
					
					case 1:
					
					GameState = 0;
					
					break;
				}
			break;
		}
	
	}
	
	
	
	//ラック取得処理//
	public void RackGetProduction(int CurrentPlayer)
	{
		Debug.Log (	"ここを通りました"	);
		switch(RackGetSpriteState)
		{
			case 0:
				
				//プロダクション中はボタンを押せなくします
				ProductionFlg = true;
				
				RackGetSprite[CurrentPlayer-1].Initialization();
				
				RackGetSpriteState = 1;
				
				break;
				
			case 1:
			
				if(RackGetSprite[CurrentPlayer-1].ProcessingCompletion)
				{
					RackGetSpriteState = 2;
				}
				
			break;
			
			case 2:
			
				//フラグオフ
				RackGetSprite[CurrentPlayer-1].ProcessingCompletion = false;
			
				//プロダクション終了
				ProductionFlg = false;
			
			break;
		}
	}
	

	
	
	/////////////////////コルーチン追加文//////////
	
	
	//そのプレイヤーの番が終了したら起動//
	private IEnumerator	ChangePlayer()
	{
		
		//8番を相手に渡そうとしてるかどうか判定するが時期尚早だ
		if(OpenTarget && !GameMaster.BallManager[8].LifeFlg && BreakShot)
		{

				//起動していない//
				if(!EightBallSetExe)
				{
					BallSetSearch.StartCoroutine("SetPosSearch");
					EightBallSetExe = true;
				}
		

		
		//判定終了まで時間停止//
		while(!BallSetSearch.SearchEnd)
		{
			// Yielding 0 waits one frame before polling again.
			yield return 0;
		}
		
		
		{

			//移動
			GameMaster.BallManager[8].StopBall = true;
			GameMaster.BallManager[8].LifeFlg = true;
			GameMaster.BallObj[8].rigidbody.velocity = new Vector3 (0.0f,0.0f,0.0f);
			GameMaster.BallObj[8].transform.position = BallSetSearch.PosLog;
			//回転値設定
			GameMaster.BallObj[8].transform.rotation = Quaternion.Euler(270.0f,180.0f,0.0f);
			//最後に追加してるンゴ
			GameMaster.LifeObj.Add (GameMaster.BallObj[8]);
			//ポケットインしてるボールが減ったの
			GameMaster.NotLifeObjNumberLog--;
			
			Debug.Log ("８番ボールを置くよ!!");

		
		
		
		}
		
		}
	
		Debug.Log ("交代処理9ball");	
		//プレイヤー交代プロダクション//
		
		ProductionFlg = true;
		
		// The outgoing player's foul streak is cleared before CurrentPlayer moves on.
		GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
			
		//終了文//
		PlayerSubstitution();
		
		ReplacementSprite[GameMaster.CurrentPlayer-1].Initialization();
			
		//完全評価終了待ち//
		while(!ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion)
		{
			yield return 0;
		}
				
		ProductionFlg = false;
				
		// Runs after the substitution, so it clears the change-animation flag of the new player,
		// which was just played.
		NineBallReset();
	}
	
	// プレイヤーの続投を行うメソッド //
	private IEnumerator	ContinuationPlayer()
	{
		ProductionFlg = true;
			
		ContinuationSprite.Initialization();
			
		//完全評価終了待ち//
		while(!ContinuationSprite.ProcessingCompletion)
		{
			yield return 0;
		}
			
		ProductionFlg = false;
		
		//INTは連続使用されるためここで初期化
		GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
		
		Debug.Log ("継続9ball");
		
		NineBallReset();

		GameMaster.EightBall_AI.Reset();
	}
	
	
	//どのボールにも当たらなかったプレイヤーに対しての処理//
	private IEnumerator NoHit()
	{
		Debug.Log ("ノーヒット9ball");
		ProductionFlg = true;
		
		NoHitSprite.Initialization();
		
		//判定終了まで時間停止//
		while(!NoHitSprite.ProcessingCompletion)
		{
			yield return 0;
		}
		
		//行為終了//
		
		//パネル 消失からの交代の継続//
		StartCoroutine("DedDisply");
	}
	
	//クッションに当たらなかったプレイヤーに対しての処理//
	private IEnumerator NoWallHit()
	{
		Debug.Log ("ノークッション9ball");

		ProductionFlg = true;
		
		NoCushionSprite.Initialization();
		
		//判定終了まで時間停止//
		while(!NoCushionSprite.ProcessingCompletion)
		{
			yield return 0;
		}
		
		StartCoroutine("DedDisply");
	}
	
	
	//白球 ポケットイン処理//
	private IEnumerator WhiteBallDed()
	{
		//引数をもし返るべきならプレイヤーの通常交代順番計算//
		ProductionFlg = true;
		
		ScratchSprite.Initialization();
		
		//判定終了まで時間停止//
		while(!ScratchSprite.ProcessingCompletion)
		{
			yield return 0;
		}
		
		//行為終了//
		
		StartCoroutine("DedDisply");
	}
	
	
	/// <summary>
	/// A count of 2 means this foul will be the third, so the three-foul animation is shown first.
	/// Every foul from here is passed as type 1, which sends GameState to 0.
	/// </summary>
	private IEnumerator DedDisply()
	{
		//ファウル回数がとともになったので//
		if(GameMaster.FoulCount[GameMaster.CurrentPlayer-1] >= 2)
		{
			ThreeFoulSprite.Initialization();
			
			//判定終了まで時間停止//
			while(!ThreeFoulSprite.ProcessingCompletion)
			{
				yield return 0;
			}
		}

		int FoulType = 1; //1 = スクラッチ
		
		//待ち終了	
		NineBallFoul(FoulType);
	}
	
	//結果へ-------------------//
	
	private IEnumerator GameSetAnim(int player)
	{
		Debug.Log ("ゲームセット起動");

		GameSetSprite.Initialization();
		
		while(!GameSetSprite.ProcessingCompletion)
		{
			yield return 0;
		}
		
		//結果管理呼び出し
		Result.SendRackGetPlayer(player);
	}
	
	//ペナルティウィンドウ展開//
	private IEnumerator	PenaltyWindow()
	{
		ProductionFlg = true;
		
		PenaltySprite.Initialization();
		
		//判定終了まで時間停止//
		while(!PenaltySprite.ProcessingCompletion)
		{
			yield return 0;
		}
		
		//行為終了//
		
		//ペナルティ //8番ボールをPocketInしていないペナルティ			
		switch(GameMaster.CurrentPlayer)
		{
			//覚え書きCurrentPlayerではやられた人になっているので、やられてない人を引数にします
			case 1:
				NineBallRack(1);
			break;
			case 2:
				NineBallRack(0);
			break;
		}
	}
	
}
