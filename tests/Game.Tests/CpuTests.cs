using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Eight-ball against the CPU (player 2, who breaks): the CPU's shot and its ball in hand.</summary>
public class CpuTests : Host
{
    /// <summary>One frame in (the rack is placed), the table is laid out as given; every other ball is already pocketed.</summary>
    static MatchScene AgainstCpu(Vector3 cue, Dictionary<int, Vector3> balls)
    {
        MatchScene s = MatchScene.Build(1, 1, 1);
        PlayerLoop.RunFrame();
        s.Balls[0].transform.position = cue;
        for (int i = 1; i <= 15; i++)
        {
            bool kept = balls.TryGetValue(i, out Vector3 at);
            s.Balls[i].transform.position = kept ? at : new Vector3(0, -300, 0);
            s.GM.BallManager[i].LifeFlg = kept;
        }
        return s;
    }

    static void WaitForCpuShot(MatchScene s) =>
        s.WaitUntil(() => s.Shot.rigidbody.velocity != Vector3.zero, 40f);

    /// <summary>How far the target's centre lies from the line the cue ball now runs along.</summary>
    static float MissBy(MatchScene s, GameObject target)
    {
        Vector3 v = s.Shot.rigidbody.velocity.normalized, d = target.transform.position - s.Balls[0].transform.position;
        return (d - Vector3.Dot(d, v) * v).magnitude;
    }

    /// <summary>Runs through the CPU's ball in hand until play goes on: the cue ball stands on the spot the CPU's
    /// search chose, on the table and off every ball.</summary>
    internal static void CpuPlacesTheCueBall(MatchScene s)
    {
        Vector3 chosen = new Vector3(float.NaN, 0, 0);
        s.WaitUntil(() =>
        {
            GameObject spot = GameObject.Find("InstantTarget");
            if (spot != null) chosen = spot.transform.position;
            return s.Balls[0].activeSelf && s.State == 1 && s.GM.CurrentPlayer == 2;
        }, 40f);
        Vector3 placed = s.Balls[0].transform.position;
        Assert.True(Mathf.Abs(placed.x - chosen.x) <= 0.5f && Mathf.Abs(placed.z - chosen.z) <= 0.5f, $"placed {placed}, chosen {chosen}");
        foreach (GameObject ball in s.GM.LifeObj.Skip(1))
            Assert.True(Vector3.Distance(ball.transform.position, placed) > 50f, ball.name);
        Assert.True(placed.y > 0);
        Assert.InRange(placed.x, -315f, 315f);
        Assert.InRange(placed.z, -644f, 644f);
        Assert.False(s.GM.WhiteBallDummy.activeSelf);
        Assert.Null(GameObject.Find("InstantTarget"));
    }

    static readonly Vector3 Cue = new Vector3(0, 25, -400);

    [Fact]
    public void TheCpuAimsAtTheBestClearBallOfTheOpenTableButNeverTheEight()
    {
        // The 1 is behind the 8; the 9 lies clear near a corner pocket.
        MatchScene s = AgainstCpu(Cue, new Dictionary<int, Vector3>
        {
            [1] = new Vector3(0, 25, 200), [8] = new Vector3(0, 25, -200), [9] = new Vector3(250, 25, -500),
        });
        s.WaitUntil(() => s.Cues.AIRoteSet && s.Cues.AIDistanceSet, 40f);   // the cue turned and drew back
        Vector3 aim = (s.Balls[9].transform.position - Cue).normalized;
        Assert.True(Vector3.Distance(aim, s.Cues.transform.forward) < 0.01f);
        Assert.Equal(30f + 250f * 0.5f, Vector3.Distance(s.Cues.transform.position, Cue), 1);
        Assert.Equal(Vector3.zero, s.Shot.rigidbody.velocity);
        WaitForCpuShot(s);
        Assert.True(s.EightAI.enabled);
        Assert.False(s.Touch.gameObject.activeSelf);
        Assert.DoesNotContain(s.Balls[8], s.EightAI.TargetCandidate);
        Assert.Same(s.Balls[9], s.EightAI.Target);
        Assert.True(MissBy(s, s.Balls[9]) < 1f);
        Assert.True(s.Cues.AIRoteSet == false && s.Cues.AICuesDistance == 0);   // the cue went back after the shot
        Assert.Equal(BallShot.ShotType.BACK_SHOT, s.Shot.shotType);
        Assert.False(s.GM.ShotFlg);

        // The rules judge it like any shot: a legal miss hands the table to the player.
        s.Collide(s.Balls[0], s.Balls[9]);
        s.Cushion(s.Balls[9]);
        s.Settle();
        Assert.Equal(1, s.GM.CurrentPlayer);
        Assert.False(s.EightAI.enabled);
        Assert.True(s.Touch.gameObject.activeSelf);
    }

    [Fact]
    public void ABallAcrossTheLineMakesTheCpuChooseAnother()
    {
        MatchScene s = AgainstCpu(Cue, new Dictionary<int, Vector3>
        {
            [1] = new Vector3(0, 25, 200), [8] = new Vector3(0, 25, -200), [9] = new Vector3(250, 25, -500),
            [12] = new Vector3(125, 25, -450),
        });
        WaitForCpuShot(s);
        Assert.Same(s.Balls[12], s.EightAI.Target);
        Assert.True(MissBy(s, s.Balls[12]) < 25f);                   // aimed at a point on the ball
    }

    [Fact]
    public void WithItsOnlyBallBlockedTheCpuJumps()
    {
        MatchScene s = AgainstCpu(Cue, new Dictionary<int, Vector3>
        {
            [9] = new Vector3(0, 25, 600), [8] = new Vector3(0, 25, -200),
        });
        WaitForCpuShot(s);
        Assert.Same(s.Balls[9], s.EightAI.Target);
        Assert.Equal(BallShot.ShotType.JUMP_SHOT, s.Shot.shotType);
        Assert.Equal(159f, MatchScene.Get<float>(s.EightAI, "ShotForce"));   // the power for a target 1000 away
    }

    [Fact]
    public void OnceGroupsAreSetTheCpuAimsAtItsOwnGroupOnly()
    {
        MatchScene s = AgainstCpu(Cue, new Dictionary<int, Vector3>
        {
            [2] = new Vector3(-200, 25, 100), [8] = new Vector3(0, 25, 300), [9] = new Vector3(250, 25, -500),
            [3] = new Vector3(-250, 25, -500), [10] = new Vector3(200, 25, 100),
        });
        WaitForCpuShot(s);
        s.Collide(s.Balls[0], s.Balls[s.EightAI.Target.name == "biriyadoBall_09" ? 9 : 3]);
        s.Pocket(s.EightAI.Target);                                  // the CPU's break pocket sets the groups
        s.Settle();
        Assert.Equal(2, s.GM.CurrentPlayer);
        int group = s.Rules.RealtimeNotLifeObjSearch.TargetBallType[1];
        WaitForCpuShot(s);
        int target = int.Parse(s.EightAI.Target.name.Substring(13));
        Assert.True(group == 0 ? target < 8 : target > 8);
        Assert.All(s.EightAI.TargetCandidate, b => Assert.Equal(group == 0, int.Parse(b.name.Substring(13)) < 8));
    }

    [Fact]
    public void AfterThePlayersFoulTheCpuPutsTheCueBallOnAFreeSpotAndShoots()
    {
        MatchScene s = AgainstCpu(Cue, new Dictionary<int, Vector3>
        {
            [1] = new Vector3(0, 25, 200), [8] = new Vector3(0, 25, -200), [9] = new Vector3(250, 25, -500),
            [4] = new Vector3(-150, 25, 300),
        });
        WaitForCpuShot(s);
        s.Collide(s.Balls[0], s.Balls[9]);                           // legal miss: the player's turn
        s.Cushion(s.Balls[9]);
        s.Settle();
        Assert.Equal(1, s.GM.CurrentPlayer);

        s.Shoot(Vector2.up);                                         // the player scratches
        s.Collide(s.Balls[0], s.Balls[1]);
        s.Cushion(s.Balls[1]);
        s.Pocket(s.Balls[0]);
        s.Settle(() => s.Rules.GameState == 0 && s.GM.CurrentPlayer == 2);
        CpuPlacesTheCueBall(s);

        WaitForCpuShot(s);
        Assert.True(MissBy(s, s.EightAI.Target) < 25f);
    }
}
