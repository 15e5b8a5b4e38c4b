// Stage select: the areas and their stars from the saved clears, paging by arrows and by drag,
// the stage popup (No closes it, Yes loads the stage), the locked area's dialog, the unlock after
// six clears, Back to the title, the back key on the help and dialog; a snap with both axes
// scrolled; and the saved progress across runs.
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class ChallengeHost : Host
{
    protected ChallengeGame Game;

    protected ChallengeHost()
    {
        FreshSaveLoad.Forget();
        NativeAdManager.mIsReservation = false;
        Game = new ChallengeGame();
    }

    /// <summary>The Android back key, pressed for one frame.</summary>
    protected static void Escape()
    {
        Input.SetKey(KeyCode.Escape, true);
        PlayerLoop.RunFrame();
        Input.SetKey(KeyCode.Escape, false);
    }

    /// <summary>Clears the given stages (1-based) and saves, as clearing them in play would.</summary>
    protected static void Cleared(params int[] stages)
    {
        foreach (int no in stages) SaveLoad.data.stageData.stageClearFlag[no - 1] = true;
        SaveLoad.Save();
    }

    /// <summary>A new run of the player: objects and SaveLoad's cache gone, PlayerPrefs read back from the file.</summary>
    protected void NewRun()
    {
        Application.Quit();
        Restart();
        FreshSaveLoad.Forget();
        Game = new ChallengeGame();
    }
}

public class ChallengeSelectTests : ChallengeHost
{
    SelectScene StartSelect(bool firstVisit = false)
    {
        if (!firstVisit) PlayerPrefs.SetInt("IsFirst", 1);
        SelectScene s = Game.StartSelect();
        Run(0.2f);
        return s;
    }

    static bool Star(SelectScene s, int stageNo) => s.StageButtons[(stageNo - 1) / 9][(stageNo - 1) % 9].transform.Find("Challenge_Star").gameObject.activeSelf;

    [Fact]
    public void PagesTheAreasByArrowAndDragAndAStagePressOpensThePopupThatYesTurnsIntoTheStage()
    {
        SelectScene s = StartSelect(firstVisit: true);
        Assert.True(s.Help.activeSelf);                       // the first visit shows the help
        Assert.Equal("Billiards9_BGM_Menu_0", Game.Audio.bgmClipName);
        Assert.True(SaveLoad.data.stageData.areaReleaseFlag[0]);
        Assert.True(s.HelpClose.Press());
        Assert.False(s.Help.activeSelf);
        Assert.Equal(Enumerable.Range(1, 81), s.Manager.stageNoList.Take(81));
        Assert.Equal("level_no_01", s.Manager.NumSpriteSingle.CurrentSpriteName);
        Assert.False(s.BackArrow.enabled);
        Assert.True(s.NextArrow.enabled);
        Assert.True(s.Areas[1].backFadeSprite.gameObject.activeSelf);   // area 2 is locked on a new save

        Assert.True(s.NextArrow.Press());
        Run(1.5f);
        Assert.Equal(ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
        Assert.Equal("level_no_02", s.Manager.NumSpriteSingle.CurrentSpriteName);
        Assert.True(s.BackArrow.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("NowLevelNumber"));
        Assert.True(s.NextSkip.Press());
        Run(1.5f);
        Assert.Equal(6 * ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
        Assert.True(s.NextSkip.Press());
        Run(1.5f);
        Assert.Equal(8 * ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
        Assert.False(s.NextArrow.enabled);
        Assert.True(s.BackSkip.Press());
        Run(1.5f);
        Assert.Equal(3 * ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);

        // A drag to the right goes back an area, a short one snaps back where it was.
        SelectScene.Drag(100, 500);
        Run(1.5f);
        Assert.Equal(2 * ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
        SelectScene.Drag(300, 260);
        Run(1.5f);
        Assert.Equal(2 * ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
        s.BackArrow.Press(); Run(1.5f);
        s.BackArrow.Press(); Run(1.5f);
        SelectScene.Drag(500, 100);
        Run(1.5f);
        Assert.Equal(ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
        SelectScene.Drag(100, 500);
        Run(1.5f);
        Assert.Equal(0f, s.Scroll.transform.position.x, 0);

        // A stage button opens the popup with its picture; No closes it.
        Assert.True(s.StageButtons[0][4].Press());
        Run(0.6f);
        Assert.True(s.Popup.activeSelf);
        Assert.Equal(Vector3.one, s.Popup.transform.localScale);
        Assert.Equal("stage_05", s.Manager.stageSprite.CurrentSpriteName);
        Assert.Equal(4, SaveLoad.data.tempData.selectedArrayNum);
        Assert.Equal(5, SaveLoad.data.tempData.selectedStage);
        s.NextArrow.Press();
        Run(0.5f);
        Assert.Equal(0f, s.Scroll.transform.position.x, 0);   // the open popup holds the view
        Assert.True(s.No.Press());
        Run(0.6f);
        Assert.False(s.Popup.activeSelf);

        Assert.True(s.StageButtons[0][2].Press());
        Run(0.6f);
        Assert.Equal(2, SaveLoad.data.tempData.selectedArrayNum);
        Assert.True(s.Yes.Press());
        Run(1f);
        Assert.Equal("challenge", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("StageNo"));
        Assert.Equal(3, Game.Play.Setting.StageObjectLoad_No);
        Assert.True(Game.Play.Setting.ProcessingCompletion);
    }

    [Fact]
    public void BackReturnsToTheTitleAndRemembersTheArea()
    {
        SelectScene s = StartSelect(firstVisit: true);
        Escape();                                             // the back key closes the help, not the screen
        Assert.False(s.Help.activeSelf);
        Assert.Equal("Select", Application.loadedLevelName);
        s.NextArrow.Press();
        Run(1.5f);
        Assert.True(s.Back.Press());
        Run(1f);
        Assert.Equal("title", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("NowLevelNumber"));

        s = StartSelect();
        Assert.Equal(ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
        Assert.Equal("level_no_02", s.Manager.NumSpriteSingle.CurrentSpriteName);
    }

    [Fact]
    public void TheSnapMovesWithBothAxesScrolled()
    {
        SelectScene s = StartSelect();
        s.Scroll.mScrollTypeVertical = ScrollManager.SCROLL_TYPE.UP;    // a view that scrolls both ways
        s.NextArrow.Press();
        Run(1.5f);
        Assert.Equal(ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);
    }

    [Theory]
    [InlineData(0, 4, "エリア1のステージを、\n残り2ステージクリアすると\nこのエリアが解放されます")]
    [InlineData(1, 4, "Clear 2 more stages in\nArea 1 to unlock this area.")]
    [InlineData(1, 5, "Clear 1 more stage in\nArea 1 to unlock this area.")]
    public void ALockedAreaShakesItsLockAndSaysHowManyClearsItNeeds(int language, int clears, string text)
    {
        PlayerPrefs.SetInt("Language", language);
        Cleared(Enumerable.Range(1, clears).ToArray());
        SelectScene s = StartSelect();
        Assert.True(Star(s, clears) && !Star(s, clears + 1));
        Assert.Equal(clears, s.Areas[0].clearCnt);
        s.NextArrow.Press();
        Run(1.5f);

        Assert.True(s.LockButtons[1].Press());
        Run(0.3f);
        Assert.True(s.Dialog.activeSelf);
        Assert.Equal(text, s.DialogText.text);
        Assert.Contains("KeyLock", Game.Audio.SeSource.played);
        Assert.NotNull(s.Areas[1].lockSprite[0].transform.parent.GetComponent<iTween>());
        Assert.True(s.StageButtons[1][0].gameObject.activeSelf && s.Areas[1].backFadeSprite.gameObject.activeSelf);
        Assert.True(s.DialogClose.Press());
        Assert.False(s.Dialog.activeSelf);
        Assert.False(SaveLoad.data.stageData.areaReleaseFlag[1]);
    }

    [Fact]
    public void SixClearsUnlockTheNextAreaOnceAndTheReleaseIsSaved()
    {
        PlayerPrefs.SetInt("Language", 1);
        Cleared(1, 2, 4, 5, 7, 9);
        SelectScene s = StartSelect();
        Assert.True(s.Areas[0].isUnlock);
        Assert.True(s.NextArrow.enabled);
        Run(2.2f);
        Assert.Equal(ChallengeGame.AreaDistance, s.Scroll.transform.position.x, 0);   // the view moves to the new area
        Assert.True(SaveLoad.data.stageData.areaReleaseFlag[1]);
        Assert.Equal("1100000000", PlayerPrefs.GetString("AreaStatus"));
        Assert.Contains("KeyUnLock", Game.Audio.SeSource.played);
        Assert.True(s.Dialog.activeSelf);
        Assert.Equal("Area 2 is now unlocked.", s.DialogText.text);
        Escape();                                             // the back key closes the dialog
        Assert.False(s.Dialog.activeSelf);
        Run(1.5f);
        Assert.False(s.Areas[1].backFadeSprite.gameObject.activeSelf);   // the cover fades away
        Assert.True(s.StageButtons[1][0].Press());
        Run(0.6f);
        Assert.Equal(9, SaveLoad.data.tempData.selectedArrayNum);
        Assert.Equal(10, SaveLoad.data.tempData.selectedStage);

        NewRun();
        s = StartSelect();
        Assert.False(s.Areas[0].isUnlock);
        Run(3f);
        Assert.False(s.Dialog.activeSelf);
        Assert.False(s.Areas[1].backFadeSprite.gameObject.activeSelf);
        Assert.True(s.Areas[2].backFadeSprite.gameObject.activeSelf);
    }

    [Fact]
    public void ClearsAndReleasesSurviveANewRunAndShortOrLongSavesAreFitted()
    {
        Cleared(3, 12, 80);
        SaveLoad.data.stageData.areaReleaseFlag[1] = true;
        SaveLoad.Save();
        NewRun();
        SelectScene s = StartSelect();
        Assert.True(Star(s, 3) && Star(s, 12) && Star(s, 80));
        Assert.Equal(3, Enumerable.Range(1, 81).Count(n => Star(s, n)));
        Assert.False(s.Areas[1].backFadeSprite.gameObject.activeSelf);
        Assert.True(s.Areas[2].backFadeSprite.gameObject.activeSelf);

        // A save from a version with fewer stages and more areas: padded with uncleared stages, cut to ten areas.
        PlayerPrefsFast.SetBoolArray("StageStatus", new[] { true, false, true });
        PlayerPrefsFast.SetBoolArray("AreaStatus", Enumerable.Repeat(true, 12).ToArray());
        PlayerPrefs.Save();
        NewRun();
        Assert.Equal(SaveLoad.StageCount, SaveLoad.data.stageData.stageClearFlag.Length);
        Assert.Equal(new[] { true, false, true, false }, SaveLoad.data.stageData.stageClearFlag.Take(4));
        Assert.Equal(1 + 1, SaveLoad.data.stageData.stageClearFlag.Count(c => c));
        Assert.Equal(Enumerable.Repeat(true, SaveLoad.AreaCount), SaveLoad.data.stageData.areaReleaseFlag);
    }
}
