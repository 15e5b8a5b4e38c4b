/*
 * Toggles pause on Escape or through PauseOn/PauseOff. It flips the shared Pausable.pausing flag,
 * disables or re-enables the pause and breaking-ball buttons, plays a sound, re-initialises
 * ResultFade and shows or hides the help window. TitleLoad fades to the title scene. Start must
 * run before any pause request, because PauseOn reads the object that Start finds.
 */
using UnityEngine;

public class GamePauseState : MonoBehaviour {
    public ResultFade ResultFade;
    public Pausable Pausable;
    public GameObject HelpWindow;

    public tk2dButton PauseButton;
    public tk2dButton BreakingBallButton;

    GameObject pausable;

    // Use this for initialization
    void Start()
    {
        pausable = GameObject.Find("PausaMaster");
    }
    

    // Update is called once per frame
    void Update()
    {
        //Escキーで一時停止
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!Pausable.pausing)
            {
                PauseOn();
            }
            else
            {
                PauseOff();
            }
        }
    }
    
    public void PauseOn()
    {
        // Pausing is refused while the PausaMaster object is inactive. PauseOff has no such check,
        // so Escape can always unpause.
        if (!pausable.activeSelf)
        {

            return;
        }

        PauseButton.enabled         = false;
        BreakingBallButton.enabled  = false;

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        Pausable.pausing = true;
        ResultFade.Initialization(0, 0f);
        HelpWindow.SetActive(true);
    }

    public void PauseOff()
    {
        PauseButton.enabled         = true;
        BreakingBallButton.enabled  = true;

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("BackButton_2");
        Pausable.pausing = false;
        ResultFade.Initialization(1,0.5f);
        HelpWindow.SetActive(false);
    }

    public void TitleLoad()
    {
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("title", 0.5f);
    }
}
