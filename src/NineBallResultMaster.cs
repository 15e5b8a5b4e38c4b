/*
 * Shows the end-of-rack result screen for the player in RackGetPlayer and animates it in.
 * SendRackGetPlayer stores the player and then activates the object, so Awake runs after the value
 * is set. Awake uses that value to choose the player sprite and places every element in its hidden
 * starting state: transparent, enlarged or shrunk, and buttons off to the sides. Start plays a win
 * or loss sound and launches the ResultAnimation coroutine, which moves those elements to their
 * final look on a fixed timeline. Start also requests ads, guarded by a try block.
 */
using UnityEngine;
using System.Collections;

public class NineBallResultMaster : MonoBehaviour {
    public Pausable Pausable; //ステータスバー
    //data
    public int RackGetPlayer; //スコアーを貰ったプレイヤーを取得

    //button
    public GameObject buttonTitle;
    public GameObject buttonLine;
    public GameObject buttonTwitter;
    public GameObject buttonRetry;

    //text
    public GameObject textResult;

    //img
    public GameObject textWinner;
    public GameObject textPlayer;
    public GameObject imgStarWing;

    //etc
    public GameObject effectStardust;

    /// <summary>
    /// 1-based player number built from RackGetPlayer. For example, RackGetPlayer 0 gives 1, which
    /// selects the sprite "text_result_1P".
    /// </summary>
    int no;
    public GameObject pauseWindow;
    //必要なもの
    //RackGetPlayer＝Playerはここまでで渡してね
    //StarEffectText

    /// <summary>
    /// ScreenTipControlでここの関数を呼び出して取得
    /// </summary>
    /// <param name="Player"></param>
    public void SendRackGetPlayer(int Player)
    {
        // The value must be stored before SetActive(true). Unity runs Awake on an inactive
        // object's first activation, and Awake reads RackGetPlayer straight away.
        RackGetPlayer = Player;
        gameObject.SetActive(true);
    }

    void Awake()
    {
        // Hides the pause window and the status bar while the result is shown.
        pauseWindow.SetActive(false);
        Pausable.gameObject.SetActive(false);
        no = RackGetPlayer + 1;
        // Alpha 0 and scale 5 are the starting point of the fade and shrink to alpha 1 and scale 1
        // in ResultAnimation.
        textPlayer.GetComponent<tk2dSprite>().color = new Vector4(1f, 1f, 1f, 0f);
        textPlayer.transform.localScale = new Vector3(5, 5, 1);
        if (PlayerPrefs.GetInt("CPUMode", 0) == 0)
        {
            textPlayer.GetComponent<tk2dSprite>().SetSprite("text_result_"+no+"P");
            
        }
        else
        {
            // In CPU mode the second player is the computer, so it gets the CP sprite instead of
            // "text_result_2P".
            if (no == 2)
                textPlayer.GetComponent<tk2dSprite>().SetSprite("text_result_CP");
            else
                textPlayer.GetComponent<tk2dSprite>().SetSprite("text_result_"+no+"P");
        }
        textWinner.GetComponent<tk2dSprite>().color = new Vector4(1f, 1f, 1f, 0f);
        textWinner.transform.localScale = new Vector3(5, 5, 1);
        imgStarWing.GetComponent<tk2dSprite>().color = new Vector4(1f, 1f, 1f, 0f);
        // The star wing starts at scale 0 and y 517, and ResultAnimation grows it and moves it up
        // to 546.
        imgStarWing.transform.localScale = new Vector3(0, 0, 1);
        imgStarWing.transform.localPosition = new Vector3(0, 517, -20);
        effectStardust.SetActive(false);

        textResult.GetComponent<tk2dSprite>().color = new Vector4(1f, 1f, 1f, 0f);

        // Start positions lie off to the sides. ResultAnimation slides the buttons in to x 198,
        // -251, -48 and -185.
        buttonRetry.transform.localPosition = new Vector3(750, 108, -10);
        buttonTitle.transform.localPosition = new Vector3(-900, 108, -10);
        buttonLine.transform.localPosition = new Vector3(-680, 308, -10);
        buttonTwitter.transform.localPosition = new Vector3(-650, 308, -10);
    }

	void Start ()
    {
        // Without CPU mode any winner counts as a clear. In CPU mode only player 1 (RackGetPlayer
        // 0) gets MissionClear, and any other winner gets MissionFailure.
        if (PlayerPrefs.GetInt("CPUMode", 0) == 0)   //CPUモードがOffなら
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("MissionClear");
        }
        else if (RackGetPlayer +1 ==1)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("MissionClear");
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("MissionFailure");
        }

        StartCoroutine("ResultAnimation");
        // Any exception in these calls lands in the catch and logs a note that the ad manager is
        // not in the scene. An exception in ShowInterstitial also skips the banner and rectangle
        // calls.
        try
        {
            AdManager.Instance.ShowInterstitial(0);
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
            AdManager.Instance.ShowRectangle(true);
        }
        catch
        {
            Debug.Log("注意:アドマネージャーがScene内にありません。");
        }
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Timeline: at 0s the texts fade in. At 0.7s the winner text, stardust and star wing appear
    /// and Retry slides in. At 0.8s LINE and Twitter slide in, and at 0.9s Title does. At 1.0s the
    /// player text is tinted.
    /// </summary>
    IEnumerator ResultAnimation()
    {
        iTween.ColorTo(textResult, iTween.Hash("a", 1f, "time", 3.0f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ColorTo(textPlayer, iTween.Hash("a", 1f, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(textPlayer, iTween.Hash("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutExpo));
        
        yield return new WaitForSeconds(0.7f);
        

        iTween.ColorTo(textWinner, iTween.Hash("a", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(textWinner, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));
        effectStardust.SetActive(true);
        iTween.ColorTo(imgStarWing, iTween.Hash("a", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(imgStarWing, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(imgStarWing, iTween.Hash("y", 546f, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(buttonRetry, iTween.Hash("x", 198f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(buttonLine, iTween.Hash("x", -251f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(buttonTwitter, iTween.Hash("x", -48f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(buttonTitle, iTween.Hash("x", -185f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));

        yield return new WaitForSeconds(0.1f);

        // Each case sets only the named colour channels and leaves the others at their current
        // value. For example, case 0 lowers red and blue to 0.6 and keeps green and alpha at 1.
        // Values outside 0 to 3 get no tint.
        switch (RackGetPlayer)
        {
            case 0:
                iTween.ColorTo(textPlayer, iTween.Hash("r", 0.6f, "b", 0.6f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.6f);
                break;
            case 1:
                if (PlayerPrefs.GetInt("CPUMode", 0) == 0) 
                {
                    iTween.ColorTo(textPlayer, iTween.Hash("g", 0.6f, "b", 0.6f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                }
                else
                {
                    iTween.ColorTo(textPlayer, iTween.Hash("r", 0.89f, "g", 0.62f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                }
                yield return new WaitForSeconds(0.6f);
                break;
            case 2:
                iTween.ColorTo(textPlayer, iTween.Hash("r", 0.4f, "g", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.6f);
                break;
            case 3:
                iTween.ColorTo(textPlayer, iTween.Hash("b", 0.6f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.6f);
                break;
        }
        
        
        yield return new WaitForSeconds(1.7f);
    }

}
