/*
 * Each frame, enables or disables the pause button, ball touch input and break-ball button. The
 * choice depends on the nine-ball GameState and ProductionFlg, the ball-control window position,
 * and GameMaster's ShotFlg.
 */
using UnityEngine;

public class NineBallButtonTiming : MonoBehaviour {

	//ボタンの操作ボタン
	public tk2dButton BreakingBallButton;	//ブレイクボールボタン
	public tk2dButton Pausebutton;  //ポーズボタン

	//ルールマスター
	public NineBallRules Rules;

	//球撞き
	public BallControlUIMaster BallControlUI;

	public GameMaster GM;

	public BallTouchManager BallTouchManager;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		//ゲームの状態がプレイ中なら
		if (Rules.GameState == 1) {

			//球撞きが未使用のとき
			if(BallControlUI.WindowPosState == 0 && !Rules.ProductionFlg)
			{
				Pausebutton.enabled = true;
				BallTouchManager.enabled = true;
			}
			else
			{
				Pausebutton.enabled = false;
				BallTouchManager.enabled = false;
			}
			//動きが終わって白い玉が落とされてないとき
			if(GM.ShotFlg && !Rules.ProductionFlg)
			{
				BreakingBallButton.enabled = true;
			}
			else
			{
				BreakingBallButton.enabled = false;
			}
		} else {

			Pausebutton.enabled = false;
			BreakingBallButton.enabled = false;
		}
	}
}
