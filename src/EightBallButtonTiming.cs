/*
 * Each frame, turns input on and off by game state. In state 1, the pause button and ball touch
 * are enabled only with window state 0 and no production. The breaking-ball button also needs
 * GM.ShotFlg.
 */
using UnityEngine;

public class EightBallButtonTiming : MonoBehaviour {

    public tk2dButton BreakingBallButton;
    public tk2dButton Pausebutton;

    public EightBallRules Rules;
    public BallControlUIMaster BallControlUI;
    public GameMaster GM;
    public BallTouchManager BallTouchManager;

    void Start () {
	
	}

    void Update () {

        if (Rules.GameState == 1)
        {
            //ボタンホールド
            if (BallControlUI.WindowPosState == 0 && Rules.ProductionFlg == false)
            {
                Pausebutton.enabled = true;
                BallTouchManager.enabled = true;
            }
            else
            {
                Pausebutton.enabled = false;
                BallTouchManager.enabled = false;
            }

            //ボタンホールド
            if (GM.ShotFlg && Rules.ProductionFlg == false)
            {
                BreakingBallButton.enabled = true;
            }
            else
            {
                BreakingBallButton.enabled = false;
            }
        }
        else
        {
            Pausebutton.enabled = false;
            BreakingBallButton.enabled = false;
        }
    }
}
