/*
 * Switches the pause menu among sound, rule and option panels by index, keeping each panel's
 * active state and its ButtonSpriteChange highlight flag in step. It leaves for the title or
 * select scene through FadeManager after hiding the ad banner. Start opens the rule panel.
 */
using UnityEngine;

public class PoseManager : MonoBehaviour {

	public GameObject[] PoseMode;
	public ButtonSpriteChange[] ButtonSpriteChange;


	/// <summary>
	/// These are indices into both PoseMode and ButtonSpriteChange. ModeChange walks PoseMode's
	/// length and indexes ButtonSpriteChange with the same index, so ButtonSpriteChange needs at
	/// least as many entries.
	/// </summary>
	private const int Sound = 0;
	private const int Rule  = 1;
	private const int Option = 2;

	public void Start()
    {
		ModeChange(Rule);
	}
	
	//オプションボタンが押された関数
	public void OptionOn(){
		ModeChange(Option);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
    }
	//ルール規約ボタンが押された場合の関数
    public void RuleOn()
    {
		ModeChange(Rule);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
    }
	//音設定ボタンが押された場合の関数
    public void SoundOn()
    {
		ModeChange(Sound);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
    }

    //モード変更
	public void ModeChange(int Mode)
	{
		//これらは番号が一致していたら画面を描写する
		for (int i = PoseMode.Length; i > 0; i-- )
		{
			if((i-1) == Mode)
			{
				PoseMode[i-1].SetActive(true);
				ButtonSpriteChange[i-1].ButtonOnFlg = true;
			}else
			{
				PoseMode[i-1].SetActive(false);
				ButtonSpriteChange[i-1].ButtonOnFlg = false;
			}
		}
	}

    public void TitleLoad()
    {
        // Any exception from the ad call is only logged, so the scene load below still happens.
        try
        {
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
        }
        catch
        {
            Debug.Log("アドマネージャーがScene内に存在しません");
        }
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);
    }

    public void ChallengeLoad()
    {
        if (AdManager.Instance != null) AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select", 0.5f);
    }

}
