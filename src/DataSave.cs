/*
 * Starts an eight-ball game from the title screen: when TitleMaster.ButtonEffect is set, GameStart
 * stores mode and player settings in PlayerPrefs and fades into the "EightBall" scene.
 */
using UnityEngine;

public class DataSave : MonoBehaviour 
{

	public TitleMaster TitleMaster;
	public PeopleSelectChangeMaster PeopleSelectChangeMaster;
	public ScrollMaster_ButtleSetting ScrollMaster_EightBall;

	void Update () 
	{
	
	}

	public void GameStart ()
	{
		if(TitleMaster.ButtonEffect)
		{
			PeopleSelectChangeMaster.ChangeEnd=true;
			AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, false);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
			
			PlayerPrefs.SetInt ("GameTypeNumber", 1);
			
			PlayerPrefs.SetInt ("People", PlayerPrefs.GetInt ("EightBall_Player", 0) + 1);
			
			// The test reduces to EightBall_Player == 0, so 0 gives People 1 with CPUMode 1, and 1
			// gives People 2 with CPUMode 0.
			if (((PlayerPrefs.GetInt ("EightBall_Player", 0) + 1) + 1) - 1 == 1)
			{
				PlayerPrefs.SetInt ("CPUMode", 1);
			}
			else
			{
				PlayerPrefs.SetInt ("CPUMode", 0);
			}
			
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("EightBall", 0.5f);
			
		}		
	}



}
