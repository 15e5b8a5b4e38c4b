// The title scene as the editor would have saved it: its objects, their components and the
// inspector references between them. Scenes are not shipped, so the host builds this one.
using UnityEngine;

/// <summary>
/// Holds the references that Make fills in, so the host can press buttons and inspect panels, help
/// windows, sliders and managers after the scene is built.
/// </summary>
public class TitleScene
{
    /// <summary>
    /// Managers turns each BGM name into a 60-second clip and each SE name into a half-second clip;
    /// AudioManager finds clips by name, so a name missing here is only logged as a warning.
    /// </summary>
    public static readonly string[] BgmNames = { "Billiards9_BGM_Menu_0", "Billiards9_BGM_NineBall_0", "Billiards9_BGM_NineBall_1", "Billiards9_BGM_NineBall_2",
        "Billiards9_BGM_Mission_0", "Billiards9_BGM_Mission_1", "Billiards9_BGM_Mission_2" };
    public static readonly string[] SeNames = { "se_ok", "BackButton_2", "pocketIn", "MissionClear", "MissionFailure", "KeyLock", "KeyUnLock" };

    public TitleMaster Title;
    public AudioManager Audio;
    public FadeManager Fade;
    public AdManager Ads;
    public tk2dButton BattleButton, HelpButton, SettingButton, BackButton, FirstHelpCloseButton;
    public tk2dButton LeftButton, RightButton, StartButton;
    public tk2dButton NineBallHelpButton, NineBallHelpCloseButton;
    public Splitemove ButtonBar, BattleWindow, HelpWindow, SettingWindow;
    public GameObject FirstStartHelp, NineBallHelp, EightBallHelp;
    public ScrollMaster_ButtleSetting PlayerScroll;
    public ResultFade Dimmer;
    public Slider BgmSlider, SeSlider;
    public BgmManager_Title Bgm;

    /// <summary>
    /// Builds an empty object and sets its parent before its position; because transform.position
    /// is in world space, the given x, y and z are world coordinates under any parent.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Every button gets a tk2dSprite beside it; target and message pair the button with a handler
    /// name, such as Battle with BattleModeSetting on the TitleMaster object.
    /// </summary>
    public static tk2dButton Button(string name, Transform parent, GameObject target, string message, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<tk2dSprite>();
        tk2dButton button = go.AddComponent<tk2dButton>();
        button.targetObject = target;
        button.messageName = message;
        return button;
    }

    /// <summary>The persistent managers every scene expects: sound, fade and ads.</summary>
    public static AudioManager Managers(out FadeManager fade, out AdManager ads)
    {
        // The clip arrays are assigned after AddComponent; AudioManager reads them only when
        // PlayBGM or PlaySE looks a name up.
        var audio = Obj("AudioManager").AddComponent<AudioManager>();
        audio.BGM = System.Array.ConvertAll(BgmNames, n => AudioClip.Create(n, 60f));
        audio.SE = System.Array.ConvertAll(SeNames, n => AudioClip.Create(n, 0.5f));
        fade = Obj("FadeManager").AddComponent<FadeManager>();
        ads = Obj("AdManager").AddComponent<AdManager>();
        ads.chartboostObj = Obj("Chartboost", ads.transform);
        ads.chartboostObj.SetActive(false);
        ads.I_MOBILE_PUBLISHER_ID = "publisher"; ads.I_MOBILE_MEDIA_ID = "media";
        ads.I_MOBILE_SPOT_IN_ID_0 = "spot-in-0"; ads.I_MOBILE_SPOT_IN_ID_1 = "spot-in-1";
        ads.I_MOBILE_SPOT_BANNER_TOP_ID = "banner-top"; ads.I_MOBILE_SPOT_BANNER_BOTTOM_ID = "banner-bottom";
        ads.I_MOBILE_RECTANGLE_ID = "rectangle"; ads.I_MOBILE_TEXTPOPUP_ID = "text-popup";
        ads.I_MOBILE_NATIVE_ID_0 = "native-0"; ads.I_MOBILE_NATIVE_ID_1 = "native-1";
        ads.I_MOBILE_PERCENTAGE = 100;
        ads.ADMOB_AD_TOP_ID = "admob-top"; ads.ADMOB_AD_BOTTOM_ID = "admob-bottom";
        ads.ADMOB_AD_RECTANGLE_ID = "admob-rectangle"; ads.ADMOB_AD_INTERSTITIAL_ID = "admob-interstitial";
        ads.BEAD_ID = "bead";
        // Both native-ad panels sit under the ad manager, and NativePanel returns them inactive.
        ads.mImNativeAdParam.mAdObj = NativePanel("NativeAd", ads.transform);
        ads.mImNativeAdParam2.mAdObj = NativePanel("NativeAdBanner", ads.transform);
        ads.mNativeHouseAd = new[] { new Texture2D(1, 1) { name = "house-0" }, new Texture2D(1, 1) { name = "house-1" } };
        ads.mNativeHouseAdEn = new[] { new Texture2D(1, 1) { name = "house-en-0" }, new Texture2D(1, 1) { name = "house-en-1" } };
        return audio;
    }

    /// <summary>A native-ad panel under the ad manager: title, description, image, the tap areas and the loading parts.</summary>
    static NativeAdManager NativePanel(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        NativeAdManager panel = go.AddComponent<NativeAdManager>();
        panel.mAdTitle = Obj("Title", go.transform).AddComponent<UnityEngine.UI.Text>();
        panel.mAdDescription = Obj("Description", go.transform).AddComponent<UnityEngine.UI.Text>();
        panel.mAdTex = Obj("Image", go.transform).AddComponent<UnityEngine.UI.RawImage>();
        panel.mAdTex.gameObject.AddComponent<UnityEngine.UI.Button>();
        panel.mAdButton = Obj("AdButton", go.transform).AddComponent<UnityEngine.UI.Image>();
        panel.mAdButton.gameObject.AddComponent<UnityEngine.UI.Button>();
        panel.mGauge = Obj("Gauge", go.transform).AddComponent<UnityEngine.UI.Image>();
        // These three fields are private, so reflection sets each one to an Image on a child named
        // after the field; a name that matches no field makes GetField return null, and SetValue
        // then throws.
        foreach (string field in new[] { "mStartButton", "LoadingText_Now", "LoadingText_End" })
            typeof(NativeAdManager).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(panel, Obj(field, go.transform).AddComponent<UnityEngine.UI.Image>());
        go.SetActive(false);
        return panel;
    }

    public static TitleScene Build()
    {
        var s = new TitleScene();
        // Make is handed to PlayerLoop.BuildScene as a callback rather than called directly.
        PlayerLoop.BuildScene(() => s.Make());
        return s;
    }

    /// <summary>
    /// Order matters: Title and its SystemWindowPos must exist before Panel reads them, and
    /// SettingWindow must exist before VolumeSlider parents the sliders under it.
    /// </summary>
    void Make()
    {
        UnityEngine.SceneManagement.SceneManager.SetActiveSceneName("title");
        // The camera is tagged MainCamera and placed at z −1000, while every other object here is
        // at z 0.
        Obj("Main Camera", null, 0, 0, -1000).AddComponent<Camera>().tag = "MainCamera";
        // Audio comes back as the return value of Managers, and Fade and Ads come back through its
        // out parameters.
        Audio = Managers(out Fade, out Ads);

        GameObject titleObj = Obj("TitleMaster");
        Title = titleObj.AddComponent<TitleMaster>();
        Title.ButtonEffect = true;
        Title.ModeSerect = titleObj.AddComponent<ModeSerect>();

        // The button bar slides down when a panel opens; the back button slides in beside it.
        Title.TitleButtonStartPos = Obj("TitleButtonStartPos", null, 0, 0);
        Title.TitleButtonEndPos = Obj("TitleButtonEndPos", null, -400, -300);
        // The same Splitemove is stored both in TitleMaster and in ButtonBar; it starts by
        // targeting the start position at the origin, which is where the bar already is.
        ButtonBar = Title.TitleButtonObjMaster_Splitemove = Obj("TitleButtonObjMaster").AddComponent<Splitemove>();
        ButtonBar.target = Title.TitleButtonStartPos;
        Transform bar = ButtonBar.transform;
        // The three title buttons sit at x −200, 0 and 200 inside the bar, and each one sends its
        // message to TitleMaster's object.
        BattleButton = Title.Buttle_Button = Button("Battle", bar, titleObj, "BattleModeSetting", -200);
        SettingButton = Title.Setting_Button = Button("Setting", bar, titleObj, "SettingModeSetting", 0);
        HelpButton = Title.Help_Button = Button("Help", bar, titleObj, "HelpModeSetting", 200);
        Title.Battle_ButtonSpriteChange = SpriteChange(BattleButton);
        Title.Setting_ButtonSpriteChange = SpriteChange(SettingButton);
        Title.Help_ButtonSpriteChange = SpriteChange(HelpButton);

        Title.BuckButtonStartPos = Obj("BuckButtonStartPos", null, -600, -300);
        Title.BuckButtonEndPos = Obj("BuckButtonEndPos", null, -300, -300);
        // The back button is created at BuckButtonStartPos's coordinates (−600, −300), and its
        // Splitemove targets that same position.
        BackButton = Title.BuckButton_Button = Button("BuckButton", null, titleObj, "TitleReturn", -600, -300);
        Title.BuckButton_Splitemove = BackButton.gameObject.AddComponent<Splitemove>();
        Title.BuckButton_Splitemove.target = Title.BuckButtonStartPos;
        // Disabled at the start, so Program lists it among the unlocked buttons only once
        // something re-enables it.
        BackButton.enabled = false;

        // Panels: [0] where a replaced panel goes, [1] shown, [2] where a new one comes from.
        Title.SystemWindowPos = new[] { Obj("WindowOutPos", null, -800, 200), Obj("WindowShowPos", null, 0, 200), Obj("WindowInPos", null, 800, 200) };
        // Each Panel call reads Title.SystemWindowPos[1], so the line above must have set it
        // first.
        BattleWindow = Title.Move_Win_Buttle = Panel("Win_Buttle");
        HelpWindow = Title.Move_Win_Help = Panel("Win_Help");
        SettingWindow = Title.Move_Win_Setting = Panel("Win_Setting");

        // Battle panel: the player-count scroll and the start button.
        GameObject scroll = Obj("ScrollMaster_EightBall", BattleWindow.transform);
        PlayerScroll = scroll.AddComponent<ScrollMaster_ButtleSetting>();
        // The offsets mirror each other: sprite i is created at x 150·i inside the scroll, and
        // ScrollPos[i] is x −150·i, e.g. 2P at 150 against ScrollPos[1] at −150.
        PlayerScroll.ScrollPos = new[] { new Vector3(0, 0, 0), new Vector3(-150, 0, 0), new Vector3(-300, 0, 0), new Vector3(-450, 0, 0) };
        PlayerScroll.Sprites = new tk2dSprite[4];
        for (int i = 0; i < 4; i++) PlayerScroll.Sprites[i] = Obj((i + 1) + "P", scroll.transform, i * 150).AddComponent<tk2dSprite>();
        PlayerScroll.Save = true;
        PlayerScroll.SaveName = "EightBall_Player";
        PlayerScroll.SpriteSizeChange = true;
        // Left and Right send their messages to the scroll object, not to TitleMaster.
        LeftButton = PlayerScroll.Play_LeftButton = Button("LeftButton", BattleWindow.transform, scroll, "LeftButton", -250);
        RightButton = PlayerScroll.Play_RightButton = Button("RightButton", BattleWindow.transform, scroll, "RightButton", 250);
        var people = Obj("PeopleSelectChangeMaster", BattleWindow.transform).AddComponent<PeopleSelectChangeMaster>();
        people.NumberOfPeopleMasterObj = new[] { Obj("NineBallPeople", people.transform), Obj("EightBallPeople", people.transform) };
        // DataSave receives TitleMaster, the people selector and the player scroll, and
        // StartButton sends GameStart to DataSave's object.
        var dataSave = Obj("DataSave", BattleWindow.transform).AddComponent<DataSave>();
        dataSave.TitleMaster = Title;
        dataSave.PeopleSelectChangeMaster = people;
        dataSave.ScrollMaster_EightBall = PlayerScroll;
        StartButton = Button("StartButton", BattleWindow.transform, dataSave.gameObject, "GameStart", 0, -150);

        // Setting panel: the two volume sliders and the sound manager that follows them.
        BgmSlider = VolumeSlider("BgmSlider", "BgmVolume", "BgmAnchorDistance", -50, false);
        SeSlider = VolumeSlider("SeSlider", "SeVolume", "SeAnchorDistance", -150, true);
        // BgmManager_Title gets its own two AudioSources, apart from AudioManager's; its Se clip
        // is a separate se_ok clip, not the one in AudioManager.SE.
        Bgm = Obj("BgmManager_Title").AddComponent<BgmManager_Title>();
        Bgm.bgm = Bgm.gameObject.AddComponent<AudioSource>();
        Bgm.Se = Obj("Se", Bgm.transform).AddComponent<AudioSource>();
        Bgm.Se.clip = AudioClip.Create("se_ok", 0.5f);
        Bgm.BgmSlider = BgmSlider;
        Bgm.SeSlider = SeSlider;
        Title.BgmManager_Title = Bgm;

        // Help windows, each with a Japanese and an English page.
        var localize = Obj("Localize_Title").AddComponent<Localize_Title>();
        // Pages returns the _Jp page at index 0 and the _Eng page at index 1.
        localize.HelpWindow = Pages("HelpPage", HelpWindow.transform);
        NineBallHelp = Title.NineBallHelpObj = Obj("NineBallHelp");
        EightBallHelp = Title.EightBallHelpObj = Obj("EightBallHelp");
        localize.NineBallHelpWindow = Pages("NineBallHelpPage", NineBallHelp.transform);
        localize.EightBallHelpWindow = Pages("EightBallHelpPage", EightBallHelp.transform);
        NineBallHelpButton = Button("NineBallHelpButton", HelpWindow.transform, titleObj, "NineBallHelp_On", -100);
        NineBallHelpCloseButton = Button("NineBallHelpClose", NineBallHelp.transform, titleObj, "NineBallHelp_Off");
        // The eight-ball help buttons are not kept in fields, so the host cannot press them
        // directly.
        Button("EightBallHelpButton", HelpWindow.transform, titleObj, "EightBallHelp_On", 100);
        Button("EightBallHelpClose", EightBallHelp.transform, titleObj, "EightBallHelp_Off");
        // Both help objects are hidden only after their close buttons are made under them, so
        // those buttons start inactive along with them.
        NineBallHelp.SetActive(false);
        EightBallHelp.SetActive(false);

        FirstStartHelp = Title.FirstStartHelpWindowMaster = Obj("FirstStartHelpWindowMaster");
        var firstAnim = FirstStartHelp.AddComponent<FirstStartHelpAchAnim>();
        FirstStartHelp.AddComponent<tk2dSprite>();
        localize.FirstStartHelpWindow = Pages("FirstStartHelpPage", FirstStartHelp.transform);
        // Index 0 is the _Jp page and index 1 the _Eng page, as Pages orders them;
        // ChildrenTextMesh gets an empty array rather than being left unset.
        firstAnim.ChildrenSprite = new[] { localize.FirstStartHelpWindow[0].AddComponent<tk2dSprite>(), localize.FirstStartHelpWindow[1].AddComponent<tk2dSprite>() };
        firstAnim.ChildrenTextMesh = new TextMesh[0];
        FirstHelpCloseButton = Button("FirstStartHelpClose", FirstStartHelp.transform, titleObj, "FirstStartHelp_Title_CloseUp");
        FirstStartHelp.SetActive(false);

        // The dimming overlay is stored both in TitleMaster.ResultFade and in Dimmer.
        Dimmer = Title.ResultFade = FadeOverlay("ResultFade");
    }

    /// <summary>A dimming overlay (ResultFade on a clear sprite), hidden until a pop-up opens.</summary>
    public static ResultFade FadeOverlay(string name, Transform parent = null)
    {
        GameObject go = Obj(name, parent);
        ResultFade fade = go.AddComponent<ResultFade>();
        fade.MySprite = go.AddComponent<tk2dSprite>();
        fade.MySprite.color = new Color(0, 0, 0, 0);
        go.SetActive(false);
        return fade;
    }

    /// <summary>
    /// The four sprite IDs go in pairs by name: 0 and 1 for the _Jp false and true states, 2 and 3
    /// for _Eng.
    /// </summary>
    static ButtonSpriteChange SpriteChange(tk2dButton button)
    {
        ButtonSpriteChange change = button.gameObject.AddComponent<ButtonSpriteChange>();
        change.BottonSprite = button.GetComponent<tk2dSprite>();
        change.FlgFalseSpriteID_Jp = 0; change.FlgTrueSpriteID_Jp = 1;
        change.FlgFalseSpriteID_Eng = 2; change.FlgTrueSpriteID_Eng = 3;
        return change;
    }

    Splitemove Panel(string name)
    {
        // Panels are created at (0, 200), the position of WindowShowPos, and they target it, so
        // all three start at their target.
        Splitemove panel = Obj(name, null, 0, 200).AddComponent<Splitemove>();
        panel.target = Title.SystemWindowPos[1];
        return panel;
    }

    static GameObject[] Pages(string name, Transform parent) => new[] { Obj(name + "_Jp", parent), Obj(name + "_Eng", parent) };

    Slider VolumeSlider(string name, string saveName, string distanceName, float y, bool se)
    {
        Transform parent = SettingWindow.transform;
        // The slider starts at x 100, the same x as its Max marker.
        Slider slider = Obj(name, parent, 100, y).AddComponent<Slider>();
        slider.SaveName = saveName;
        slider.AnchorDistanceName = distanceName;
        slider.SeSlider = se;
        // SliderObjPos is ordered Min, Max, Mid, at x −100, 100 and 0 on the slider's row.
        slider.SliderObjPos = new[] { Obj(name + "Min", parent, -100, y).transform, Obj(name + "Max", parent, 100, y).transform, Obj(name + "Mid", parent, 0, y).transform };
        return slider;
    }
}
