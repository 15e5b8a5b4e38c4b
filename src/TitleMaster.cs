/*
 * Runs the title screen. Start plays menu music, resets the gyro preference, hides three side
 * windows and sets up ads; on a first launch it opens a help window and disables the component
 * until that help is closed. TitleState drives button availability each frame: 0 before any mode
 * is picked, 1 after the first pick sends the button group to its end position, and 2 once one
 * window replaces another. The Battle, Setting and Help handlers share the
 * ButtleOn/HelpOn/SettingOn flags and pass windows between the SystemWindowPos anchors. Update
 * polls each Splitemove's ArrivalFlg, so buttons stay disabled until the relevant object reports
 * arrival.
 */
using UnityEngine;

public class TitleMaster : MonoBehaviour {

// 定数 宣言セクション
private string FirstStart_Title = "FirstStart_Title";

	public Splitemove TitleButtonObjMaster_Splitemove;
	public Splitemove BuckButton_Splitemove;
	public tk2dButton BuckButton_Button;

	public GameObject BuckButtonStartPos;
	public GameObject BuckButtonEndPos;
	public GameObject TitleButtonStartPos;
	public GameObject TitleButtonEndPos;
	
	/// <summary>
	/// Window anchors: a newly chosen window is snapped to index 2 and then targeted at index 1,
	/// the shown spot; the window it replaces is targeted at index 0.
	/// </summary>
	public GameObject[] SystemWindowPos = new GameObject[3];

	public ModeSerect ModeSerect;
	public ButtonSpriteChange Battle_ButtonSpriteChange;
	public ButtonSpriteChange Setting_ButtonSpriteChange;
	public ButtonSpriteChange Help_ButtonSpriteChange;
	public tk2dButton Buttle_Button;
	public tk2dButton Setting_Button;
	public tk2dButton Help_Button;
	/// <summary>
	/// Only TitleReturn sets this back to 0; the mode handlers move it from 0 to 1 and from 1 or 2
	/// to 2.
	/// </summary>
	private int TitleState = 0;
	/// <summary>
	/// Each mode handler leaves only its own flag set among these three.
	/// </summary>
	private bool ButtleOn;
	private bool HelpOn;
	private bool SettingOn;
	public Splitemove Move_Win_Buttle;
	public Splitemove Move_Win_Help;
	public Splitemove Move_Win_Setting;
	public BgmManager_Title BgmManager_Title;
	

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_Menu_0", true);
		// 0:4点エイム 1:3次元ジャイロ 2:ジャイロ(逆)
		PlayerPrefs.SetInt("MasterGyroType",0);
		// All three windows start aimed at the shown anchor but inactive; the handlers activate
		// only the chosen one.
		Move_Win_Buttle.target = SystemWindowPos[1];
		Move_Win_Help.target = SystemWindowPos[1];
		Move_Win_Setting.target = SystemWindowPos[1];
		Move_Win_Buttle.gameObject.SetActive (false);
		Move_Win_Help.gameObject.SetActive (false);
		Move_Win_Setting.gameObject.SetActive (false);
		Debug.Log ("広告関連設定");
		AdManager.Instance.ShowRectangle(false);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
		AdManager.Instance.ShowInterstitial (0);
		// 初回起動時処理
		if( PlayerPrefs.GetInt( FirstStart_Title, 0 ) == 0 )
		{
			Debug.Log ("初回起動です");
			FirstStartHelp_Title_Open ();
			// 初回起動フラグを立てる
			PlayerPrefs.SetInt( FirstStart_Title, 1 );
			// Disabling the component stops Update and makes TitleReturn, the three mode handlers
			// and CallengeSlect ignore clicks, since each checks this.enabled; the help overlay
			// methods check only ButtonEffect.
			this.enabled = false;
		}
		
	}

	public GameObject FirstStartHelpWindowMaster;
	
	// 初回起動ヘルプ 開放関数
	public void FirstStartHelp_Title_Open()
	{
		FirstStartHelpWindowMaster.SetActive( true );
	}
	
	// 初回起動ヘルプ 閉鎖関数
	public void FirstStartHelp_Title_CloseUp()
	{
		
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("BackButton_2");
			FirstStartHelpWindowMaster.SetActive( false );
			// Restores Update and the clicks that Start blocked on first launch.
			this.enabled = true;
	}


	// Update is called once per frame
	void Update () {

		// A development build's key for erasing every saved value; a release build ignores it.
		if (Debug.isDebugBuild && Input.GetKey (KeyCode.A)) {
			PlayerPrefs.DeleteAll ();
		}

		// GetKey is true on every frame the key is held, so ShowBead is called repeatedly, not
		// once per press.
		if (Input.GetKey (KeyCode.Escape)) {
			AdManager.Instance.ShowBead();
		}

		switch(TitleState){
			case 0:
				// After the button group arrives, the windows are snapped back to the shown anchor
				// so that the next pick starts from there; until then every button stays off.
				if(TitleButtonObjMaster_Splitemove.ArrivalFlg == true){
					Move_Win_Buttle.target = SystemWindowPos[1];
					Move_Win_Help.target = SystemWindowPos[1];
					Move_Win_Setting.target = SystemWindowPos[1];
					Move_Win_Buttle.gameObject.transform.position = SystemWindowPos[1].transform.position;
					Move_Win_Help.gameObject.transform.position = SystemWindowPos[1].transform.position;
					Move_Win_Setting.gameObject.transform.position = SystemWindowPos[1].transform.position;
					Buttle_Button.enabled = true;
					Help_Button.enabled = true;
					Setting_Button.enabled = true;
				}else{
					BuckButton_Button.enabled = false;
					Buttle_Button.enabled = false;
					Help_Button.enabled = false;
					Setting_Button.enabled = false;
				}
			break;

			case 1:
				// Reassigned every frame in state 1, so the back button keeps heading to its end
				// position.
				BuckButton_Splitemove.target = BuckButtonEndPos;
				if(TitleButtonObjMaster_Splitemove.ArrivalFlg == true){
					BuckButton_Button.enabled = true;
					// The button for the window already open stays disabled, so it cannot be
					// reopened.
					if(ButtleOn == false){
						Buttle_Button.enabled = true;
					}else{
						Buttle_Button.enabled = false;
					}
					if(HelpOn == false){
						Help_Button.enabled = true;
					}else{
						Help_Button.enabled = false;
					}
					if(SettingOn == false){
						Setting_Button.enabled = true;
					}else{
						Setting_Button.enabled = false;
					}
				}else{
					BuckButton_Button.enabled = false;
					Buttle_Button.enabled = false;
					Help_Button.enabled = false;
					Setting_Button.enabled = false;
				}
			break;
			
			case 2:
				// Buttons wait for the newly chosen window to arrive; while it moves, the final
				// else branch disables them all.
				if(ButtleOn == true && Move_Win_Buttle.ArrivalFlg == true){
					BuckButton_Button.enabled = true;
					Buttle_Button.enabled = false;
					Help_Button.enabled = true;
					Setting_Button.enabled = true;
				}else if(HelpOn == true && Move_Win_Help.ArrivalFlg == true){
					BuckButton_Button.enabled = true;
					Buttle_Button.enabled = true;
					Help_Button.enabled = false;
					Setting_Button.enabled = true;
				}else if(SettingOn == true && Move_Win_Setting.ArrivalFlg == true){
					BuckButton_Button.enabled = true;
					Buttle_Button.enabled = true;
					Help_Button.enabled = true;
					Setting_Button.enabled = false;
				}else{
					BuckButton_Button.enabled = false;
					Buttle_Button.enabled = false;
					Help_Button.enabled = false;
					Setting_Button.enabled = false;
				}
			break;
		}

	}

	public void TitleReturn(){
		// Undoes every pick: it clears the flags and sprite states, sends the button group and
		// back button to their start positions, and returns to state 0.
		if(this.enabled == true && ButtonEffect == true){
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
			TitleButtonObjMaster_Splitemove.target = TitleButtonStartPos;
			ButtleOn = false;
			HelpOn = false;
			SettingOn = false;
			Buttle_Button.enabled = true;
			Help_Button.enabled = true;
			Setting_Button.enabled = true;
			Battle_ButtonSpriteChange.ButtonOnFlg = false;
			Setting_ButtonSpriteChange.ButtonOnFlg = false;
			Help_ButtonSpriteChange.ButtonOnFlg = false;
			BuckButton_Button.enabled = false;
			BuckButton_Splitemove.target = BuckButtonStartPos;
			TitleState = 0;
		}
	}

	public void BattleModeSetting(){
		// Gravity is set before the enabled and ButtonEffect check, so it changes even when the
		// click is ignored; CallengeSlect sets it to -900.
		Physics.gravity = new Vector3(0 , - 1800 , 0 );	//重力(デフォ　-900f )	
		if(this.enabled == true && ButtonEffect == true){
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
			// The first pick only activates its window and moves the button group; later picks
			// swap windows through the anchors.
			if(TitleState == 0){
				Move_Win_Buttle.gameObject.SetActive (true);
				Move_Win_Help.gameObject.SetActive (false);
				Move_Win_Setting.gameObject.SetActive (false);
				ButtleOn = true;
				HelpOn = false;
				SettingOn = false;
				Battle_ButtonSpriteChange.ButtonOnFlg = true;
				TitleButtonObjMaster_Splitemove.target = TitleButtonEndPos;
				TitleState = 1;
			}else if(TitleState >= 1){
				// Snapping to index 2 before targeting index 1 makes the window travel from the
				// entry spot. For example, with Help open and Battle clicked, Battle jumps to
				// anchor 2 and heads to 1, Help heads to 0, HelpOn is cleared and the state
				// becomes 2.
				Move_Win_Buttle.gameObject.transform.position = SystemWindowPos[2].transform.position;
				Move_Win_Buttle.target = SystemWindowPos[2];
				Move_Win_Buttle.gameObject.SetActive (true);
				Move_Win_Buttle.target = SystemWindowPos[1];
				ButtleOn = true;
				Battle_ButtonSpriteChange.ButtonOnFlg = true;
				if(HelpOn == true){
					Help_ButtonSpriteChange.ButtonOnFlg = false;
					Move_Win_Help.target = SystemWindowPos[0];
					SettingOn = false;
					HelpOn = false;
				}else if(SettingOn == true){
					Setting_ButtonSpriteChange.ButtonOnFlg = false;
					Move_Win_Setting.target = SystemWindowPos[0];
					HelpOn = false;
					SettingOn = false;
				}
				TitleState = 2;
			}
		}
	}
	
	public void SettingModeSetting(){
		if(this.enabled == true && ButtonEffect == true){
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
			if(TitleState == 0){
				Move_Win_Buttle.gameObject.SetActive (false);
				Move_Win_Help.gameObject.SetActive (false);
				Move_Win_Setting.gameObject.SetActive (true);
				ButtleOn = false;
				HelpOn = false;
				SettingOn = true;
				Setting_ButtonSpriteChange.ButtonOnFlg = true;
				TitleButtonObjMaster_Splitemove.target = TitleButtonEndPos;
				TitleState = 1;
			}else if(TitleState >= 1){
				// Same swap as in the battle handler: the Setting window enters from anchor 2
				// while whichever window was open heads to anchor 0.
				Move_Win_Setting.gameObject.transform.position = SystemWindowPos[2].transform.position;
				Move_Win_Setting.target = SystemWindowPos[2];
				Move_Win_Setting.gameObject.SetActive (true);
				Move_Win_Setting.target = SystemWindowPos[1];
				SettingOn = true;
				Setting_ButtonSpriteChange.ButtonOnFlg = true;
				if(HelpOn == true){
					Help_ButtonSpriteChange.ButtonOnFlg = false;
					Move_Win_Help.target = SystemWindowPos[0];
					ButtleOn = false;
					HelpOn = false;
				}else if(ButtleOn == true){
					Battle_ButtonSpriteChange.ButtonOnFlg = false;
					Move_Win_Buttle.target = SystemWindowPos[0];
					HelpOn = false;
					ButtleOn = false;
				}
				TitleState = 2;
			}
		}
	}
	
	public void HelpModeSetting(){
		if(this.enabled == true && ButtonEffect == true){
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
			if(TitleState == 0){
				Move_Win_Buttle.gameObject.SetActive (false);
				Move_Win_Help.gameObject.SetActive (true);
				Move_Win_Setting.gameObject.SetActive (false);
				ButtleOn = false;
				HelpOn = true;
				SettingOn = false;
				Help_ButtonSpriteChange.ButtonOnFlg = true;
				TitleButtonObjMaster_Splitemove.target = TitleButtonEndPos;
				TitleState = 1;
			}else if(TitleState >= 1){
				// Same swap for the Help window, replacing either the Setting or the Battle
				// window.
				Move_Win_Help.gameObject.transform.position = SystemWindowPos[2].transform.position;
				Move_Win_Help.target = SystemWindowPos[2];
				Move_Win_Help.gameObject.SetActive (true);
				Move_Win_Help.target = SystemWindowPos[1];
				HelpOn = true;
				Help_ButtonSpriteChange.ButtonOnFlg = true;
				if(SettingOn == true){
					Setting_ButtonSpriteChange.ButtonOnFlg = false;
					Move_Win_Setting.target = SystemWindowPos[0];
					ButtleOn = false;
					SettingOn = false;
				}else if(ButtleOn == true){
					Battle_ButtonSpriteChange.ButtonOnFlg = false;
					Move_Win_Buttle.target = SystemWindowPos[0];
					SettingOn = false;
					ButtleOn = false;
				}
				TitleState = 2;
			}
		}
	}

	/// <summary>
	/// Gates the mode handlers and the help overlays; it is cleared while a rule help overlay is
	/// open, and nothing here sets it before the first click, so its starting value comes from the
	/// scene.
	/// </summary>
	public bool ButtonEffect;

	public GameObject NineBallHelpObj;
	public GameObject EightBallHelpObj;

	public ResultFade ResultFade;

	/// <summary>
	/// Opening requires ButtonEffect, so a second overlay cannot open over the first.
	/// </summary>
	public void NineBallHelp_On(){
		if (ButtonEffect == true) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
			ResultFade.Initialization (0, 0f);
			NineBallHelpObj.SetActive (true);
			ButtonEffect = false;
		}
	}
	/// <summary>
	/// Closing has no guard, so it always restores ButtonEffect to true.
	/// </summary>
	public void NineBallHelp_Off(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("BackButton_2");
		ResultFade.Initialization (1, 0.5f);
		NineBallHelpObj.SetActive (false);
		ButtonEffect = true;
	}

	public void EightBallHelp_On(){
		if (ButtonEffect == true) {
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
			ResultFade.Initialization (0, 0f);
			EightBallHelpObj.SetActive (true);
			ButtonEffect = false;
		}
	}
	/// <summary>
	/// Mirrors NineBallHelp_Off for the eight-ball overlay.
	/// </summary>
	public void EightBallHelp_Off(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("BackButton_2");
		ResultFade.Initialization (1, 0.5f);
		EightBallHelpObj.SetActive (false);
		ButtonEffect = true;
	}

	public void LORMERIOButton_On(){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	public void CallengeSlect(){
		// Gravity is set even when the click is ignored; this value matches the default noted in
		// the comment.
		Physics.gravity = new Vector3(0 , -900 , 0 );	//重力(デフォ　-900f )	
		if(this.enabled == true && ButtonEffect == true){
			// The banner is hidden before the Select scene is loaded with a 0.5 fade time.
			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select", 0.5f);
		}
	}
}
