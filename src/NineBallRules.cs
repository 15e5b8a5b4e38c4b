/*
 * Runs the nine-ball rules as a state machine that moves one step per call to NineBall, switching
 * on GameState. State 0 respots the nine ball and the cue ball after a foul, 1 judges a finished
 * shot, 3 plays the game-set animation once, and 4 plays the start or player-change animation.
 * Coroutines show each outcome by polling a MultipleAchAnim until ProcessingCompletion, then
 * update fouls, the current player and per-shot flags on the shared GameMaster. ProductionFlg is
 * raised while an animation plays and turns TouchManager off.
 */
using UnityEngine;
using System;
using System.Collections;

public class NineBallRules : MonoBehaviour 
{
	public GameMaster GameMaster;
	/// <summary>
	/// TurnJudgement judges a stopped table only while this is false.
	/// </summary>
	public bool JudgmentStopFlg = true;
	private Vector3 whiteBallPosLog;
	private Vector3 nineBallPosLog;

	public int GameState;

	public int EventState;
	public bool WhiteBallHit;
	public GameObject arrow;
	public int NotPenaltyPlayerLog;
	public int PenaltyCounter = 0;
	public GameObject[] NineBallStartPosObj = new GameObject[9];
	public GameObject BallCollider;
	public bool BallGroundOKFlg;
	public bool[] BallPosSet = new bool[15];
	/// <summary>
	/// Per-player flag, set once that player's FoulCount reaches three; PlayerSubstitution skips
	/// flagged players.
	/// </summary>
	public bool[] Penalty = new bool[4];
	public int StateStep;
	public GUIText Text;
	/// <summary>
	/// Filled in Start for balls 0 to 9; index 0 is the cue ball and index 9 is the nine ball.
	/// </summary>
	private BallManager[] BallManager = new BallManager[10];
	public int player;

	public GameObject ActiveFalseBalls;


	public GameObject TouchManager;
	public bool ProductionFlg = false;
	public int PostProcessing = 0;
	public int ProductionType = 0;
	public MultipleAchAnim GameStartSprite; 
	public int GameStartState = 0;

	public MultipleAchAnim[] ReplacementSprite = new MultipleAchAnim[4];
	public int NormalReplacementState = 0;
	public int ReplacementState = 0;
	public MultipleAchAnim ContinuationSprite;
	public int ContinuationSpriteState = 0;
	public MultipleAchAnim NoCushionSprite;
	public int NoCushionSpriteState = 0;
	public MultipleAchAnim NoHitSprite;
	public int NoHitSpriteState = 0;
	public MultipleAchAnim ScratchSprite;
	public int ScratchSpriteState = 0;
	public MultipleAchAnim[] RackGetSprite = new MultipleAchAnim[4];
	public int RackGetSpriteState = 0;
	public int PlayerReplacement = 0;

	public MultipleAchAnim ThreeFoulSprite;

	public MultipleAchAnim GameSetSprite;
	private int GameSetState;
	public MultipleAchAnim[] GamesetSprite = new MultipleAchAnim[4];
	public int GamesetSpriteState = 0;
	
	public NineBallResultMaster Result;

	public BallControlUIMaster bcum;
	private int VictoryPlayer;
	/// <summary>
	/// Set true when any of balls 0 to 9 has WallHitFlg after a shot; while it stays false, a legal
	/// shot is judged a no-cushion foul.
	/// </summary>
	public  bool NonWallHit = false;
	/// <summary>
	/// Makes the cushion scan run once per shot; NineBallReset and PlayerSubstitution clear it.
	/// </summary>
	private bool WallHitSearch= false;

	void Start ()
	{
		for(int i=0;i<=9;i++){
			BallManager[i] = GameMaster.BallObj[i].GetComponent<BallManager>();
		}
		bcum.GyroReset(0);
		
		// Game type 0 opens with the start animation (GameState 4), racks the balls and clears
		// LifeFlg for the managers at indices 10 to 15.
		if(GameMaster.GameTypeNumber == 0){
			GameState = 4;
			BallStartPos();
			ActiveFalseBalls.SetActive(false);
			PenaltyCounter = GameMaster.PlayerNumberPeople;
			for(int i=11;i<=16;i++){
				GameMaster.BallManager[i-1].LifeFlg = false;
			}
		}
	}

	public void NineBall ()
	{
	//プロダクト中は操作を止める
		if(ProductionFlg){
			TouchManager.SetActive(false);
		}else{
			TouchManager.SetActive(true);
		}

		switch(GameState)
		{
			case 0:
				FaulBallReset();
				break;
			case 1://タップロック
				TurnJudgement();
				break;
			case 3:
			Debug.Log ("ゲームセットと結果");
				// GameSetState makes the coroutine start only on the first call in state 3.
				if(GameSetState==0){
					StartCoroutine("GameSetAnim",VictoryPlayer);
					GameSetState++;
				}
				break;
			case 4:
				GameStartProduction();
				break;
		}
	}
	

	private void FaulBallReset ()
	{
		switch(EventState)
		{
			case 0:
			switch(StateStep)
			{
				case 0:
				Debug.Log("９番ボール再配置いたしあす");
				//初期化
					BallGroundOKFlg = false;
				//ボールの初期位置に再配置
					BallCollider.transform.position = NineBallStartPosObj[8].transform.position;
					// NineBallSet pushes the collider along z while it overlaps a ball and raises
					// BallGroundOKFlg once it rests; only then does step 1 move the nine ball
					// there.
					BallCollider.SetActive(true);
				//コライダーがボールに当たるまでTrue
					StateStep = 1;
				break;
				
				case 1:
					if(BallGroundOKFlg){
 	 	 	 	 	 	//ボールの停止処理
						GameMaster.BallManager[9].StopBall = true;
					//ボールの復活処理
						GameMaster.BallManager[9].LifeFlg = true;
					//ボールの速度を０に
						GameMaster.BallObj[9].rigidbody.velocity = new Vector3(0,0,0);
					//ボールの位置をタップした座標に
						GameMaster.BallObj[9].transform.position = BallCollider.transform.position;
					//ボールの角度を正す
						GameMaster.BallObj[9].transform.rotation = Quaternion.Euler(270f, 180f, 0f);
					//生きてるボール表示リストに追加
						GameMaster.LifeObj.Add(GameMaster.BallObj[9]);
					//生きていないボール数
						GameMaster.NotLifeObjNumberLog --;
					//当たり判定コライダー無効化
						BallCollider.SetActive(false);					
					//処理切り替え
						EventState = 1;
					}

				break;
			}
			break;

			case 1:

			
			//SpriteAnimが動作修了していなければ
				if(!ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion){
			
				//プロダクトオン
					ProductionFlg = true;
				//プロセッシングのパターン指定（パターン１、交代）
					PostProcessing = 1;
				// Hands off to GameState 4 with PostProcessing 1, so SubstitutionProduction plays
				// the current player's change animation and returns to GameState 0 without
				// clearing ProcessingCompletion; the next pass then takes the else branch and
				// relocates the cue ball.
				ReplacementState = 0;
				ProductionType = 1;
					//ゲームステートをプロダクトに切り替え
					GameState = 4;
				}else{
				
					ProductionFlg = false;

				// In CPU mode the CPU places the cue ball itself.
				if(GameMaster.CPUModeFlg && GameMaster.CurrentPlayer == 2){
					GameMaster.WhiteBallRelocation_AI();
				}else{
					//白球再配置
					GameMaster.WhiteBallRelocation();
				}
				}
			break;
		}
	}

	private void TurnJudgement ()
	{
	//全部のボールが停止したら	
		if(GameMaster.AllBallStop && !JudgmentStopFlg){	
			// WallHitSearch is set at the last index, so this scan runs once per shot.
			if(!WallHitSearch){
				for(int i=0;i<=9;i++){
					if(BallManager[i].WallHitFlg == true){
						NonWallHit = true;
					}
					
					if(i == 9){
						WallHitSearch = true;
					}
					Debug.Log("Number:" + i);
				}			
			}
		
			// Checks run in priority order: cue ball pocketed, then no legal first contact
			// (YoungNumberObjHit), then a pocketed ball (nine ball wins the rack, any other lets
			// the shooter continue), then no cushion, and otherwise the turn passes.
			Debug.Log ("///***********判定開始*************///");
	//白球が死んでいたら
			if(!GameMaster.BallManager[0].LifeFlg){
			Debug.Log("白球がしんだ〜〜〜〜！9ball");
				StartCoroutine("WhiteBallDed");
			}else if(GameMaster.BallManager[0].YoungNumberObjHit != true){
				StartCoroutine("NoHit");
			}else if(GameMaster.PocketInFlg){	
	//9ball落としてたら
				Debug.Log("******何かしらの玉を落としたよ！");
				
				if(!GameMaster.BallManager[9].LifeFlg){
					Debug.Log("ラック獲得9ball * 勝利");
					// Zero-based player index; TurnJudgement keeps calling NineBallRack on later
					// frames while RackGetSpriteState is nonzero.
					NineBallRack(GameMaster.CurrentPlayer-1);
				}else{
					StartCoroutine("ContinuationPlayer");
					Debug.Log("自分のターン継続");
				}	
			}else if(!NonWallHit){
				StartCoroutine("NoWallHit");
			}else{
				Debug.Log("ネクストピーポー");
				StartCoroutine("ChangePlayer");
			}
		// Set even though the coroutines are still running, so the shot is judged only once; a rack
		// win is judged every frame until NineBallRack has racked again.
		JudgmentStopFlg = RackGetSpriteState == 0;
		}
	}

	private void GameStartProduction ()
	{
	//ショットできないように 
		GameMaster.ShotFlg = false;
		// Type 0 plays the opening animation; once it completes, type 1 plays the current player's
		// change animation, which with PostProcessing 0 ends in GameState 1.
		switch(ProductionType)
		{
			case 0:
				switch (GameStartState)
				{
					case 0:
						GameStartSprite.Initialization();
						GameStartState = 1;
						break;
					case 1:
						if (GameStartSprite.ProcessingCompletion) {
							ProductionType++;
						}
						break;
				}
			break;
			
			case 1:
				SubstitutionProduction(GameMaster.CurrentPlayer);
				break;
		}
	}
	
	
	
	/// <summary>
	/// Runs over several frames, called from TurnJudgement. The first call counts the rack, and
	/// reaching ThisRack ends the game: e.g. with ThisRack 3 and 2 racks, RackCount becomes 3 and
	/// GameState becomes 3. Otherwise it plays the rack-won animation and then player 1's change
	/// animation, then clears all fouls, re-racks, makes player 1 current and resets its own
	/// counters.
	/// </summary>
	public void NineBallRack(int RackGetPlayerNumber)
	{
		//条件：各プレイヤーがラック数が初期設定より小さいばあい
		if(RackGetSpriteState == 0 && GameMaster.RackCount[RackGetPlayerNumber] < GameMaster.ThisRack){
			// Testing RackGetSpriteState keeps the count to the first call of a rack win;
			// three-foul penalties are lifted for the new rack.
			Penalty = new[]{false,false,false,false};
			GameMaster.RackCount[RackGetPlayerNumber]++;
		}
		if(GameMaster.RackCount[RackGetPlayerNumber] >= GameMaster.ThisRack){
			//勝利者表示
			Debug.Log((RackGetPlayerNumber+1) + "Pの勝利!!");
			VictoryPlayer = RackGetPlayerNumber;
			//状態をゲームセットに
			GameState = 3;
		}else{

		switch(RackGetSpriteState)
		{
			case 0:
			  //スプライトアニメーションコンポーネントの配列を指定して実行
				GameState = 1;
				ProductionFlg = true;
				RackGetSprite[RackGetPlayerNumber].Initialization();
				RackGetSpriteState = 1;
				
				break;
				
			case 1:
				if(RackGetSprite[RackGetPlayerNumber].ProcessingCompletion){

				switch(PlayerReplacement){
					case 0:
						ReplacementSprite[0].Initialization();
						PlayerReplacement = 1;
						break;
					case 1:
						if(ReplacementSprite[0].ProcessingCompletion){

				//Foulリセット
						GameMaster.FoulCount[0]=0;
						GameMaster.FoulCount[1]=0;
						GameMaster.FoulCount[2]=0;
						GameMaster.FoulCount[3]=0;
						
				//リセットのナインバージョン
						NineBallReset();
						
						GameMaster.CurrentPlayer = 1;
				//ボールを初期位置に戻す。
						BallStartPos();
						GameMaster.WhiteBallPlacementQuickReset();
				
				//プロダクトオフ
						ProductionFlg = false;
				//RackGetSpriteState初期化
						RackGetSpriteState = 0;
				//PlayerReplacement初期化
						PlayerReplacement = 0;
					    ReplacementSprite[0].ProcessingCompletion = false;
					    RackGetSprite[RackGetPlayerNumber].ProcessingCompletion = false;

						
						}
						break;
					}
				}
				break;
		}
		}
	}
	/// <summary>
	/// Counts a foul for the current player, sets the respot path for FaulBallReset, clears
	/// per-shot state and passes the turn. Type 1 goes to EventState 0 (respot the nine ball, then
	/// the cue ball) when the nine ball is down, and otherwise to EventState 1; type 0 changes
	/// state only when the nine ball is down.
	/// </summary>
	public void NineBallFoul (int FoulType)
	{
		for(int i =1; i<=4; i++){
			if(i==GameMaster.CurrentPlayer){
				GameMaster.FoulCount[i-1]++;	
			}
		}
		switch(FoulType)
		{
			case 0:
				//9ballを復活状態から進めないように
				if(!GameMaster.BallManager[9].LifeFlg){
					EventState = 0;
					GameState = 0;
				}
				NineBallReset();
			break;
			
			case 1:
				if(!GameMaster.BallManager[9].LifeFlg){
				Debug.Log("ナインボールがなくなってしまッタ");
					EventState = 0;
					GameState = 0;
				}else{
					EventState = 1;
					GameState = 0;
				}
				NineBallReset();
			break;
		}
			// NineBallReset runs before the turn passes, so its per-player sprite reset uses the
			// player who fouled.
			PlayerSubstitution();
	}

	/// <summary>
	/// Clears every per-shot flag that TurnJudgement reads (cushion hits, the cue ball's contact
	/// flags, PocketInFlg) and the outcome sprite states.
	/// </summary>
	public void NineBallReset ()
	{
		Debug.Log("NineBallReset");
		for(int i=0;i<=9;i++){
			BallManager[i].WallHitFlg = false;
		}
		NonWallHit = false;
		WallHitSearch = false;
		//当たり判定初期化
		GameMaster.BallManager[0].FastHit = false;
		GameMaster.BallManager[0].YoungNumberObjHit = false;

		GameMaster.BallManager[0].WallHitFlg = false;

		if(GameMaster.BallManager[1]!=null){
			GameMaster.BallManager[1].WallHitFlg = false;	
		}
		GameMaster.PocketInFlg = false;
	//視点変更
		GameMaster.ShotChanceFlg = true;
	//初期化
		ContinuationSpriteState = 0;
		ContinuationSprite.ProcessingCompletion = false;
       NormalReplacementState = 0;
		ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion = false;
		NoHitSpriteState = 0;
		ScratchSpriteState = 0;
		NoCushionSpriteState = 0;

	}
	
	/// <summary>
	/// Passes the turn, wrapping from PlayerNumberPeople back to 1 and calling itself again to skip
	/// penalized players; e.g. with three players and player 3 penalized, player 2 passes straight
	/// to player 1. It then flags anyone with exactly three fouls and, once one unflagged player
	/// remains, makes that player the winner.
	/// </summary>
	public void PlayerSubstitution ()
	{
		for(int i=0;i<=9;i++){
			BallManager[i].WallHitFlg = false;
		}
		NonWallHit = false;
		WallHitSearch = false;
		Debug.Log("プレイヤー人数" + GameMaster.PlayerNumberPeople);
		if(GameMaster.CurrentPlayer < GameMaster.PlayerNumberPeople){
			GameMaster.CurrentPlayer ++;
			
		}else if(GameMaster.CurrentPlayer == GameMaster.PlayerNumberPeople){
			GameMaster.CurrentPlayer = 1;
		}
		//3回ファウルしてたら
		if (Penalty[GameMaster.CurrentPlayer-1]){
			PlayerSubstitution();
		}
		
		bcum.GyroReset(0);
		
		for(int i=GameMaster.PlayerNumberPeople; i>0; i--){
			if(GameMaster.FoulCount[i-1] == 3){
				Penalty[i-1] = true;
				PenaltyCounter--;
			}
		}
		
		int NotPenaltyPlayerNum = 0;
		int Winner = 0;
		// Winner ends as the last unflagged index, the only one when the count is 1; e.g. two
		// players with player 1 flagged gives Winner 1, logged as 2P.
		for(int i=0;i<GameMaster.PlayerNumberPeople;i++){
			if(!Penalty[i]){
		    	Winner = i;
				NotPenaltyPlayerNum++;
			}
		}
		Debug.Log("生存者人数" + NotPenaltyPlayerNum);
	if(NotPenaltyPlayerNum == 1)
	{
		Debug.Log((Winner + 1) + "Pの勝利!!");
		VictoryPlayer = Winner;
		GameState = 3;	
	}
	}

	public void BallStartPos ()
	{
	
	// The cue ball goes to a random x between -300 and 300 at a fixed height and depth.
	GameMaster.BallObj[0].transform.position = new Vector3(UnityEngine.Random.Range(-300f,300f),20f,-361f);
		// Racks balls 9 down to 1. Ball 9 takes start position index 8 and ball 1 index 0, while
		// balls 2 to 8 draw slots 2 to 8 (Range(1,10) yields 1 to 9, and 1 and 9 are excluded) and
		// redraw until an unused slot comes up. Slot n maps to NineBallStartPosObj[n-1].
		int i = 9;
		while(i>0){
			int RandomPos = UnityEngine.Random.Range(1,10);
			if(!BallPosSet[RandomPos] && RandomPos != 9 && RandomPos != 1 && i != 9 && i != 1){
				GameMaster.BallObj[i].transform.rigidbody.angularVelocity = new Vector3(0,0,0);  
				GameMaster.BallObj[i].transform.rigidbody.velocity = new Vector3(0,0,0);
				GameMaster.BallManager[i].LifeFlg = true;
				GameMaster.BallManager[i].StopBall = true;
				GameMaster.BallObj[i].transform.position = NineBallStartPosObj[RandomPos-1].transform.position;
				GameMaster.BallObj[i].transform.rotation = Quaternion.Euler(270f, 180f, 0f);
				i--;
				BallPosSet[RandomPos] = true;
			}else if(i == 9){
				GameMaster.BallObj[i].transform.rigidbody.angularVelocity = new Vector3(0,0,0);  
				GameMaster.BallObj[i].transform.rigidbody.velocity = new Vector3(0,0,0);
				GameMaster.BallManager[i].LifeFlg = true;
				GameMaster.BallManager[i].StopBall = true;
				GameMaster.BallObj[i].transform.position = NineBallStartPosObj[8].transform.position;
				GameMaster.BallObj[i].transform.rotation = Quaternion.Euler(270f, 180f, 0f);
				BallPosSet[9] = true;
				i--;

			}else if(i == 1){
				GameMaster.BallObj[i].transform.rigidbody.angularVelocity = new Vector3(0,0,0);  
				GameMaster.BallObj[i].transform.rigidbody.velocity = new Vector3(0,0,0);
				GameMaster.BallManager[i].LifeFlg = true;
				GameMaster.BallManager[i].StopBall = true;
				GameMaster.BallObj[i].transform.position = NineBallStartPosObj[0].transform.position;
				GameMaster.BallObj[i].transform.rotation = Quaternion.Euler(270f, 180f, 0f);
				BallPosSet[1] = true;
				i--;
			}
		}
		
	//BallPosSetをリセット
		BallPosSet = new[]{false,false,false,false,false,false,false,false,false,false};
	}

	/// <summary>
	/// Three steps over successive calls: start the given player's change animation, wait for it,
	/// then finish per PostProcessing; 0 clears completion, ends the production and returns to
	/// judging, and 1 returns to GameState 0 with completion still set.
	/// </summary>
	public void SubstitutionProduction (int CurrentPlayer)
	{
		switch(ReplacementState){
			case 0:
				ProductionFlg = true;
				ReplacementSprite[CurrentPlayer-1].Initialization();
				ReplacementState = 1;
				break;
			case 1:
				if(ReplacementSprite[CurrentPlayer-1].ProcessingCompletion){
					ReplacementState = 2;
				}
				break;
			case 2:
				switch(PostProcessing)
				{
					case 0:
						ReplacementSprite[CurrentPlayer-1].ProcessingCompletion = false;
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
	/// <summary>
	/// Same three steps for the rack-won animation of a one-based player; the last step ends the
	/// production but leaves RackGetSpriteState at 2.
	/// </summary>
	public void RackGetProduction (int CurrentPlayer)
	{
	Debug.Log("ここを通りました");
		switch(RackGetSpriteState){
			case 0:
				ProductionFlg = true;
				RackGetSprite[CurrentPlayer-1].Initialization();
				RackGetSpriteState = 1;
				break;
			case 1:
			//モデルが動いている証拠
				if(RackGetSprite[CurrentPlayer-1].ProcessingCompletion){
					RackGetSpriteState = 2;
				}
				break;
			case 2:
				RackGetSprite[CurrentPlayer-1].ProcessingCompletion = false;
				ProductionFlg = false;
				
				break;
		}
	}

	/// <summary>
	/// Follows a legal shot that pocketed nothing: the shooter's fouls are cleared, the turn
	/// passes, and the new player's change animation plays before the per-shot reset.
	/// </summary>
	private IEnumerator ChangePlayer ()
	{
		Debug.Log("交代処理9ball");
		//代打交代用のフラグをおる＆プロダクトON
		ProductionFlg = true;
		//ファウルを白紙に戻す
		GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
		
		//プレイヤー交代
		PlayerSubstitution();

		ReplacementSprite[GameMaster.CurrentPlayer-1].Initialization();
		while(!ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion){
			yield return 0;
		}
		//代打交代用のフラグをおる＆プロダクトOFF
		ProductionFlg = false;
		//9ブッるのリセット
		NineBallReset();
	}
	/// <summary>
	/// Follows a pocketed ball other than the nine: the same player shoots again, and their fouls
	/// are cleared once the animation ends.
	/// </summary>
	private IEnumerator ContinuationPlayer()
	{
		//継続フラグON＆プロダクト
		ProductionFlg = true;
			ContinuationSprite.Initialization();
		while(!ContinuationSprite.ProcessingCompletion){
			yield return 0;
		}
		//継続フラグOFF&プロダクトOFF
		ProductionFlg = false;
		//リカバー
		GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
		Debug.Log("継続9ball");
		NineBallReset();
	}
	/// <summary>
	/// This coroutine and the two below share one shape: play their foul animation, then hand off
	/// to DedDisply.
	/// </summary>
	private IEnumerator NoHit()
	{
		Debug.Log("ノーヒット9ball");
		ProductionFlg = true;
		NoHitSprite.Initialization();
		while(!NoHitSprite.ProcessingCompletion){
			yield return 0;
		}
		//ノーヒット
		StartCoroutine("DedDisply");

	}
	
	private IEnumerator NoWallHit()
	{
		Debug.Log("ノークッション9ball");
		
		ProductionFlg = true;
		NoCushionSprite.Initialization();
		while(!NoCushionSprite.ProcessingCompletion){
			yield return 0;
		}
		
		StartCoroutine("DedDisply");
	}
	
	private IEnumerator  WhiteBallDed()
	{
		
		ProductionFlg = true;
		ScratchSprite.Initialization();
		while(!ScratchSprite.ProcessingCompletion){
			yield return 0;
		}
		StartCoroutine("DedDisply");
	}
	/// <summary>
	/// Shows the three-foul animation when the count is already 2, because NineBallFoul adds this
	/// foul only afterwards; e.g. 2 shows the animation and becomes 3, which PlayerSubstitution
	/// turns into a penalty.
	/// </summary>
	private IEnumerator  DedDisply()
	{
	//if three foul 
		if(GameMaster.FoulCount[GameMaster.CurrentPlayer-1] >=2){
			ThreeFoulSprite.Initialization();
			while(!ThreeFoulSprite.ProcessingCompletion){
				yield return 0;
			}
		}
		
		int FoulType = 1;
		NineBallFoul(FoulType);
	}
	
	/// <summary>
	/// player is the zero-based winner index, passed on once the game-set animation ends.
	/// </summary>
	private IEnumerator  GameSetAnim(int player)
	{
		Debug.Log ("ゲームセット起動");
		GameSetSprite.Initialization();
		while(!GameSetSprite.ProcessingCompletion){
			yield return 0;
		}
		Result.SendRackGetPlayer(player);		
	}

	


}
