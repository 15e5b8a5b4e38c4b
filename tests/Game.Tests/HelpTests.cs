/*
 * Tests for the title's help panel, which start from a fresh player through Host. The first test
 * opens the nine-ball rule window from the help panel and checks three things: the dimmer fades
 * in, other buttons stay locked while the window is open, and both come back once it closes. The
 * second test builds a three-page pager inside the nine-ball window by hand. It wires the master
 * and the page dots to each other, then pages forward and back to check slide positions, page dots
 * and arrow states.
 */
using UnityEngine;
using Xunit;

/// <summary>The title's rule help windows and their pages.</summary>
public class HelpTests : Host
{
    /// <summary>
    /// Presses the help button and runs four seconds so the panel has finished opening before
    /// anything in it is pressed. It returns the same scene so it can wrap SettingsTests.Title().
    /// </summary>
    static TitleScene HelpPanel(TitleScene s)
    {
        Assert.True(s.HelpButton.Press());
        Run(4f);
        return s;
    }

    /// <summary>
    /// The tk2dSprite sits beside the button because the paging test reads the arrow's alpha from
    /// it. A press sends messageName to target.
    /// </summary>
    static tk2dButton Button(string name, Transform parent, GameObject target, string message)
    {
        GameObject go = TitleScene.Obj(name, parent);
        go.AddComponent<tk2dSprite>();
        var button = go.AddComponent<tk2dButton>();
        button.targetObject = target;
        button.messageName = message;
        return button;
    }

    [Fact]
    public void RuleHelpOpensOverTheDimmerAndLocksTheTitleUntilClosed()
    {
        TitleScene s = HelpPanel(SettingsTests.Title());
        // The eight-ball button has no field on the scene, so it is found by name under the help
        // window.
        tk2dButton eightBallButton = s.HelpWindow.transform.Find("EightBallHelpButton").GetComponent<tk2dButton>();

        Assert.True(s.NineBallHelpButton.Press());
        Assert.True(s.NineBallHelp.activeSelf);
        Assert.True(s.Dimmer.gameObject.activeSelf);
        // After half a second the dimmer has finished its fade, stopping at alpha 0.5 (checked to
        // three decimals).
        Run(0.5f);
        Assert.True(s.Dimmer.ProcessingCompletion);
        Assert.Equal(0.5f, s.Dimmer.MySprite.color.a, 3);
        eightBallButton.Press();                          // locked while the window is open
        s.BattleButton.Press();
        s.BackButton.Press();
        // Four seconds is long enough for any window those presses would open to show. The asserts
        // below prove none did and the help panel stayed up.
        Run(4f);
        Assert.False(s.EightBallHelp.activeSelf);
        Assert.False(s.BattleWindow.gameObject.activeSelf);
        Assert.True(s.HelpWindow.gameObject.activeSelf);

        // Closing hides the window at once, while the dimmer takes another half second to fade to
        // 0 and switch off.
        Assert.True(s.NineBallHelpCloseButton.Press());
        Assert.False(s.NineBallHelp.activeSelf);
        Run(0.5f);
        Assert.False(s.Dimmer.gameObject.activeSelf);
        Assert.Equal(0f, s.Dimmer.MySprite.color.a, 3);

        // The same button that was ignored above now opens its window, so the lock has been
        // released.
        Assert.True(eightBallButton.Press());
        Assert.True(s.EightBallHelp.activeSelf);
        // ButtonEffect is off while a rule window is open and back on once it closes.
        Assert.False(s.Title.ButtonEffect);
        Assert.True(s.EightBallHelp.transform.Find("EightBallHelpClose").GetComponent<tk2dButton>().Press());
        Assert.False(s.EightBallHelp.activeSelf);
        Assert.True(s.Title.ButtonEffect);
        Assert.True(s.BattleButton.Press());
        Run(4f);
        Assert.True(s.BattleWindow.ArrivalFlg);
    }

    [Fact]
    public void ArrowsPageThroughTheHelpAndEachEndDisablesItsArrow()
    {
        // The pager goes under NineBallHelp so that pressing NineBallHelpButton is what starts it.
        TitleScene s = SettingsTests.Title();
        Transform window = s.NineBallHelp.transform;
        var master = TitleScene.Obj("HelpWindowMaster", window).AddComponent<HelpWindowMaster>();
        var pages = TitleScene.Obj("HelpPageObjMaster", window).AddComponent<HelpPageObjMaster>();
        master.HelpPageObjMaster = pages;
        pages.HelpWindowMaster = master;
        // TargetPos order is middle (x 0), left (x -600), right (x 600). Every page starts at the
        // middle and targets slot 0.
        master.TargetPos = new[] { TitleScene.Obj("Middle", window, 0, 200), TitleScene.Obj("Left", window, -600, 200), TitleScene.Obj("Right", window, 600, 200) };
        master.PageSpriteMove = new Splitemove[3];
        pages.PageObject = new HelpPageObj[3];
        for (int i = 0; i < 3; i++)
        {
            master.PageSpriteMove[i] = TitleScene.Obj("Page" + i, window, 0, 200).AddComponent<Splitemove>();
            master.PageSpriteMove[i].target = master.TargetPos[0];
            pages.PageObject[i] = TitleScene.Obj("PageDot" + i, window).AddComponent<HelpPageObj>();
            pages.PageObject[i].PageObj = TitleScene.Obj("PageDotOn" + i, pages.PageObject[i].transform);
        }
        tk2dButton back = Button("BackArrow", window, master.gameObject, "BackPageArrow");
        tk2dButton next = Button("NextArrow", window, master.gameObject, "NextPageArrow");
        // Arrow arrays are ordered back then next, matching the two messages.
        master.ArrowButton_Button = new[] { back, next };
        master.ArrowButton_Sprite = new[] { back.GetComponent<tk2dSprite>(), next.GetComponent<tk2dSprite>() };

        HelpPanel(s);
        Assert.True(s.NineBallHelpButton.Press());
        // One frame lets the components start; only page 0 is active and only dot 0 is lit.
        PlayerLoop.RunFrame();
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(master.PageSpriteMove, p => p.gameObject.activeSelf));
        Assert.True(pages.PageObject[0].PageObj.activeSelf && !pages.PageObject[1].PageObj.activeSelf);
        Assert.False(back.Press());                     // first page: no way back
        // A blocked arrow is dimmed to half alpha.
        Assert.Equal(0.5f, back.GetComponent<tk2dSprite>().color.a);

        Assert.True(next.Press());
        Run(4f);
        // Page 0 slides to the left slot (-600) and page 1 into the middle (0), and the back arrow
        // returns to full alpha.
        Assert.Equal(1, master.NowPageNumber);
        Assert.Equal(-600f, master.PageSpriteMove[0].transform.position.x, 0);
        Assert.Equal(0f, master.PageSpriteMove[1].transform.position.x, 0);
        Assert.True(pages.PageObject[1].PageObj.activeSelf && !pages.PageObject[0].PageObj.activeSelf);
        Assert.Equal(1f, back.GetComponent<tk2dSprite>().color.a);

        Assert.True(next.Press());
        Run(4f);
        Assert.Equal(2, master.NowPageNumber);
        // With page 2 showing, page 0 is inactive.
        Assert.False(master.PageSpriteMove[0].gameObject.activeSelf);
        Assert.False(next.Press());                     // last page: no way on
        Assert.Equal(0.5f, next.GetComponent<tk2dSprite>().color.a);

        Assert.True(back.Press());
        Run(4f);
        Assert.Equal(1, master.NowPageNumber);
        // Going back from page 2, page 2 slides to the right slot (600) and page 1 returns to the
        // middle.
        Assert.Equal(600f, master.PageSpriteMove[2].transform.position.x, 0);
        Assert.Equal(0f, master.PageSpriteMove[1].transform.position.x, 0);
        Assert.True(back.Press());
        Run(4f);
        Assert.Equal(0, master.NowPageNumber);
        // Back at page 0, the back arrow's button component is disabled.
        Assert.False(back.enabled);
        Assert.True(pages.PageObject[0].PageObj.activeSelf && !pages.PageObject[2].PageObj.activeSelf);
    }
}
