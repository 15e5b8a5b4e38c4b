/*
 * Tests two-player eight-ball as the rules judge it. Each test starts from TwoPlayers and then
 * stages shots by hand through MatchScene: a shot, the cue ball's first contact, which balls reach
 * a cushion and which drop, then Settle so the rules judge the whole shot once. Most tests chain
 * LegalPocket calls to reach a state such as assigned groups, a cleared group or a foul, and then
 * check the current player, groups, foul counts, game state and result screen. The later tests
 * drive input directly: a drag to aim, a drag to place the cue ball in hand, the HUD, and the
 * pause menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>An eight-ball match between two players, from GameMaster's start. Player 2 breaks.</summary>
public class EightBallTests : Host
{
    static MatchScene TwoPlayers(int whiteBallDesign = 0)
    {
        // The design is stored before the scene is built, so design 3 in the first test shows up
        // as the dummy's WhiteBall_3 material.
        PlayerPrefs.SetInt("WhiteBallDesign", whiteBallDesign);
        MatchScene s = MatchScene.Build(1, 2, 0);
        s.WaitUntil(() => s.Ready);
        return s;
    }

    /// <summary>
    /// The shooter's cue ball first meets ball first, that ball reaches a cushion, and the listed
    /// balls drop. Whether this is legal depends on the groups at the time: hitting 12 first is a
    /// legal miss only for the stripes player.
    /// </summary>
    static void LegalPocket(MatchScene s, int first, params int[] pocketed)
    {
        s.Shoot(Vector2.up);
        s.Collide(s.Balls[0], s.Balls[first]);
        s.Cushion(s.Balls[first]);
        foreach (int b in pocketed) s.Pocket(s.Balls[b]);
        s.Settle();
    }

    /// <summary>
    /// Indexed by player from zero, with 0 for solids and 1 for stripes. After player 2 takes the
    /// solids on the break this reads {1, 0}: player 1 has stripes and player 2 has solids.
    /// </summary>
    static int[] Groups(MatchScene s) => s.Rules.RealtimeNotLifeObjSearch.TargetBallType;

    [Fact]
    public void MatchLoopJudgesEachShotAfterEveryBallStops()
    {
        MatchScene s = TwoPlayers(whiteBallDesign: 3);
        Assert.Equal("WhiteBall_3", s.GM.WhiteBallDummy.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(Color.green, MatchScene.Get<tk2dSprite>(s.GM, "FloorTexture").color);
        Assert.Equal("Billiards9_BGM_NineBall_0", s.Audio.bgmClipName);
        Assert.Equal(16, s.GM.LifeObj.Count);
        Assert.True(s.Rules.OpenTarget);

        // The break pockets the 3: the shooter keeps the table and takes the solids.
        s.Shoot(Vector2.up);
        // ShotFlg stays false from the shot until every ball has stopped, which the check after
        // one more second of rolling relies on.
        Assert.False(s.GM.ShotFlg);
        s.Collide(s.Balls[0], s.Balls[1]);
        s.Pocket(s.Balls[3]);
        s.Cushion(s.Balls[5]);
        PlayerLoop.RunSeconds(1f);
        Assert.False(s.GM.ShotFlg);                      // the cue ball is still rolling
        s.Settle();
        Assert.Equal(2, s.GM.CurrentPlayer);
        Assert.False(s.Rules.OpenTarget);
        Assert.Equal(new[] { 1, 0 }, Groups(s));
        Assert.DoesNotContain(s.Balls[3], s.GM.LifeObj);
        Assert.True(s.Rules.EightBallTargetMaercer.BallTarget_Rend.All(r => r.enabled));
        Assert.Equal(s.Balls[1].transform.position, s.Rules.EightBallTargetMaercer.BallTarget_Rend[0].transform.position);

        // A stripe pocketed by the solids player passes the turn; a legal miss does too.
        LegalPocket(s, 2, 9);
        Assert.Equal(1, s.GM.CurrentPlayer);
        LegalPocket(s, 10);
        Assert.Equal(2, s.GM.CurrentPlayer);
        Assert.Equal(new[] { 0, 0 }, s.GM.FoulCount.Take(2));
    }

    [Fact]
    public void TheEightAfterTheOwnGroupWinsAndTheResultScreenShowsTheWinner()
    {
        MatchScene s = TwoPlayers();
        // The first pocket gives player 2 the solids. Pocketing 2 through 7 clears the group
        // without ending the turn, so the 8 is next and legal.
        LegalPocket(s, 1, 1);
        LegalPocket(s, 2, 2, 3, 4, 5, 6, 7);
        Assert.Equal(2, s.GM.CurrentPlayer);
        LegalPocket(s, 8, 8);
        // GameState 3 is the finished match. RackGetPlayer counts from zero, so 1 here is player
        // 2, matching the text_result_2P sprite.
        Assert.Equal(3, s.Rules.GameState);
        s.WaitUntil(() => s.Result.gameObject.activeSelf);
        Run(1f);
        Assert.Equal(1, s.Result.RackGetPlayer);
        Assert.Equal("text_result_2P", s.Result.textPlayer.GetComponent<tk2dSprite>().CurrentSpriteName);
        Assert.Equal(new Vector3(0, 546, -20), s.Result.imgStarWing.transform.position);   // the star wing rises into place
        Assert.Contains("MissionClear", s.Audio.SeSource.played);
        Assert.False(s.Board.gameObject.activeSelf);
        Assert.Contains("text-popup", IMobileSdkAdsUnityPlugin.shownSpots);
        Assert.Contains(Singleton<AndroidAdMobController>.instance.banners, b => b.IsVisible && b.size == GADBannerSize.MEDIUM_RECTANGLE);
    }

    [Fact]
    public void TheEightBeforeTheOwnGroupIsClearedLosesTheMatch()
    {
        MatchScene s = TwoPlayers();
        LegalPocket(s, 1, 1);
        // The 8 drops while solids are still on the table, so the shooter, player 2, loses.
        LegalPocket(s, 2, 8);
        s.WaitUntil(() => s.Result.gameObject.activeSelf);
        Assert.Equal(0, s.Result.RackGetPlayer);          // player 1 wins
    }

    [Fact]
    public void TheEightOnTheBreakIsRespottedAndTheTurnPasses()
    {
        MatchScene s = TwoPlayers();
        // A break that drops only the 8 brings the 8 back to the table, keeps the table open and
        // hands the turn to player 1.
        LegalPocket(s, 1, 8);
        Assert.True(s.GM.BallManager[8].LifeFlg);
        Assert.Equal(new Vector3(100, 25, 400), s.Balls[8].transform.position);   // the first search spot no ball covers
        Assert.Equal(1, s.GM.CurrentPlayer);
        Assert.True(s.Rules.OpenTarget);
    }

    [Theory]
    [InlineData("scratch")]
    [InlineData("wrong first ball")]
    [InlineData("no cushion")]
    public void AFoulPassesTheTurnWithBallInHand(string foul)
    {
        MatchScene s = TwoPlayers();
        LegalPocket(s, 1, 1);                            // player 2 takes the solids
        s.Shoot(Vector2.up);
        // Each case breaks one rule for player 2, who holds the solids: the cue ball drops, the
        // first contact is the stripe 12, or no ball reaches a cushion. FoulCount[1] is player 2's
        // count.
        s.Collide(s.Balls[0], s.Balls[foul == "wrong first ball" ? 12 : 2]);
        if (foul != "no cushion") s.Cushion(s.Balls[2]);
        if (foul == "scratch") s.Pocket(s.Balls[0]);
        s.Settle();
        Assert.Equal(1, s.GM.CurrentPlayer);
        Assert.Equal(1, s.GM.FoulCount[1]);
        Assert.Equal(0, s.Rules.GameState);
        // Ball in hand hides the real cue ball and shows the dummy until PlaceCueBall puts the cue
        // ball back in play.
        Assert.False(s.Balls[0].activeSelf);
        Assert.True(s.GM.WhiteBallDummy.activeSelf);
        s.PlaceCueBall(new Vector3(0, 7, -300));
        Assert.Equal(new Vector3(0, 7, -300), s.Balls[0].transform.position);
        Assert.True(s.GM.BallManager[0].LifeFlg);
    }

    [Fact]
    public void GroupsFollowTheBallNumberAfterAFoulOnTheOpenTable()
    {
        MatchScene s = TwoPlayers();
        // Groups are not assigned by a foul shot, even one that pockets a ball. The first clean
        // pocket after it decides them: player 1 drops the 9 and takes stripes, which gives {1,
        // 0}.
        s.Shoot(Vector2.up);                             // player 2 scratches on the break and pockets the 2
        s.Collide(s.Balls[0], s.Balls[1]);
        s.Cushion(s.Balls[1]);
        s.Pocket(s.Balls[2]);
        s.Pocket(s.Balls[0]);
        s.Settle();
        s.PlaceCueBall(new Vector3(0, 7, -300));
        Assert.True(s.Rules.OpenTarget);

        LegalPocket(s, 9, 9);                            // player 1's first pocket is a stripe
        Assert.Equal(new[] { 1, 0 }, Groups(s));
        Assert.Equal(1, s.GM.CurrentPlayer);
    }

    [Fact]
    public void ACushionTouchedByAStripeLastShotDoesNotHideANoCushionFoul()
    {
        MatchScene s = TwoPlayers();
        LegalPocket(s, 1, 1);                            // player 2: solids
        LegalPocket(s, 2, 2);
        s.Shoot(Vector2.up);                             // stripe 12 hits a cushion; the turn goes on
        s.Collide(s.Balls[0], s.Balls[3]);
        s.Cushion(s.Balls[12]);
        s.Pocket(s.Balls[3]);
        s.Settle();
        Assert.Equal(2, s.GM.CurrentPlayer);

        // The cushion touched by the 12 on the shot before must not count for this shot. A contact
        // with no cushion at all is a foul.
        s.Shoot(Vector2.up);                             // no ball reaches a cushion
        s.Collide(s.Balls[0], s.Balls[4]);
        s.Settle();
        Assert.Equal(1, s.GM.FoulCount[1]);
        Assert.Equal(1, s.GM.CurrentPlayer);
    }

    [Fact]
    public void ACompleteMissIsAFoulEvenAfterALegalHit()
    {
        MatchScene s = TwoPlayers();
        LegalPocket(s, 1, 1);
        s.Shoot(Vector2.up);                             // hits nothing at all
        // The cue ball reaches a cushion but touches no ball, so the no-hit sign shows instead of
        // the no-cushion sign.
        s.Cushion(s.Balls[0]);
        s.Settle();
        Assert.True(s.Rules.NoHitSprite.gameObject.activeSelf);
        Assert.False(s.Rules.NoCushionSprite.gameObject.activeSelf);
        Assert.Equal(1, s.GM.FoulCount[1]);
        Assert.Equal(1, s.GM.CurrentPlayer);
    }

    [Fact]
    public void ADragAimsAgainstItsDirectionWithPowerFromItsLength()
    {
        MatchScene s = TwoPlayers();
        // The panel covers the screen on the UI layer. Both drags still reach the table, so touch
        // handling has to skip it.
        GameObject hud = MatchScene.Obj("HudPanel", null, new Vector3(0, 500, 0));   // a UI panel on a layer the touch mask leaves out
        hud.tag = "UI";
        hud.layer = 5;
        hud.transform.localScale = new Vector3(2000, 1, 2000);
        hud.AddComponent<BoxCollider>();
        // A 60-pixel drag starts no shot.
        Drag(new Vector2(320, 400), new Vector2(320, 340));     // inside the dead zone
        PlayerLoop.RunSeconds(0.2f);
        Assert.Equal(0, s.Touch.ShotNumber);
        Assert.Equal(Vector3.zero, s.Shot.rigidbody.velocity);

        Drag(new Vector2(320, 400), new Vector2(320, 240));     // 160 pixels toward the player
        PlayerLoop.RunSeconds(0.1f);
        Assert.Equal(1, s.Touch.ShotNumber);
        Vector3 v = s.Shot.rigidbody.velocity;
        Assert.Equal(0f, v.x, 2);
        // The 160-pixel drag gives 17.556 × (160 − 100 + 10.5 − 16) = 17.556 × 54.5 ≈ 956.8 along
        // +z. Dragging down the screen sends the ball up the table.
        Assert.Equal(15.4f * 1.14f * (160 - 100 + 10.5f - 20 * 0.8f), v.z, 1);
        Assert.False(s.GM.ShotFlg);
        Assert.Equal(BallShot.ShotType.NORMAL_SHOT, s.Shot.shotType);

        s.Collide(s.Balls[0], s.Balls[1]);
        s.Cushion(s.Balls[1]);
        s.Settle();
        s.Control.GyroSetting(4);                                  // a back-spin strike, far past the cap
        Drag(new Vector2(100, 100), new Vector2(500, 500));
        PlayerLoop.RunSeconds(0.1f);
        Assert.Equal(BallShot.ShotType.BACK_SHOT, s.Shot.shotType);
        v = s.Shot.rigidbody.velocity;
        // The drag from (100, 100) to (500, 500) points up and right, and the ball goes down and
        // left, opposite the drag. The expected speed is 9.2862 × 0.9 × 134 ≈ 1119.9.
        Assert.Equal(9.2862f * 0.9f * (150 - 16), v.magnitude, 0);
        Assert.True(v.x < 0 && v.z < 0);
        Assert.NotEqual(Vector3.zero, s.Shot.rigidbody.angularVelocity);
    }

    [Fact]
    public void BallInHandIsDraggedToAFreeSpotAndPlacedWithTheOkButton()
    {
        MatchScene s = TwoPlayers();
        s.Shoot(Vector2.up);                                       // player 2 scratches
        s.Collide(s.Balls[0], s.Balls[1]);
        s.Cushion(s.Balls[1]);
        s.Pocket(s.Balls[0]);
        s.Settle();
        Assert.True(s.GM.Dialog.activeSelf);
        Assert.False(s.GM.OKButton_SpriteMaster.activeSelf);
        Vector3 start = s.GM.WhiteBallDummy.transform.position;

        // Dragging the dummy onto the 1 moves it there but refuses the spot: the no-ball icon
        // shows and the OK button stays hidden.
        Vector3 ball1 = s.Balls[1].transform.position;             // onto the 1: refused
        Vector2 screen = s.Cam.WorldToScreenPoint(start);
        Drag(screen, s.Cam.WorldToScreenPoint(new Vector3(ball1.x, 7, ball1.z)), 10);
        PlayerLoop.RunSeconds(0.2f);
        Assert.Equal(ball1.x, s.GM.WhiteBallDummy.transform.position.x, 0);
        Assert.False(s.GM.dummyHit.InstallationOkFlg);
        Assert.True(s.GM.NotBallIcon.activeSelf);
        Assert.False(s.GM.OKButton_SpriteMaster.activeSelf);

        // Moving the dummy off the 1 to z −200 sets InstallationOkFlg and closes the dialog. The
        // OK press then puts the real cue ball at that spot.
        Drag(s.Cam.WorldToScreenPoint(ball1), s.Cam.WorldToScreenPoint(new Vector3(ball1.x, 7, -200)), 10);   // straight down the table
        PlayerLoop.RunSeconds(0.2f);
        Assert.True(s.GM.dummyHit.InstallationOkFlg);
        Assert.False(s.GM.Dialog.activeSelf);
        Assert.True(s.GM.OKButton.GetComponent<tk2dButton>().Press());
        s.WaitUntil(() => s.Ready);
        Assert.Equal(ball1.x, s.Balls[0].transform.position.x, 0);
        Assert.Equal(-200f, s.Balls[0].transform.position.z, 0);
        Assert.False(s.GM.WhiteBallDummy.activeSelf);
        Assert.Equal(1, s.GM.CurrentPlayer);
    }

    [Fact]
    public void TheHudShowsTheTurnTheFoulMarksAndTheShotMarker()
    {
        MatchScene s = TwoPlayers();
        GameObject[] fonts = s.Hud.PlayerFont, fouls = s.Hud.FoulPoint;
        var markers = Object.FindObjectsOfType(typeof(ShotOkParticlePosEightBall)).Cast<ShotOkParticlePosEightBall>().ToArray();
        // PlayerFont[1] lit means player 2 is to shoot.
        Assert.True(fonts[1].activeSelf && !fonts[0].activeSelf);
        Assert.Equal(new[] { true, false, false }, fouls.Select(f => f.activeSelf));
        Assert.Equal(s.Balls[0].transform.position, markers.Single(m => m.EffecType == 0).transform.position);
        Assert.Equal(-100f, markers.Single(m => m.EffecType == 1).transform.position.y);
        Assert.False(s.Hud.PlayerIcon[2].activeSelf);              // two players: seats 3 and 4 hidden

        LegalPocket(s, 1, 1);
        s.Shoot(Vector2.up);                                       // player 2 misses everything
        // EffecType 0 marks the cue ball while aiming and drops to y −100 once the shot is taken.
        // EffecType 1 already sits there at the start.
        Assert.Equal(-100f, markers.Single(m => m.EffecType == 0).transform.position.y);
        s.Settle();
        s.PlaceCueBall(new Vector3(0, 7, -300));
        Assert.True(fonts[0].activeSelf && !fonts[1].activeSelf);
        LegalPocket(s, 12);                                        // player 1 misses legally
        Assert.True(fonts[1].activeSelf);
        // Player 2's earlier foul shows as the second foul mark when the turn comes back to player
        // 2.
        Assert.Equal(new[] { true, true, false }, fouls.Select(f => f.activeSelf));

        var icon = s.GM.CursorAch.GetComponent<tk2dSprite>();
        // Sampling 12 frames catches the cursor's alpha at both 0.5 and above 0.9, so the icon
        // pulses over time.
        float[] alphas = Enumerable.Range(0, 12).Select(_ => { PlayerLoop.RunFrame(); return icon.color.a; }).ToArray();
        Assert.Contains(0.5f, alphas);
        Assert.True(alphas.Max() > 0.9f);
    }

    [Fact]
    public void PauseFreezesTheTableAndItsMenuResumesOrLeavesForTheTitle()
    {
        MatchScene s = TwoPlayers();
        s.Shoot(Vector2.up);
        Vector3 rolling = s.Shot.rigidbody.velocity;
        s.Pause.PauseOn();
        PlayerLoop.RunFrame();
        Assert.True(s.Board.pausing);
        Assert.False(s.GM.enabled || s.Rules.enabled || s.Touch.enabled);
        // Pausing zeroes the rolling ball's velocity and resuming restores the same vector, so
        // pause keeps the velocity and gives it back.
        Assert.Equal(Vector3.zero, s.Shot.rigidbody.velocity);
        Assert.True(s.Pause.HelpWindow.activeSelf);
        Assert.True(s.Pause.ResultFade.gameObject.activeSelf);
        Assert.False(s.Pause.PauseButton.enabled);

        Assert.True(s.PoseMenu.PoseMode[1].activeSelf);            // the rules tab first
        s.PoseMenu.SoundOn();
        // SoundOn switches to the first tab, leaving only PoseMode[0] active, and marks its button
        // as on.
        Assert.Equal(new[] { true, false, false }, s.PoseMenu.PoseMode.Select(p => p.activeSelf));
        Assert.True(s.PoseMenu.ButtonSpriteChange[0].ButtonOnFlg);

        s.Pause.PauseOff();
        PlayerLoop.RunSeconds(0.5f);
        Assert.True(s.GM.enabled && s.Rules.enabled);
        Assert.Equal(rolling, s.Shot.rigidbody.velocity);
        Assert.False(s.Pause.HelpWindow.activeSelf);
        Assert.False(s.Pause.ResultFade.gameObject.activeSelf);

        s.PoseMenu.TitleLoad();
        Run(1.5f);
        Assert.Equal("Title", Application.loadedLevelName);
    }
}
