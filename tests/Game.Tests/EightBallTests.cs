using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>An eight-ball match between two players, from GameMaster's start. Player 2 breaks.</summary>
public class EightBallTests : Host
{
    static MatchScene TwoPlayers(int whiteBallDesign = 0)
    {
        PlayerPrefs.SetInt("GameTypeNumber", 1);
        PlayerPrefs.SetInt("People", 2);
        PlayerPrefs.SetInt("CPUMode", 0);
        PlayerPrefs.SetInt("WhiteBallDesign", whiteBallDesign);
        MatchScene s = MatchScene.Build();
        s.WaitUntil(() => s.Ready);
        return s;
    }

    static void LegalPocket(MatchScene s, int first, params int[] pocketed)
    {
        s.Shoot(Vector2.up);
        s.Collide(s.Balls[0], s.Balls[first]);
        s.Cushion(s.Balls[first]);
        foreach (int b in pocketed) s.Pocket(s.Balls[b]);
        s.Settle();
    }

    /// <summary>The OK button's message after the dummy was put on a free spot.</summary>
    static void PlaceCueBall(MatchScene s, Vector3 at)
    {
        s.GM.WhiteBallDummy.transform.position = at;
        s.GM.BallReInstallationButtonOn();
        s.WaitUntil(() => s.Ready);
    }

    static int[] Groups(MatchScene s) => s.Rules.RealtimeNotLifeObjSearch.TargetBallType;

    [Fact]
    public void MatchLoopJudgesEachShotAfterEveryBallStops()
    {
        MatchScene s = TwoPlayers(whiteBallDesign: 2);
        Assert.Equal("WhiteBall_2", s.GM.WhiteBallDummy.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(Color.green, MatchScene.Get<tk2dSprite>(s.GM, "FloorTexture").color);
        Assert.Equal("Billiards9_BGM_NineBall_0", s.Audio.bgmClipName);
        Assert.Equal(16, s.GM.LifeObj.Count);
        Assert.True(s.Rules.OpenTarget);

        // The break pockets the 3: the shooter keeps the table and takes the solids.
        s.Shoot(Vector2.up);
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
        LegalPocket(s, 1, 1);
        LegalPocket(s, 2, 2, 3, 4, 5, 6, 7);
        Assert.Equal(2, s.GM.CurrentPlayer);
        LegalPocket(s, 8, 8);
        Assert.Equal(3, s.Rules.GameState);
        s.WaitUntil(() => s.Result.gameObject.activeSelf);
        Run(1f);
        Assert.Equal(1, s.Result.RackGetPlayer);
        Assert.Equal("text_result_2P", s.Result.textPlayer.GetComponent<tk2dSprite>().CurrentSpriteName);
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
        LegalPocket(s, 2, 8);
        s.WaitUntil(() => s.Result.gameObject.activeSelf);
        Assert.Equal(0, s.Result.RackGetPlayer);          // player 1 wins
    }

    [Fact]
    public void TheEightOnTheBreakIsRespottedAndTheTurnPasses()
    {
        MatchScene s = TwoPlayers();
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
        s.Collide(s.Balls[0], s.Balls[foul == "wrong first ball" ? 12 : 2]);
        if (foul != "no cushion") s.Cushion(s.Balls[2]);
        if (foul == "scratch") s.Pocket(s.Balls[0]);
        s.Settle();
        Assert.Equal(1, s.GM.CurrentPlayer);
        Assert.Equal(1, s.GM.FoulCount[1]);
        Assert.Equal(0, s.Rules.GameState);
        Assert.False(s.Balls[0].activeSelf);
        Assert.True(s.GM.WhiteBallDummy.activeSelf);
        PlaceCueBall(s, new Vector3(0, 7, -300));
        Assert.Equal(new Vector3(0, 7, -300), s.Balls[0].transform.position);
        Assert.True(s.GM.BallManager[0].LifeFlg);
    }

    [Fact]
    public void GroupsFollowTheBallNumberAfterAFoulOnTheOpenTable()
    {
        MatchScene s = TwoPlayers();
        s.Shoot(Vector2.up);                             // player 2 scratches on the break and pockets the 2
        s.Collide(s.Balls[0], s.Balls[1]);
        s.Cushion(s.Balls[1]);
        s.Pocket(s.Balls[2]);
        s.Pocket(s.Balls[0]);
        s.Settle();
        PlaceCueBall(s, new Vector3(0, 7, -300));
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
        s.Cushion(s.Balls[0]);
        s.Settle();
        Assert.True(s.Rules.NoHitSprite.gameObject.activeSelf);
        Assert.False(s.Rules.NoCushionSprite.gameObject.activeSelf);
        Assert.Equal(1, s.GM.FoulCount[1]);
        Assert.Equal(1, s.GM.CurrentPlayer);
    }
}
