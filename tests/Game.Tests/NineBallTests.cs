/*
 * Runs nine-ball matches built by MatchScene.Build with game type 0 and checks how the rules react
 * to scripted shots. Each test first waits for s.Ready. It then feeds a shot as separate events:
 * shoot, first contact, cushion, pockets, and finally Settle. After that it reads the game
 * master's turn and foul counters and the nine-ball rules' GameState. The Play helper fixes that
 * event order so the rules judge each shot only once it has settled. FoulCount[1] and Penalty[1]
 * belong to player 2, who breaks, and RackGetPlayer 0 is player 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Nine-ball from GameMaster's start with the saved game type 0. Player 2 breaks.</summary>
public class NineBallTests : Host
{
    /// <summary>
    /// The cpu argument defaults to 0 so the test drives both sides; only the CPU test passes 1.
    /// </summary>
    static MatchScene NineBall(int cpu = 0)
    {
        return MatchScene.Build(0, 2, cpu);
    }

    /// <summary>
    /// A first of 0 means the cue ball touches nothing. Play(s, 1, true, 4) strikes the 1, sends
    /// the 1 to a cushion and drops the 4, while Play(s, 0, false) is a shot followed only by
    /// Settle.
    /// </summary>
    static void Play(MatchScene s, int first, bool cushion = true, params int[] pocketed)
    {
        s.Shoot(Vector2.up);
        if (first > 0) s.Collide(s.Balls[0], s.Balls[first]);
        // Mathf.Max keeps the index at 1 or more, so a cushion is never credited to the cue ball
        // at index 0.
        if (cushion) s.Cushion(s.Balls[Mathf.Max(first, 1)]);
        foreach (int b in pocketed) s.Pocket(s.Balls[b]);
        s.Settle();
    }

    [Fact]
    public void TheLowestBallFirstKeepsTheTurnWhenABallDropsAndTheNineWins()
    {
        MatchScene s = NineBall();
        s.WaitUntil(() => s.Ready);
        Assert.Equal(10, s.GM.LifeObj.Count);                      // the cue ball and nine balls
        // The ninth start position, index 8, holds the nine ball.
        Assert.Equal(s.NineRules.NineBallStartPosObj[8].transform.position, s.Balls[9].transform.position);
        // Before any shot, this log holds the object name of the 1, the lowest ball on the table.
        Assert.Equal("biriyadoBall_01", s.GM.YoungNumberObjNameLog);

        // Player 2 breaks, so a legal pot keeps player 2 at the table with no foul counted.
        Play(s, 1, true, 4);                                     // legal, the 4 drops: player 2 goes on
        Assert.Equal(2, s.GM.CurrentPlayer);
        Assert.Equal(0, s.GM.FoulCount[1]);
        Play(s, 1);                                              // legal miss: the turn passes
        Assert.Equal(1, s.GM.CurrentPlayer);

        // The 1 is hit first, as the rule requires, so dropping the 9 ends the game at GameState 3
        // and credits the rack to player 1.
        Play(s, 1, true, 9);                                     // the 9 off the 1: player 1 wins
        Assert.Equal(3, s.NineRules.GameState);
        s.WaitUntil(() => s.Result.gameObject.activeSelf);
        Assert.Equal(0, s.Result.RackGetPlayer);
    }

    [Theory]
    [InlineData("scratch")]
    [InlineData("not the lowest ball")]
    [InlineData("no cushion")]
    public void EachFoulGivesTheNextPlayerBallInHand(string foul)
    {
        MatchScene s = NineBall();
        s.WaitUntil(() => s.Ready);
        s.Shoot(Vector2.up);
        // With the 1 still on the table, striking the 3 first breaks the lowest-ball rule. The
        // cushion goes to the 2, so only the chosen foul differs between cases.
        s.Collide(s.Balls[0], s.Balls[foul == "not the lowest ball" ? 3 : 1]);
        if (foul != "no cushion") s.Cushion(s.Balls[2]);
        if (foul == "scratch") s.Pocket(s.Balls[0]);
        s.Settle();
        // Whatever the foul, player 2's counter rises to 1 and player 1 gets ball in hand, which
        // shows as the active WhiteBallDummy. GameState stays 0 until PlaceCueBall moves it to 1.
        Assert.Equal(1, s.GM.FoulCount[1]);
        Assert.Equal(1, s.GM.CurrentPlayer);
        Assert.Equal(0, s.NineRules.GameState);
        Assert.True(s.GM.WhiteBallDummy.activeSelf);
        s.PlaceCueBall(new Vector3(0, 7, -300));
        Assert.Equal(1, s.NineRules.GameState);
    }

    [Fact]
    public void ThreeFoulsInARowRetireThatPlayer()
    {
        MatchScene s = NineBall();
        s.WaitUntil(() => s.Ready);
        // Turns alternate after each foul: player 2 fouls on shots 0, 2 and 4, and player 1 on
        // shots 1 and 3. Five shots therefore just reach player 2's third foul, and the break
        // stops the loop as soon as the game ends.
        for (int shot = 0; shot < 5; shot++)
        {
            Play(s, 0, false);                                   // a complete miss each time
            if (s.NineRules.GameState == 3) break;
            s.PlaceCueBall(new Vector3(0, 7, -300));
        }
        Assert.Equal(3, s.GM.FoulCount[1]);
        Assert.True(s.NineRules.Penalty[1]);
        Assert.True(s.NineRules.ThreeFoulSprite.gameObject.activeSelf);
        s.WaitUntil(() => s.Result.gameObject.activeSelf);
        Assert.Equal(0, s.Result.RackGetPlayer);
    }

    [Fact]
    public void TheNinePocketedOnAFoulIsRespottedOffTheBallsOnItsSpot()
    {
        MatchScene s = NineBall();
        s.WaitUntil(() => s.Ready);
        Vector3 spot = s.NineRules.NineBallStartPosObj[8].transform.position;
        // Ball 2 sits exactly on the nine's spot, with the 3 and the 4 placed 90 and 180 units
        // further along z.
        for (int b = 2; b <= 4; b++)                             // a row of balls from the nine's spot up the table
            s.Balls[b].transform.position = spot + new Vector3(0, 0, 90 * (b - 2));
        s.Shoot(Vector2.up);
        s.Collide(s.Balls[0], s.Balls[1]);
        s.Cushion(s.Balls[1]);
        s.Pocket(s.Balls[9]);
        s.Pocket(s.Balls[0]);
        s.Settle();
        // Waiting for ball in hand also waits out the respot, which happens before the cue ball
        // can be placed.
        s.WaitUntil(() => s.GM.WhiteBallDummy.activeSelf);
        Assert.True(s.GM.BallManager[9].LifeFlg);
        Assert.Contains(s.Balls[9], s.GM.LifeObj);
        // The nine keeps the spot's x and sits at least 50 units from each ball in the row, so it
        // is moved along the line through the spot.
        Assert.Equal(spot.x, s.Balls[9].transform.position.x);
        for (int b = 2; b <= 4; b++)
            Assert.True(Vector3.Distance(s.Balls[9].transform.position, s.Balls[b].transform.position) >= 50f);
        Assert.False(s.NineRules.BallCollider.activeSelf);
        Assert.Equal(1, s.GM.CurrentPlayer);
    }

    [Fact]
    public void TheCpuShootsAtTheLowestBallAndPlacesTheCueBallAfterAFoul()
    {
        MatchScene s = NineBall(cpu: 1);
        // The wait ends when the CPU's shot sets the cue ball moving, with 40 as its time limit.
        s.WaitUntil(() => s.Shot.rigidbody.velocity != Vector3.zero, 40f);
        Assert.True(s.NineAI.enabled);
        Assert.False(s.EightAI.enabled);
        Assert.Same(s.Balls[1], s.NineAI.Target);
        Vector3 v = s.Shot.rigidbody.velocity.normalized, d = s.Balls[1].transform.position - s.Balls[0].transform.position;
        // Subtracting d's projection onto v leaves its part perpendicular to the shot line. That
        // part is the 1's miss distance from the cue ball's path, and it must stay under 25.
        Assert.True((d - Vector3.Dot(d, v) * v).magnitude < 25f);

        s.Collide(s.Balls[0], s.Balls[1]);                       // legal miss: the player's turn
        s.Cushion(s.Balls[1]);
        s.Settle();
        Assert.Equal(1, s.GM.CurrentPlayer);
        // Only the 1, by a corner pocket, and the 9, far from every pocket, are left.
        for (int i = 2; i <= 8; i++)
        {
            // Lowering these balls below the table and clearing LifeFlg leaves only the 1 and the
            // 9 live for the rules and the AI.
            s.Balls[i].transform.position = new Vector3(0, -300, 0);
            s.GM.BallManager[i].LifeFlg = false;
        }
        s.Balls[1].transform.position = new Vector3(200, 25, -500);
        s.Balls[9].transform.position = new Vector3(0, 25, 300);
        Play(s, 1, true, 0);                                     // the player scratches
        CpuTests.CpuPlacesTheCueBall(s);
        // The CPU's cue-ball placement is read from EightAI.Target, even in nine-ball.
        Assert.Same(s.Balls[1], s.EightAI.Target);               // planned around the 1, by its pocket

        s.WaitUntil(() => s.Shot.rigidbody.velocity != Vector3.zero, 40f);
        s.Collide(s.Balls[0], s.Balls[1]);                       // the CPU pockets the 1 and goes on
        s.Pocket(s.Balls[1]);
        s.Settle();
        s.WaitUntil(() => s.Shot.rigidbody.velocity != Vector3.zero, 40f);
        s.Collide(s.Balls[0], s.Balls[9]);                       // a legal miss on the 9
        s.Cushion(s.Balls[9]);
        s.Settle();
        // With the 1 gone, the 9 is the lowest ball, so striking it first is legal and only the
        // scratch is a foul.
        Play(s, 9, true, 0);                                     // the player scratches again
        CpuTests.CpuPlacesTheCueBall(s);
        Assert.Same(s.Balls[9], s.EightAI.Target);               // the second plan is around a live ball
        s.WaitUntil(() => s.Shot.rigidbody.velocity != Vector3.zero, 40f);
    }
}
