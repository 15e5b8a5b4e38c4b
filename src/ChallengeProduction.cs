/*
 * Runs the challenge scene as a per-frame state machine in GameState, from stage setup through the
 * intro production, play, and the clear or failure result. Start plays BGM, applies the white ball
 * texture, and disables the gameplay scripts, so nothing gameplay-related runs until state 4 turns
 * them back on. Each Update first sets the three buttons' enabled flags through ButtonActive, then
 * advances GameState. States 0 to 3 wait on ad loading, window resizes, a tap and the start
 * animation. States 5 and 6 fade the screen and open the result window. ChallengeRules writes 5 or
 * 6 into GameState to end play, and this class reacts on the following frames.
 */
using UnityEngine;

public class ChallengeProduction : MonoBehaviour
{
	public SettingChallengeMode SettingChallengeMode;							//ステージ設定スクリプト
	
	/// <summary>
	/// Copied from the saved productionSkip flag on every frame spent in state 0, then read once in
	/// state 1.
	/// </summary>
	bool				DirectorSkip =false;									//初期化時のスキップ用	

	/// <summary>
	/// Values 0 to 3 are the intro steps. Values 4, 5 and 6 are State.play, State.clear and
	/// State.exit.
	/// </summary>
	public	int			GameState = 0;											//ゲームの状態管理
	/// <summary>
	/// 0 means waiting for the tap that starts the second resize. 1 means waiting for that resize
	/// to report AminEnd.
	/// </summary>
	public	int			WindowAnimEnd = 0;										//ウインドウの移動終了フラグ用
	public	int			StartAnimState = 0;										//初期化完了ステート変更用
	public	MultipleAchAnim	GameStertAnim;										//ゲームスタートのアニメーション

	public GameObject 	TouchManager;											//タッチマネージャー
	public GameObject 	ChallengeRule;											//ルール表示ターゲット
	public ResultWindowResize ResizeAnimation;										//リサイズアニメーション			
	/// <summary>
	/// 0 runs the fade and 1 shows the result window. The clear and failure branches share this
	/// value and ResultFadeState, and neither is reset here.
	/// </summary>
	public int			ResultState;											//アニメーションステート確認用
	public ResultFade	ResultFade;												//リザルトウインドウ用フェード
	public int			ResultFadeState;										//リザルトでの操作ステート変更用

	public ResultWindowResize 	ResultWindowResize;									//リザルトウインドウ用アニメーション

	public GameObject	ClearText;												//クリアテキスト
	public GameObject	Failure;												//失敗テキスト
	public GameObject	Buck;													//バックグラウンド

	public ChallengeMaster ChallengeMaster;										//ステージマスタースクリプト
	public ChallengeRules ChallengeRules;											//ルールスクリプト
	public ArrowRote ArrowRote;														//矢印スクリプト
	
	public ButtonSpriteChange GyroControlButton_ButtonSpriteChange;				//ジャイロコントロールボタンスクリプト
	public Splitemove GyroControlWindowMove_Splitemove;								//ジャイロコントロールスプライトムーブスクリプト
	
	/// <summary>
	/// ButtonActive indexes elements 0, 1 and 2, so the array needs at least three entries.
	/// </summary>
	public tk2dButton[] UIButton;													//ボタン
	public bool ResetButtonOn;														//リセットボタンフラグ
	
	public ChallengeResultWindowAnimMaster ChallengeResultWindowAnimMaster;			//リザルトウインドウアニメーションスクリプト
	public GameObject ResultWindowUI;												//リザルトウインドウ						
	public Pausable		pausable;													//ポーズスクリプト

	public ResultFade MissionBg;													//ミッションバックグラウンド
	/// <summary>
	/// One-shot guard, so MissionBg is initialised with mode 1 only on the first play frame.
	/// </summary>
	bool FadeBgRelease=false;														//フェードバックグラウンド解除
	[SerializeField] MeshRenderer biriyadoBall_00_JumpBallDamy_Renderer;			//白球残像ゲームオブジェクト用
	[SerializeField] Material[] WhiteBallTextures;									//白球テクスチャ

	/// <summary>
	/// While true, state 0 cannot advance. Only GameStart sets it back to false.
	/// </summary>
	public bool NextButttonInput = false;											//初期化時の入力

	bool MissionBgAchAnimSet = false;												//アニメーションをセットしたかどうか

	// GameState values under the names other scripts use.
	public static class State { public const int play = 4, clear = 5, exit = 6; }
	/// <summary>
	/// Judgment shares the value 4 with State.play.
	/// </summary>
	public enum GameStates { Judgment = 4 }

	void Start ()
	{
		// When a native ad reservation exists, GameStart is registered as the load callback and
		// input is held until it fires. Otherwise NextButttonInput stays false and state 0
		// advances on the first frame.
		AdManager.Instance.RefreshNativeAd (0);										//アイモバイルネイティブ広告索敵開始（FULL）
		if (NativeAdManager.mIsReservation) {
			AdManager.Instance.ShowNativeAd (1, true);								//読み込み出来て入ればプロダクションでネイティブ広告を出す
			Debug.Log ("NativeLoadStart");
			AdManager.Instance.NativeLoadStart (GameStart);
			NextButttonInput = true;												//入力制限開始
		} else {
			AdManager.Instance.RefreshNativeAd (1);									//アイモバイルネイティブ広告索敵開始（Banner）
		}

		//BGM選択
		if (PlayerPrefs.GetInt ("challengeBGM_InitialSetting", 0) == 0) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("Billiards9_BGM_Mission_" + 0, true);
			PlayerPrefs.SetInt ("challengeBGM_No", 0);
			PlayerPrefs.SetInt ("challengeBGM_InitialSetting", 1);
		} else {
			// Rotates the stored track number 0 → 1 → 2 → 0. For example, a stored 2 plays track
			// 0, and a stored 1 plays track 2.
			int BGM_ID = PlayerPrefs.GetInt ("challengeBGM_No", 0);
			if (BGM_ID >= 2) {
				BGM_ID = 0;
			} else {
				BGM_ID += 1;
			}
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("Billiards9_BGM_Mission_" + BGM_ID, true);
			PlayerPrefs.SetInt ("challengeBGM_No", BGM_ID);
		}

		int designNo = PlayerPrefs.GetInt("WhiteBallDesign",0);							//白球テクスチャー変更	
		// The saved design number indexes WhiteBallTextures directly, so it must be less than the
		// array's length.
		biriyadoBall_00_JumpBallDamy_Renderer.material = WhiteBallTextures[designNo];

		// These scripts stay disabled until state 4 re-enables them. Unity therefore also delays
		// their Start, such as ChallengeRules snapshotting ball positions, until play begins.
		ChallengeMaster.enabled = false;											//ステージマスター OFF
		ChallengeRules.enabled = false;												//ルール OFF
		ArrowRote.enabled = false;													//弓矢 OFF
		TouchManager.SetActive(false);												//タッチマネージャーOFF
		ChallengeRule.SetActive(false);												//ルール OFF

		// Any exception from the ad calls is caught and only logged, so the scene keeps running
		// when no ad manager exists.
		try {
			AdManager.Instance.ShowRectangle (false);								//アイモバイル長方形広告OFF
			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);		//アイモバイルバナー広告ON
		} catch {
			Debug.Log ("このシーンから再生してますのでアイモバイルマネージャーがありません");
		}
	}
	
	/// <summary>
	/// Passed to AdManager.NativeLoadStart in Start. Clearing the flag lets state 0 move on to 1.
	/// </summary>
	public void GameStart()															//初期化完了後に呼ばれる
	{
		NextButttonInput = false; //入力制限停止
	}
	
	//--------------------------------------------------------
	// 更新
	//--------------------------------------------------------		
	void Update () 
	{
		// Buttons follow the state as it is at the start of the frame, so a state change made
		// below takes effect on the buttons one frame later.
		ButtonActive (GameState);
		switch (GameState) {
		case 0 /*ステージ作成 */:
			//--------------------------------------------------
			//ステージ作成
			//--------------------------------------------------
			if (!MissionBgAchAnimSet) {
				MissionBg.Initialization (0, 0.0f);
				MissionBgAchAnimSet = true;
			} 

			DirectorSkip = SaveLoad.data.tempData.productionSkip ;					//直前のシーンから初期化完了終了まで済ませていいか確認

			// Called every frame until the stage reports completion.
			if (!SettingChallengeMode.ProcessingCompletion) {						//ステージ作成終了チェック
				SettingChallengeMode.Initialization ();								//ステージ作成
			} 

			// Advancing depends only on NextButttonInput, not on ProcessingCompletion.
			if (!NextButttonInput) {												//NextButttonInput = false で次のステートへ
				GameState = 1;
			}
			break;
		case 1 /*プロダクションスキップチェック */:
			if (DirectorSkip) {														//プロダクションスキップしていたら次のステートへ
				// The skip flag is consumed so that the next load plays the production again.
				// ChallengeRules.Reset sets it true before reloading. Skipping bypasses states 2
				// and 3, and state 4 then decides TouchManager itself.
				SaveLoad.data.tempData.productionSkip = false;
				GameState = State.play;
			} else {																//しないならリサイズ開始
				TouchManager.SetActive(false);										//タッチマネージャーOFF
				ChallengeRule.SetActive(false);										//ルール OFF
				// Set on every frame while waiting for AminEnd.
				ResizeAnimation.ResizeState = 1;									//ウィンドウリサイズ
				if (ResizeAnimation.AminEnd) {										//終了していたら次のステートへ
					GameState = 2;
				}
			}
			break;
		case 2 /*カメラ移動 */:
			//--------------------------------------------------
			//カメラ移動
			//--------------------------------------------------
			TouchManager.SetActive(false);											//タッチマネージャーＦＬＧ OFF
			ChallengeRule.SetActive(false);											//ルール OFF
						
			switch (WindowAnimEnd) {												//ウィンドウリサイズ
			case 0:
				// Cleared every frame while waiting for the tap, so the AminEnd left over from the
				// first resize cannot satisfy case 1 immediately.
				ResizeAnimation.AminEnd = false;
				// True on the frame the primary mouse button or touch is released.
				if (Input.GetMouseButtonUp (0)) {									//ゲーム開始時にタッチしたら広角に
					ResizeAnimation.ResizeState = 2;
					WindowAnimEnd = 1;
				}
				break;
			case 1:
				if (ResizeAnimation.AminEnd) {										//終了していたら次のステートへ
					GameState = 3;
				}
				break;
			}
			break;
		case 3 /*ゲームスタートアニメーション */:
			//--------------------------------------------------
			//ゲームスタートアニメーション
			//--------------------------------------------------
			switch (StartAnimState) {
			case 0:
				// Started once, then case 1 polls ProcessingCompletion.
				GameStertAnim.Initialization ();
				StartAnimState=1;
				break;
			case 1:
				if (GameStertAnim.ProcessingCompletion) {							//終了したらタッチマネージャー ON
					TouchManager.SetActive(true);
					GameState = State.play;
				}
				break;			
			} 			
			break;
		case State.play /*ゲーム中 */:
			//--------------------------------------------------
			//ゲーム中
			//--------------------------------------------------
			if (!FadeBgRelease) {
				MissionBg.Initialization (1, 0.7f);
				FadeBgRelease = true;
			} 

			// Enabling these scripts for the first time also triggers their Start.
			if (!ChallengeMaster.enabled) {											//ステージマスター ON
				ChallengeMaster.enabled = true;
			}
			if (!ChallengeRules.enabled) {											//ルール ON
				ChallengeRules.enabled = true;
			}
			if (!ArrowRote.enabled) {												//弓矢 ON
				ArrowRote.enabled = true;
			}
			if (!ChallengeRule.activeSelf) {										//ルール文 ON
				ChallengeRule.SetActive(true);
			}

			// Re-evaluated every frame. Touch input is live only while the gyro button is off and
			// its window has reached position.
			if(!GyroControlButton_ButtonSpriteChange.ButtonOnFlg && GyroControlWindowMove_Splitemove.ArrivalFlg){	//ジャイロコントロールボタンがOFFかつ、スプライトが可動域にある時にタッチマネージャーON 
				TouchManager.SetActive(true);
			}else{
					TouchManager.SetActive(false);
			}
			break;
		case State.clear /*成功 */:
			//--------------------------------------------------
			//成功
			//--------------------------------------------------
			if(SettingChallengeMode.BallControlUIMaster.WindowPosState==1){			//ボールコントロールウインドウが上がっているなら下げる
				SettingChallengeMode.BallControlUIMaster.MoveChange();
			}
			ArrowRote.enabled = false;												//弓矢 OFF
			TouchManager.SetActive(false);											//タッチマネージャーOFF
			
			switch (ResultState) {
			case 0:
				switch (ResultFadeState) {											//画面をフェードアウトさせる
				case 0:
					ResultFade.Initialization(0,0.0f);
					ResultFadeState = 1;
					break;
				case 1:
					if(ResultFade.ProcessingCompletion){							//終了したら次のステートへ
						ResultState = 1;
					}
					break;			
				} 
				break;
			case 1:
				// ChallengeResultWindowAnimMaster reads ButtonCheck in its Start, which runs after
				// this activation, so the value must be written first. Both lines repeat every
				// frame while ResultState is 1.
				ChallengeResultWindowAnimMaster.ButtonCheck = 1;					//リザルトウインドウアニメーションスクリプト　成功画像に変更
				ResultWindowUI.SetActive(true);										//リザルトウインドウ アクティブ化
				break;
			}
			break;
		case State.exit /*失敗 */:
			//--------------------------------------------------
			//失敗
			//--------------------------------------------------
			ArrowRote.enabled = false;												//弓矢 OFF
			TouchManager.SetActive(false);											//タッチマネージャーOFF
			
			switch (ResultState) {
			case 0:
				switch (ResultFadeState) {											//画面をフェードアウトさせる
				case 0:
					ResultFade.Initialization(0,0.0f);
					ResultFadeState = 1;
					break;
				case 1:
					if(ResultFade.ProcessingCompletion){							//終了したら次のステートへ
						ResultState = 1;
					}
					break;			
				} 
				break;
			case 1:
				// Any value other than 1 makes the result window play the failure animation.
				ChallengeResultWindowAnimMaster.ButtonCheck = 2;					//リザルトウインドウアニメーションスクリプト　失敗画像に変更
				ResultWindowUI.SetActive(true);										//リザルトウィンドウ アクティブ化
				break;
			}
			break;
		}	
	}

	/// <summary>
	/// Only play (4) can enable buttons. When not paused, button 1 follows the gyro condition.
	/// While ShotFlg is true, button 0 is on and button 2 follows the gyro condition. While ShotFlg
	/// is false, buttons 0 and 2 are both on. States outside 0 to 6 leave the buttons unchanged.
	/// </summary>
	public void ButtonActive(int StateTemp)											//受け取ったステートにそったボタンのアクティブ化
	{	
		bool FlgA = true;

		switch (StateTemp) {
		case 0:
			UIButton [0].enabled = false;
			UIButton [1].enabled = false;
			UIButton [2].enabled = false;
			break;
		case 1:
			UIButton [0].enabled = false;
			UIButton [1].enabled = false;
			UIButton [2].enabled = false;
			break;
		case 2:
			UIButton [0].enabled = false;
			UIButton [1].enabled = false;
			UIButton [2].enabled = false;
			break;
		case 3:
			UIButton [0].enabled = false;
			UIButton [1].enabled = false;
			UIButton [2].enabled = false;
			break;
		case State.play:
			bool PauseActive = pausable.pausing;
			
			if(!PauseActive){

				if(ChallengeMaster.ShotFlg){										//撃っているなら中断できるようにする
					if(!GyroControlButton_ButtonSpriteChange.ButtonOnFlg && GyroControlWindowMove_Splitemove.ArrivalFlg){
						UIButton [0].enabled = true;
						UIButton [2].enabled = true;
					}else{
						UIButton [0].enabled = true;
						UIButton [2].enabled = false;
					}
				}else{
					UIButton [0].enabled = true;
					UIButton [2].enabled = true;
				}

				if(!GyroControlButton_ButtonSpriteChange.ButtonOnFlg && GyroControlWindowMove_Splitemove.ArrivalFlg){
					UIButton [1].enabled = true;
				}else{
					UIButton [1].enabled = false;
				}
			}else if (PauseActive == FlgA) {
				UIButton [0].enabled = false;
				UIButton [1].enabled = false;
				UIButton [2].enabled = false;
			} 
			break;
		case State.clear:
			UIButton [0].enabled = false;
			UIButton [1].enabled = false;
			UIButton [2].enabled = false;
			break;
		case State.exit:
			UIButton [0].enabled = false;
			UIButton [1].enabled = false;
			UIButton [2].enabled = false;
			break;
		}
	}
}
