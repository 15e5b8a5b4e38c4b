/*
 * Starts the title under a chosen system language and checks its menu flow: music and ads on
 * entry, panels that slide while other buttons stay locked, the first-launch help, and the saves
 * and scene loads made when a match or challenge begins. Most tests set FirstStart_Title to skip
 * the help. Those that leave it unset see the language taken from the system and stored once.
 * Calling Restart after Application.Quit keeps PlayerPrefs, which is how the second-launch case is
 * checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Host
{
    static TitleScene StartTitle(SystemLanguage language = SystemLanguage.English)
    {
        // On a first launch the title stores Language from this value: Japanese gives 0 and French
        // gives 1.
        Application.systemLanguage = language;
        TitleScene scene = TitleScene.Build();
        Run(0.5f);
        return scene;
    }

    [Fact]
    public void TitleMenuPlaysMusicShowsAdsAndSlidesThePanels()
    {
        PlayerPrefs.SetInt("FirstStart_Title", 1);
        TitleScene s = StartTitle();
        Assert.Equal(TitleScene.BgmNames[0], s.Audio.bgmClipName);
        Assert.Contains(Singleton<AndroidAdMobController>.instance.banners, b => b.IsVisible && b.anchor == TextAnchor.LowerCenter);
        Assert.Equal(new[] { "text-popup" }, IMobileSdkAdsUnityPlugin.shownSpots);

        Assert.True(s.BattleButton.Press());
        // After a short step the battle window is already active but the bar has not arrived, so
        // the other buttons stay locked.
        Run(0.05f);
        Assert.True(s.BattleWindow.gameObject.activeSelf);
        Assert.False(s.HelpButton.enabled);          // locked while the bar moves
        Run(4f);
        Assert.True(s.ButtonBar.ArrivalFlg);
        Assert.True(s.BattleWindow.ArrivalFlg);
        Assert.Equal(s.Title.TitleButtonEndPos.transform.position.y, s.ButtonBar.transform.position.y, 0);
        Assert.False(s.BattleButton.enabled);        // the open panel's own button
        Assert.True(s.HelpButton.enabled);

        // Another panel slides in from the right while the open one leaves to the left.
        Assert.True(s.HelpButton.Press());
        Run(0.05f);
        Assert.False(s.BackButton.enabled);
        Run(5f);
        Assert.True(s.HelpWindow.ArrivalFlg);
        // The open battle window leaves for the first system window position while the help window
        // comes in.
        Assert.Equal(s.Title.SystemWindowPos[0].transform.position.x, s.BattleWindow.transform.position.x, 0);

        Assert.True(s.BackButton.Press());
        Run(4f);
        Assert.Equal(0f, s.ButtonBar.transform.position.x, 0);
        Assert.True(s.BattleButton.enabled && s.HelpButton.enabled && s.SettingButton.enabled);

        // Starting the challenge select fades out within 1.5 seconds and then loads the Select
        // scene. The audio, fade and ad objects outlive the load, while the title does not.
        s.Title.CallengeSlect();
        Assert.True(s.Fade.isFading);
        Run(1.5f);
        Assert.False(s.Fade.isFading);
        Assert.Equal("Select", Application.loadedLevelName);
        Assert.True(s.Audio != null && s.Fade != null && s.Ads != null);   // kept across the load
        Assert.True(s.Title == null);
    }

    [Fact]
    public void ABarSlidingStraightDownLocksTheButtonsUntilItArrivesAndAHiddenMarkShowsAgain()
    {
        PlayerPrefs.SetInt("FirstStart_Title", 1);
        TitleScene s = StartTitle();
        // With the end position straight below the start, the bar moves only along y, and the
        // buttons must still stay locked until it arrives.
        s.Title.TitleButtonEndPos.transform.position = new Vector3(0, -300, 0);   // same x as the start
        GameObject mark = TitleScene.Obj("BackMark");                             // shown while the back button is in
        mark.AddComponent<MeshRenderer>();
        // The mark follows the back button's slide and shows only while that button sits at its
        // end position. It is hidden at first and hidden again after Back.
        var check = mark.AddComponent<MoveObjSetActivChek>();
        check.Splitemove = s.Title.BuckButton_Splitemove;
        check.ActivObj = s.Title.BuckButtonEndPos;
        PlayerLoop.RunFrame();
        Assert.False(mark.activeInHierarchy && mark.renderer.enabled);

        Assert.True(s.BattleButton.Press());
        Run(0.05f);
        Assert.False(s.ButtonBar.ArrivalFlg);
        Assert.False(s.HelpButton.enabled);          // locked while the bar moves
        Run(4f);
        Assert.True(s.ButtonBar.ArrivalFlg && s.HelpButton.enabled);
        Assert.True(mark.activeInHierarchy && mark.renderer.enabled);
        Assert.True(s.BackButton.Press());
        Run(4f);
        Assert.False(mark.renderer.enabled);
    }

    [Fact]
    public void HoldingAOnTheTitleOfAReleaseBuildKeepsTheSavedData()
    {
        PlayerPrefs.SetInt("FirstStart_Title", 1);
        PlayerPrefs.SetInt("EightBall_Player", 2);
        // The release flag is set back right after running and before the asserts, so a failing
        // check does not leave later tests in a release build.
        UnityEngine.Debug.isDebugBuild = false;
        StartTitle();
        Input.SetKey(KeyCode.A, true);
        Run(0.5f);
        UnityEngine.Debug.isDebugBuild = true;
        Assert.Equal(2, PlayerPrefs.GetInt("EightBall_Player"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstStart_Title"));
    }

    [Fact]
    public void FirstLaunchShowsTheHelpUntilClosedAndTheNextRunSkipsIt()
    {
        TitleScene s = StartTitle(SystemLanguage.Japanese);
        Assert.True(s.FirstStartHelp.activeSelf);
        Assert.False(s.Title.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Language", -1));
        // While the help is open the title is disabled, and pressing Battle does not open its
        // window.
        Assert.False(s.BattleButton.Press() && s.BattleWindow.gameObject.activeSelf);

        Assert.True(s.FirstHelpCloseButton.Press());
        Run(0.2f);
        Assert.False(s.FirstStartHelp.activeSelf);
        Assert.True(s.Title.enabled);
        Application.Quit();

        Restart();
        s = StartTitle(SystemLanguage.English);
        Assert.False(s.FirstStartHelp.activeSelf);
        Assert.True(s.Title.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Language", -1));   // chosen once, on the first launch
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, 0)]
    [InlineData(SystemLanguage.French, 1)]
    public void FirstLaunchStoresTheLanguageFromTheSystem(SystemLanguage system, int stored)
    {
        TitleScene s = StartTitle(system);
        Assert.Equal(stored, PlayerPrefs.GetInt("Language", -1));
        // Only the Japanese setting leaves the Japanese help page active.
        Assert.Equal(stored == 0, s.Title.FirstStartHelpWindowMaster.transform.Find("FirstStartHelpPage_Jp").gameObject.activeSelf);
    }

    [Fact]
    public void StartingAMatchSavesTheChoiceAndLoadsTheEightBallScene()
    {
        PlayerPrefs.SetInt("FirstStart_Title", 1);
        TitleScene s = StartTitle();
        s.BattleButton.Press();
        Run(4f);
        Assert.False(s.LeftButton.enabled);            // already at one player
        // Right raises the saved player choice to 1 at once, and Start later turns that choice
        // into People 2.
        Assert.True(s.RightButton.Press());
        Assert.Equal(1, PlayerPrefs.GetInt("EightBall_Player"));
        PlayerLoop.RunFrame();

        Assert.True(s.StartButton.Press());
        Assert.Equal(1, PlayerPrefs.GetInt("GameTypeNumber"));
        Assert.Equal(2, PlayerPrefs.GetInt("People"));
        Assert.Equal(0, PlayerPrefs.GetInt("CPUMode"));
        // Banners hide as soon as Start is pressed, but EightBall loads only after the fade,
        // between 0.3 and 1.3 seconds later.
        Assert.DoesNotContain(Singleton<AndroidAdMobController>.instance.banners, b => b.IsVisible);
        Run(0.3f);
        Assert.Equal("title", Application.loadedLevelName);   // still fading out
        Run(1f);
        Assert.Equal("EightBall", Application.loadedLevelName);
    }

    [Fact]
    public void OnePlayerMeansTheCpuAndALockedTitleIgnoresTheStartButton()
    {
        PlayerPrefs.SetInt("FirstStart_Title", 1);
        TitleScene s = StartTitle();
        s.BattleButton.Press();
        Run(4f);
        // With ButtonEffect off the button still takes the press, but the title saves nothing and
        // loads nothing, even after 1.5 seconds.
        s.Title.ButtonEffect = false;
        Assert.True(s.StartButton.Press());
        Run(1.5f);
        Assert.False(PlayerPrefs.HasKey("GameTypeNumber"));
        Assert.Equal("title", Application.loadedLevelName);

        s.Title.ButtonEffect = true;
        // With the player choice left at its default, the match is for one person against the CPU.
        Assert.True(s.StartButton.Press());
        Assert.Equal(1, PlayerPrefs.GetInt("People"));
        Assert.Equal(1, PlayerPrefs.GetInt("CPUMode"));
    }
}
