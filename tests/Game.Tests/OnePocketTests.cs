using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One-pocket from GameMaster's start with the saved game type 2: each player scores in a pocket of their own.</summary>
public class OnePocketTests : Host
{
    static MatchScene OnePocket()
    {
        MatchScene s = MatchScene.Build(2, 2, 0);
        s.WaitUntil(() => s.Ready);
        return s;
    }

    /// <summary>The ball drops through a pocket: that pocket's counter sees it leave its trigger.</summary>
    static void PocketInto(MatchScene s, int ball, PointBallGet pocket)
    {
        pocket.SendMessage("OnTriggerExit", s.Balls[ball].GetComponent<Collider>());
        s.Pocket(s.Balls[ball]);
    }

    static void Shot(MatchScene s, int first, System.Action outcome = null)
    {
        s.Shoot(Vector2.up);
        s.Collide(s.Balls[0], s.Balls[first]);
        s.Cushion(s.Balls[first]);
        outcome?.Invoke();
        s.Settle();
    }

    [Fact]
    public void BallsInTheOwnPocketScoreBallsElsewhereComeBackAndEightPointsWin()
    {
        MatchScene s = OnePocket();
        var spots = s.OneRules.OnePocketStartPosObj.Select(o => o.transform.position).ToList();
        for (int i = 1; i <= 15; i++)
            Assert.Contains(s.Balls[i].transform.position, spots.Where(p => Vector3.Distance(p, s.Balls[i].transform.position) < 0.01f));
        Assert.InRange(s.Balls[0].transform.position.z, -660f, -361f);
        Assert.Equal(1, s.GM.CurrentPlayer);
        Assert.Equal(-1, s.OneRules.PointBallGet[1].point);      // the second player starts a ball down
        PointBallGet mine = s.OneRules.PointBallGet[0], hole = s.OneRules.HoleCollider[0].GetComponent<PointBallGet>();

        Shot(s, 1, () => { foreach (int b in new[] { 1, 2, 4, 5, 6, 7, 8 }) PocketInto(s, b, mine); PocketInto(s, 3, hole); });
        Assert.Equal(7, mine.point);
        Assert.Equal(1, s.GM.CurrentPlayer);                     // a pocketed ball keeps the turn
        Assert.False(s.GM.BallManager[3].LifeFlg);

        Shot(s, 9);                                              // a legal miss: the 3 comes back, the turn passes
        s.WaitUntil(() => s.Ready && s.GM.BallManager[3].LifeFlg);
        Assert.True(s.Balls[3].transform.position.y > 0);
        Assert.Equal(0, hole.point);
        Assert.Equal(2, s.GM.CurrentPlayer);

        Shot(s, 9, () => PocketInto(s, 9, hole));                // a pot right after a ball came back keeps the turn
        Assert.Equal(2, s.GM.CurrentPlayer);
        Shot(s, 10);                                             // player 2 misses: the 9 comes back
        s.WaitUntil(() => s.Ready && s.GM.BallManager[9].LifeFlg);
        Assert.Equal(1, s.GM.CurrentPlayer);
        Shot(s, 10, () => PocketInto(s, 10, mine));              // the eighth point, right after a ball came back, wins at once
        Assert.Equal(8, mine.point);
        Assert.Equal(3, s.OneRules.GameState);
        s.WaitUntil(() => Application.loadedLevelName == "Title");
    }

    [Fact]
    public void AFoulPutsOneOfTheShootersBallsBackOnTheTable()
    {
        MatchScene s = OnePocket();
        PointBallGet mine = s.OneRules.PointBallGet[0];
        Shot(s, 1, () => { PocketInto(s, 1, mine); PocketInto(s, 2, mine); });
        Assert.Equal(2, mine.point);

        s.Shoot(Vector2.up);                                     // player 1 scratches
        s.Collide(s.Balls[0], s.Balls[3]);
        s.Cushion(s.Balls[3]);
        s.Pocket(s.Balls[0]);
        s.Settle(() => s.GM.WhiteBallDummy.activeSelf);
        Assert.Equal(1, mine.point);
        Assert.True(s.GM.BallManager[1].LifeFlg);                // the first ball scored is back
        Assert.True(s.Balls[1].transform.position.y > 0);
        Assert.Same(s.Balls[2], mine.GetBall[0]);
        Assert.Equal(1, s.GM.FoulCount[0]);
        Assert.Equal(2, s.GM.CurrentPlayer);

        s.PlaceCueBall(new Vector3(0, 7, -500));                 // dragged and placed: player 2 plays on
        Assert.Equal(new Vector3(0, 7, -500), s.Balls[0].transform.position);
        Shot(s, 3, () => PocketInto(s, 3, s.OneRules.PointBallGet[1]));   // a pot right after the paid-back ball keeps the turn
        Assert.Equal(2, s.GM.CurrentPlayer);
    }
}
