/*
 * Drives the title's settings panel and the pause menu's BgmManager through simulated input, then
 * checks volumes, knob positions, saved PlayerPrefs and played samples. Tests build a title with
 * Title or SettingPanel and move sliders with Drag and Release, each of which sends a mouse
 * message to the slider and steps one frame. The track runs from x -100 to 100, so a knob at x
 * gives a volume of (x + 100) / 200 and an anchor distance of x + 100, saved beside the volume.
 * Buttons made with Button deliver their message to a chosen object, so mute and cue-ball controls
 * can be wired up by hand.
 */
using UnityEngine;
using Xunit;

/// <summary>The title's settings panel (volume sliders, mute buttons, cue-ball design) and the pause menu's sound tab.</summary>
public class SettingsTests : Host
{
    /// <summary>The title after the first launch, in the given language (0 Japanese, 1 English).</summary>
    public static TitleScene Title(int language = 0)
    {
        // Marking the first start as done skips the first-launch help, which otherwise keeps the
        // title disabled, and the language is given directly instead of being left to the system.
        PlayerPrefs.SetInt("FirstStart_Title", 1);
        PlayerPrefs.SetInt("LanguageSetUp_Text", 1);
        PlayerPrefs.SetInt("Language", language);
        TitleScene s = TitleScene.Build();
        Run(0.5f);
        return s;
    }

    static TitleScene SettingPanel()
    {
        TitleScene s = Title();
        Assert.True(s.SettingButton.Press());
        // The four seconds cover the settings window sliding into place before the tests touch its
        // sliders.
        Run(4f);
        return s;
    }

    /// <summary>The host's drag: the mouse over the given world x, OnMouseDrag, one frame.</summary>
    static void Drag(Slider slider, float worldX)
    {
        // The screen point keeps the knob's own y, so only the horizontal mouse position changes.
        // A point past either end of the track is clamped to that end.
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(worldX, slider.transform.position.y, 0));
        slider.SendMessage("OnMouseDrag");
        PlayerLoop.RunFrame();
    }

    static void Release(Slider slider)
    {
        // Only the release saves the volume and anchor distance. While dragging, only the live
        // sources change.
        slider.SendMessage("OnMouseUp");
        PlayerLoop.RunFrame();
    }

    static tk2dButton Button(string name, Transform parent, string message, GameObject target = null)
    {
        GameObject go = TitleScene.Obj(name, parent);
        go.AddComponent<tk2dSprite>();
        var button = go.AddComponent<tk2dButton>();
        button.targetObject = target ?? go;
        button.messageName = message;
        return button;
    }

    [Fact]
    public void SliderStartsFromTheSavedValueAndADragSetsPlaysAndSavesTheVolume()
    {
        PlayerPrefs.SetFloat("BgmVolume", 0.5f);
        PlayerPrefs.SetFloat("BgmAnchorDistance", 100f);
        TitleScene s = SettingPanel();
        Assert.Equal(0.5f, s.Audio.BgmSource.volume, 3);
        Assert.Equal(0f, s.BgmSlider.transform.position.x, 3);        // half way between -100 and 100
        Assert.Equal(0.5f, s.Bgm.bgm.volume, 3);

        // Worked example: x 50 gives (50 + 100) / 200 = 0.75, and the anchor distance saved on
        // release is 150.
        Drag(s.BgmSlider, 50f);
        Assert.Equal(50f, s.BgmSlider.transform.position.x, 3);
        Assert.Equal(0.75f, s.BgmSlider.Percentage, 3);
        Assert.Equal(0.75f, s.Audio.BgmSource.volume, 3);             // pushed while dragging
        Assert.Equal(0.75f, s.Bgm.bgm.volume, 3);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("BgmVolume"), 3);     // saved only on release
        Release(s.BgmSlider);
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("BgmVolume"), 3);
        Assert.Equal(150f, PlayerPrefs.GetFloat("BgmAnchorDistance"), 3);

        s.Audio.SeSource.played.Clear();
        // Worked example: x -60 gives (-60 + 100) / 200 = 0.2. BGM stays at 0.75, so each slider
        // drives only its own source.
        Drag(s.SeSlider, -60f);
        Release(s.SeSlider);
        Assert.Equal(0.2f, s.Audio.SeSource.volume, 3);
        Assert.Equal(0.2f, s.Bgm.Se.volume, 3);
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("SeVolume"), 3);
        Assert.Equal(new[] { "se_ok" }, s.Audio.SeSource.played);     // the SE slider plays a sample on release
        Assert.Equal(0.75f, s.Audio.BgmSource.volume, 3);

        // The next start places both knobs where they were left.
        Application.Quit();
        // Saved prefs survive the restart, so the new panel rebuilds knob positions and source
        // volumes from them.
        Restart();
        s = SettingPanel();
        Assert.Equal(50f, s.BgmSlider.transform.position.x, 3);
        Assert.Equal(-60f, s.SeSlider.transform.position.x, 3);
        Assert.Equal(0.75f, s.Audio.BgmSource.volume, 3);
        Assert.Equal(0.2f, s.Audio.SeSource.volume, 3);
    }

    [Theory]
    [InlineData(-500f, -100f, 0f)]
    [InlineData(500f, 100f, 1f)]
    public void SliderDraggedPastAnEndStaysAtThatEnd(float mouseX, float knobX, float volume)
    {
        TitleScene s = SettingPanel();
        Drag(s.BgmSlider, 20f);
        // The cases: mouse x -500 clamps to -100, giving volume 0 and distance 0; mouse x 500
        // clamps to 100, giving volume 1 and distance 200.
        Drag(s.BgmSlider, mouseX);
        Assert.Equal(knobX, s.BgmSlider.transform.position.x, 3);
        Assert.Equal(-50f, s.BgmSlider.transform.position.y, 3);          // on its track
        Assert.Equal(volume, s.Audio.BgmSource.volume, 3);
        Release(s.BgmSlider);
        Assert.Equal(volume, PlayerPrefs.GetFloat("BgmVolume"), 3);
        Assert.Equal(volume * 200f, PlayerPrefs.GetFloat("BgmAnchorDistance"), 3);
    }

    [Fact]
    public void PauseMenuSoundTabCopiesTheSavedVolumesAndPlaysASample()
    {
        PlayerPrefs.SetFloat("BgmVolume", 0.3f);
        PlayerPrefs.SetFloat("SeVolume", 0.6f);
        BgmManager bgm = null;
        // The scene holds only a BgmManager and its two sliders, which are kept inactive the way
        // they are when the sound tab is closed.
        PlayerLoop.BuildScene(() =>
        {
            bgm = TitleScene.Obj("BgmManager").AddComponent<BgmManager>();
            bgm.bgm = bgm.gameObject.AddComponent<AudioSource>();
            bgm.Se = bgm.gameObject.AddComponent<AudioSource>();
            bgm.Se.clip = AudioClip.Create("se_ok", 0.5f);
            bgm.BgmSlider = TitleScene.Obj("BgmSlider").AddComponent<Slider>();
            bgm.SeSlider = TitleScene.Obj("SeSlider").AddComponent<Slider>();
            bgm.BgmSlider.SaveName = "BgmVolume";
            bgm.SeSlider.SaveName = "SeVolume";
            bgm.BgmSlider.gameObject.SetActive(false);   // the sound tab is closed
            bgm.SeSlider.gameObject.SetActive(false);
        });
        // One frame is enough for the manager to copy both saved volumes onto its sources, even
        // though the sliders are inactive.
        PlayerLoop.RunFrame();
        Assert.Equal(0.3f, bgm.bgm.volume, 3);
        Assert.Equal(0.6f, bgm.Se.volume, 3);
        // The SeShot message reaches the manager's object, which plays its SE clip once.
        Button("SeShot", null, "SeShot", bgm.gameObject).Press();
        Assert.Equal(new[] { "se_ok" }, bgm.Se.played);
    }

    [Fact]
    public void MuteButtonSilencesThenRestoresFullVolume()
    {
        TitleScene s = SettingPanel();
        // The mute button is added to the settings window at run time and tied to the SE slider.
        // Sprites 7 and 8 are the two images it switches between.
        var mute = Button("SeMute", s.SettingWindow.transform, "VolumeButtonOn").gameObject.AddComponent<SoundButton_On_Off>();
        mute.SliderObj = s.SeSlider;
        mute.ButtonSprite = mute.GetComponent<tk2dSprite>();
        mute.VolumeOnID = 7;
        mute.VolumeOffID = 8;
        // Dragging to x 0 sets the SE volume to 0.5, and while the sound is on the button shows
        // sprite 8.
        Drag(s.SeSlider, 0f);
        Release(s.SeSlider);
        Assert.Equal(8, mute.ButtonSprite.spriteId);
        s.Audio.SeSource.played.Clear();

        Assert.True(mute.GetComponent<tk2dButton>().Press());
        // The first press sends the knob to the left end and saves 0 for both volume and distance.
        // The sprite turns to 7 only a frame later, and no sample plays while muting.
        PlayerLoop.RunFrame();
        Assert.Equal(-100f, s.SeSlider.transform.position.x, 3);
        Assert.Equal(0f, PlayerPrefs.GetFloat("SeVolume", -1f));
        Assert.Equal(0f, PlayerPrefs.GetFloat("SeAnchorDistance", -1f));
        Assert.Equal(0f, s.Audio.SeSource.volume);
        PlayerLoop.RunFrame();
        Assert.Equal(7, mute.ButtonSprite.spriteId);
        Assert.Empty(s.Audio.SeSource.played);

        Assert.True(mute.GetComponent<tk2dButton>().Press());
        // The second press sends the knob to the right end, with volume 1 and distance 200, and
        // plays the OK sample. The sprite returns to 8 on the next frame.
        PlayerLoop.RunFrame();
        Assert.Equal(100f, s.SeSlider.transform.position.x, 3);
        Assert.Equal(1f, PlayerPrefs.GetFloat("SeVolume"));
        Assert.Equal(200f, PlayerPrefs.GetFloat("SeAnchorDistance"), 3);
        Assert.Equal(1f, s.Audio.SeSource.volume, 3);
        Assert.Equal(new[] { "se_ok" }, s.Audio.SeSource.played);
        PlayerLoop.RunFrame();
        Assert.Equal(8, mute.ButtonSprite.spriteId);
    }

    [Fact]
    public void CueBallDesignButtonSwitchesTheSpritesAndSavesTheDesign()
    {
        PlayerPrefs.SetInt("WhiteBallDesign", 2);
        TitleScene s = Title();
        // Four design buttons go under the settings window. Each one's BallDesignChangeCall
        // handles the Call message, and each is registered with the master at an index that also
        // picks its on and off sprite names.
        var master = TitleScene.Obj("WhiteBallChangeMaster", s.SettingWindow.transform).AddComponent<WhiteButtonChangeMaster>();
        for (int i = 0; i < 4; i++)
        {
            master.DesignOnTekusucha[i] = "ball" + i + "_on";
            master.DesignOffTekusucha[i] = "ball" + i + "_off";
            tk2dButton button = Button("WhiteBall" + i, s.SettingWindow.transform, "Call");
            button.gameObject.AddComponent<BallDesignChangeCall>();
            master.BallDesignButton[i] = button.GetComponent<tk2dSprite>();
        }
        Assert.True(s.SettingButton.Press());
        Run(4f);
        Assert.Equal("ball2_on", master.BallDesignButton[2].CurrentSpriteName);
        Assert.Equal("ball0_off", master.BallDesignButton[0].CurrentSpriteName);
        Assert.False(master.BallDesignButton[2].GetComponent<tk2dButton>().enabled);

        s.Audio.SeSource.played.Clear();
        // Choosing design 0 saves it, turns its sprite on and the others off, and locks button 0
        // so a second press is refused. It also unlocks button 2 and plays one OK sample.
        Assert.True(master.BallDesignButton[0].GetComponent<tk2dButton>().Press());
        Assert.Equal(0, PlayerPrefs.GetInt("WhiteBallDesign", -1));
        Assert.Equal(new[] { "ball0_on", "ball1_off", "ball2_off", "ball3_off" },
            System.Array.ConvertAll(master.BallDesignButton, b => b.CurrentSpriteName));
        Assert.False(master.BallDesignButton[0].GetComponent<tk2dButton>().Press());   // the chosen one is locked
        Assert.True(master.BallDesignButton[2].GetComponent<tk2dButton>().enabled);
        Assert.Equal(new[] { "se_ok" }, s.Audio.SeSource.played);
    }
}
