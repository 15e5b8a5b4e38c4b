// Result, next, retry, reset and pause: the clear and fail windows, Next (greyed where
// tempData.nextButton is false) to the following stage behind the native ad, Retry and Reset
// restarting the stage without the intro, the pause board, and the way back to Select.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Play helper that starts the given slot, watches the intro and takes one shot. With clear it
/// pockets the first red in pocket 0 before the balls settle; without it every red stays up and the
/// stage is judged failed. The trailing three seconds let the result window animate in before the
/// caller looks at it.
/// </summary>
public class ChallengeResultTests : ChallengeHost
{
    PlayScene Play(int slot, bool clear)
    {
        PlayScene p = Game.StartChallenge(slot);
        p.PlayIntro();
        p.WaitForShot();
        p.Shoot();
        if (clear) p.Pocket(p.Reds[0], 0);
        p.Settle();
        Run(3f);
        return p;
    }

    [Fact]
    public void AClearShowsTheClearWindowAndNextPlaysTheFollowingStageAfterTheNativeAd()
    {
        // Slot 3 is stage 4, since StartChallenge fills StageNumArray with slot + 1. Stages not in
        // Game.Stages are one-shot, one-red Over stages, so the one pocketed red clears it.
        PlayScene p = Play(3, clear: true);
        Assert.True(p.ResultWindow.activeSelf);
        Assert.False(p.Pausable.gameObject.activeSelf);               // the table is put away
        // ButtonCheck is 1 after a clear; the fail test expects 2.
        Assert.Equal(1, p.Result.ButtonCheck);
        Assert.Contains("MissionClear", Game.Audio.SeSource.played);
        Assert.True(p.Result.textClear.GetComponent<tk2dSprite>().color.a > 0.99f);
        Assert.Equal(0f, p.Result.textFailure.GetComponent<tk2dSprite>().color.a);
        // On a clear Next takes the left place at x 288 and Retry the right at 750; the fail test
        // expects the two swapped.
        Assert.Equal(288f, p.NextButton.transform.position.x, 0);
        Assert.Equal(750f, p.RetryButton.transform.position.x, 0);
        Assert.True(p.NextButton.enabled);
        Assert.Equal(new Vector3(0, 546, -20), p.Result.imgStarWing.transform.localPosition);   // the star wing rises into place
        Assert.True(p.Dimmer.ProcessingCompletion);

        // Press reports whether the button took the tap; the Next theory shows it returning false
        // for a greyed Next.
        Assert.True(p.NextButton.Press());
        // Next moves the selection one slot on, from 3 to 4, before the scene reloads.
        Assert.Equal(4, SaveLoad.data.tempData.selectedArrayNum);
        Run(1f);
        Assert.Equal("challenge", Application.loadedLevelName);    // Next asks for "Challenge": the same scene
        PlayScene next = Game.Play;
        Assert.NotSame(p, next);
        // Slot 4 maps to stage 5, so the new scene loads the prefab numbered 5.
        Assert.Equal(5, next.Setting.StageObjectLoad_No);
        NativeAdManager panel = Game.Ads.mImNativeAdParam2.mAdObj;
        Assert.True(panel.gameObject.activeSelf);                      // the ad plays while the stage waits
        Run(2f);
        // Two seconds into the ad the new stage still sits at state 0, held back while the panel
        // is up.
        Assert.Equal(0, next.Production.GameState);
        // The first click, at about two seconds, is ignored; the second, after 3.5 more seconds,
        // closes the panel and clears the reservation flag.
        panel.ClickStart();                                           // not ready yet: ignored
        Run(3.5f);
        panel.ClickStart();
        Assert.False(panel.gameObject.activeSelf);
        Assert.False(NativeAdManager.mIsReservation);
        next.PlayIntro();
        Assert.Equal(4, next.Production.GameState);

        next.WaitForShot();                                           // a miss: the result window's Twitter posts the challenge text
        next.Shoot();
        next.Settle();
        Run(3f);
        Assert.True(next.TwitterButton.Press());
        // Exactly one URL must have been opened; it is unescaped so the plain tweet text can be
        // matched.
        string post = System.Uri.UnescapeDataString(Assert.Single(Application.openedURLs));
        Assert.StartsWith("http://twitter.com/intent/tweet?text=", post);
        Assert.Contains("Let's challenge to various missions!", post);
    }

    [Theory]
    [InlineData(7, false, true)]    // within an area Next is always open
    [InlineData(8, false, false)]   // an area's last stage: Next waits for the next area
    [InlineData(8, true, true)]
    [InlineData(17, false, false)]
    public void NextIsGreyedAtAnAreasLastStageWhileTheNextAreaIsLocked(int slot, bool nextAreaOpen, bool next)
    {
        // The flag index is the area after the slot's own: slot 7 or 8 gives 7/9 + 1 = 1, slot 17
        // gives 17/9 + 1 = 2. Slots 8 and 17 are stages 9 and 18, the last of areas 0 and 1.
        SaveLoad.data.stageData.areaReleaseFlag[slot / 9 + 1] = nextAreaOpen;
        PlayScene p = Play(slot, clear: true);
        Assert.Equal(next, SaveLoad.data.tempData.nextButton);
        Assert.Equal(next, p.NextButton.enabled);
        // A greyed Next is tinted to half grey with full alpha; an open one stays white.
        Assert.Equal(next ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f), p.NextButton.GetComponent<tk2dSprite>().color);
        Assert.Equal(next, p.NextButton.Press());
    }

    [Fact]
    public void AFailShowsTheFailWindowAndRetryReplaysTheStageWithoutTheIntro()
    {
        // Slot 0 with no red pocketed ends in a failure.
        PlayScene p = Play(0, clear: false);
        Assert.True(p.ResultWindow.activeSelf);
        Assert.Equal(2, p.Result.ButtonCheck);
        Assert.Contains("MissionFailure", Game.Audio.SeSource.played);
        Assert.True(p.Result.textFailure.GetComponent<tk2dSprite>().color.a > 0.99f);
        Assert.Equal(288f, p.RetryButton.transform.position.x, 0);
        Assert.Equal(750f, p.NextButton.transform.position.x, 0);

        Assert.True(p.RetryButton.Press());
        // Retry sets productionSkip before the reload; the new scene consumes it and clears it
        // again.
        Assert.True(SaveLoad.data.tempData.productionSkip);
        Run(1f);
        PlayScene again = Game.Play;
        Assert.NotSame(p, again);
        // Only one second after Retry the stage is already in play (state 4), which is only
        // possible with the intro skipped.
        Assert.Equal(4, again.Production.GameState);
        Assert.False(SaveLoad.data.tempData.productionSkip);
        Assert.Equal(0f, again.MissionWindow.transform.localScale.x);    // the mission window never opened
        Assert.False(again.StartAnim.gameObject.activeSelf);
        again.WaitForShot();
        again.Shoot();
        // A red dropped in pocket 3 (RightBack) clears the default stage as well, reaching state
        // 5.
        again.Pocket(again.Reds[0], 3);
        again.Settle();
        Assert.Equal(5, again.Production.GameState);
    }

    [Fact]
    public void ResetRestartsTheStageAtOnceWithoutTheIntro()
    {
        // Stage 1 (slot 0) gets two shots, two reds and a target of two, so one pocketed red
        // leaves the stage unjudged with a second shot to come, the moment Reset is pressed.
        Game.Stages[1] = new Stage { Shots = 2, Target = 2, Reds = 2 };
        PlayScene p = Game.StartChallenge(0);
        p.PlayIntro();
        p.WaitForShot();
        p.Shoot();
        p.Pocket(p.Reds[0], 0);
        p.Settle();
        p.WaitForShot();
        Assert.True(p.ResetButton.enabled);
        Assert.True(p.ResetButton.Press());
        // Reset reloads the challenge scene at once, with no result window in between.
        Assert.Equal("challenge", Application.loadedLevelName);
        PlayScene again = Game.Play;
        Assert.NotSame(p, again);
        Run(0.1f);
        Assert.Equal(4, again.Production.GameState);
        Assert.Equal(0f, again.MissionWindow.transform.localScale.x);
        again.WaitForShot();
        // The reloaded stage starts over: the shot count is back at 0 and every red is alive
        // again.
        Assert.Equal(0, again.Touch.ShotNumber);
        Assert.True(again.Reds.All(r => r.GetComponent<BallManager>().LifeFlg));
    }

    [Fact]
    public void PauseFreezesTheRollingBallsAndTheButtonsUntilResumed()
    {
        PlayScene p = Game.StartChallenge(0);
        p.PlayIntro();
        p.WaitForShot();
        p.Shoot();
        // The cue's velocity just after the shot; the pause must zero it and the resume must give
        // back this same vector.
        Vector3 rolling = p.Cue.rigidbody.velocity;
        Assert.True(p.PauseButton.Press());
        Run(0.1f);
        Assert.True(p.Pausable.pausing);
        Assert.True(p.PauseWindow.activeSelf);
        Assert.True(p.PauseDimmer.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, p.Cue.rigidbody.velocity);
        Assert.False(p.Cue.GetComponent<BallManager>().enabled);
        Assert.False(p.Touch.enabled);
        // All three HUD buttons (Production.UIButton) are disabled while paused.
        Assert.False(p.PauseButton.enabled || p.ResetButton.enabled || p.ControlButton.enabled);
        Run(1f);
        // A second of pause leaves the stage at state 4; nothing is judged meanwhile.
        Assert.Equal(4, p.Production.GameState);

        Assert.True(p.ResumeButton.Press());
        Run(0.5f);
        Assert.False(p.Pausable.pausing);
        Assert.False(p.PauseWindow.activeSelf);
        Assert.False(p.PauseDimmer.gameObject.activeSelf);
        Assert.Equal(rolling, p.Cue.rigidbody.velocity);
        Assert.True(p.Cue.GetComponent<BallManager>().enabled && p.Touch.enabled);
        Assert.True(p.PauseButton.enabled);

        // The back key pauses too; a pause does not outlast the result.
        Escape();
        Assert.True(p.Pausable.pausing);
        // Forcing the exit state stands in for the stage ending; one frame later the pause has
        // been lifted.
        p.Production.GameState = ChallengeProduction.State.exit;
        PlayerLoop.RunFrame();
        Assert.False(p.Pausable.pausing);
    }

    [Fact]
    public void PauseIsRefusedDuringTheIntro()
    {
        PlayScene p = Game.StartChallenge(0);
        // Half a second in, the intro is still playing. PauseOn is called directly, past the
        // disabled button, and is still refused.
        Run(0.5f);
        p.Pause.PauseOn();
        Assert.False(p.Pausable.pausing);
        Assert.False(p.PauseButton.enabled);
    }

    [Fact]
    public void TheMissionButtonGoesBackToStageSelectWithTheStarShown()
    {
        PlayerPrefs.SetInt("IsFirst", 1);
        PlayScene p = Play(2, clear: true);
        Assert.True(p.SelectButton.Press());
        Run(1f);
        Assert.Equal("Select", Application.loadedLevelName);
        Run(0.5f);
        // Slot 2 is stage 3, the third button of area 0; its star is shown and the area counts one
        // clear.
        Assert.True(Game.Select.StageButtons[0][2].transform.Find("Challenge_Star").gameObject.activeSelf);
        Assert.Equal(1, Game.Select.Areas[0].clearCnt);
    }
}
