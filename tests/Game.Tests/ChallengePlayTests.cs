// Stage play and judging: the stage built from its prefab, the intro, the shot through
// BallTouchManager and BallShot, and ChallengeRules' verdict for each judge type, a red off the
// table, the black ball, a scratch, shots left and shots run out; the lit pocket for each
// SelectPoket value; a ball's wake-up where the game master has no production.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays challenge stages through PlayScene and checks the production state, the saved clear flags,
/// the sounds and the markers for each outcome. Play puts the stage one place after the slot,
/// starts that challenge, plays the intro and waits until a shot can be taken. The states are read
/// as the tests use them: 1 intro, 2 mission window waiting for a tap, 3 window closed, 4 ready to
/// shoot, 5 cleared and 6 failed. Each test pockets balls with Pocket, then calls Settle so the
/// rules judge the shot.
/// </summary>
public class ChallengePlayTests : ChallengeHost
{
    PlayScene Play(Stage stage, int slot = 0)
    {
        // Stages are numbered from one and slots from zero: slot 6 loads Stage_07 and sets clear
        // flag 6, as the first test shows.
        Game.Stages[slot + 1] = stage;
        PlayScene p = Game.StartChallenge(slot);
        p.PlayIntro();
        p.WaitForShot();
        return p;
    }

    /// <summary>
    /// Each active ball sprite stands for one shot left.
    /// </summary>
    static int Icons(PlayScene p) => p.ShotsLeft.BallSprite.Count(b => b.activeSelf);

    [Fact]
    public void TheStageIsBuiltTheIntroPlaysAndAPocketedRedClearsItAndIsSaved()
    {
        // Language 1 gives the English mission text checked below, and design 3 picks
        // CueBallDesigns[3] for the cue ball.
        PlayerPrefs.SetInt("Language", 1);
        PlayerPrefs.SetInt("WhiteBallDesign", 3);
        Game.Stages[7] = new Stage { Shots = 2, Reds = 2, Black = true };
        PlayScene p = Game.StartChallenge(6);
        Assert.Equal("Billiards9_BGM_Mission_0", Game.Audio.bgmClipName);
        Assert.Same(p.CueBallDesigns[3], p.CueBallLook.material);          // the cue-ball design chosen in the settings
        Assert.False(p.Touch.gameObject.activeSelf);
        Run(0.1f);
        Assert.Equal(1, p.Production.GameState);
        // The stage prefab's clone is added as the last child of the pausable root.
        Assert.Equal("Stage_07(Clone)", p.Pausable.transform.GetChild(p.Pausable.transform.childCount - 1).name);
        // Balls are listed cue ball first, then the reds, then the black.
        Assert.Equal(new[] { "biriyadoBall_00", "biriyadoBall_Red", "biriyadoBall_Red", "biriyadoBall_Black" }, p.Balls.Select(b => b.name));
        Assert.False(p.Cue.GetComponent<MeshRenderer>().enabled);
        Assert.Same(p.Cue.GetComponent<BallShot>(), p.Touch.Shot);
        Assert.Same(p.Master, p.BlackBall.GetComponent<BlackBallHit>().ChallengeMaster);
        Assert.Equal(2, p.Rules.MaxShotNumber);
        Assert.Equal("Pocket the red ball in under\n2 shots.\nHitting a black ball will fail\nthe attempt.\n", p.Setting.MissionText.text.Replace("\r", ""));
        Assert.True(p.MissionBg.gameObject.activeSelf);

        RunUntilState(p, 2);
        Assert.Equal(Vector3.one, p.MissionWindow.transform.localScale);   // the mission window opened
        Run(1f);
        Assert.Equal(2, p.Production.GameState);                           // and waits for a tap
        // The mission window stays in state 2 until a tap, and only then moves on to 3.
        PlayScene.Tap();
        RunUntilState(p, 3);
        Assert.Equal(0f, p.MissionWindow.transform.localScale.x);
        PlayerLoop.RunFrame();
        Assert.True(p.StartAnim.gameObject.activeSelf);
        RunUntilState(p, 4);
        Assert.True(p.Touch.gameObject.activeSelf);
        Run(0.5f);
        Assert.True(p.Master.enabled && p.Rules.enabled && p.Arrow.enabled);
        Assert.False(p.MissionBg.gameObject.activeSelf);
        Assert.True(p.PauseButton.enabled && p.ResetButton.enabled);

        p.WaitForShot();
        Assert.Equal(2, Icons(p));
        Assert.Equal(p.Cue.transform.position, p.Arrow.transform.position);  // the aiming arrow sits on the cue ball
        // A pull of 200 straight down sends the cue ball along +z at over 1000, leaves the arrow's
        // yaw at 0 and uses one of the two shots.
        p.Shoot(dx: 0, dy: -200);
        Assert.Equal(1, p.Touch.ShotNumber);
        Assert.True(p.Cue.rigidbody.velocity.z > 1000 && p.Cue.rigidbody.velocity.x == 0);   // away from the pull
        Assert.Equal(0f, p.Arrow.transform.eulerAngles.y, 1);
        Assert.Equal(1, Icons(p));
        Assert.False(p.Master.ShotFlg);

        PlayScene.Hit(p.Cue, p.Reds[0]);
        p.Pocket(p.Reds[0], 1);
        p.Settle();
        Assert.Equal(5, p.Production.GameState);
        // A clear is saved twice: in SaveLoad's flags and as a '1' at index 6 of the StageStatus
        // string.
        Assert.True(SaveLoad.data.stageData.stageClearFlag[6]);
        Assert.Equal('1', PlayerPrefs.GetString("StageStatus")[6]);
        Assert.Contains("pocketIn", Game.Audio.SeSource.played);
        PlayerLoop.RunFrame();
        Assert.False(p.Touch.gameObject.activeSelf);
        Assert.False(p.PauseButton.enabled);
    }

    /// <summary>
    /// Runs frames until the state is reached, up to 5 s.
    /// </summary>
    static void RunUntilState(PlayScene p, int state) => PlayScene.RunUntil(() => p.Production.GameState == state, 5f);

    [Fact]
    public void TheMissionIsWrittenInJapaneseWhenThatIsTheSavedLanguage()
    {
        Game.Stages[1] = new Stage { Shots = 3, Target = 2, Reds = 3, Only = true, PositionReset = true };
        PlayScene p = Game.StartChallenge(0);
        Run(0.1f);
        // The text reflects this stage's settings: three shots, only two reds, and the cue ball
        // reset after every shot.
        Assert.Equal("3回のショットで赤玉を2つだけ\nポケットにいれましょう。\n\nまた、ショットを打つごとに\n手玉の位置がリセットされます。", p.Setting.MissionText.text.Replace("\r", ""));
    }

    /// <summary>
    /// Pocket indices run from 0 to 5. For example, "Over: enough, but one off the table" fails
    /// even though its one target red is in, because the other red left the table.
    /// </summary>
    public static TheoryData<string, Stage, int[], int[], bool> Rules() => new TheoryData<string, Stage, int[], int[], bool>
    {
        // name, stage, red balls pocketed (by index), the pockets they go into (-1: over the rail, off the table), cleared
        { "Over: enough", new Stage { Judge = Ruler.JudgeType.Over, Target = 2, Reds = 3 }, new[] { 0, 2 }, new[] { 0, 5 }, true },
        { "Over: more than enough", new Stage { Judge = Ruler.JudgeType.Over, Target = 2, Reds = 3 }, new[] { 0, 1, 2 }, new[] { 0, 1, 2 }, true },
        { "Over: too few", new Stage { Judge = Ruler.JudgeType.Over, Target = 2, Reds = 3 }, new[] { 1 }, new[] { 3 }, false },
        { "Over: enough, but one off the table", new Stage { Judge = Ruler.JudgeType.Over, Target = 1, Reds = 2 }, new[] { 0, 1 }, new[] { 0, -1 }, false },
        { "Just: exactly", new Stage { Judge = Ruler.JudgeType.Just, Target = 1, Only = true, Reds = 2 }, new[] { 1 }, new[] { 4 }, true },
        { "Just: one too many", new Stage { Judge = Ruler.JudgeType.Just, Target = 1, Only = true, Reds = 2 }, new[] { 0, 1 }, new[] { 4, 4 }, false },
        { "SelectPoketIn: the lit pocket", new Stage { Judge = Ruler.JudgeType.SelectPoketIn, Pocket = Ruler.SelectPoket.RightCenter, Reds = 2 }, new[] { 1 }, new[] { 4 }, true },
        { "SelectPoketIn: another pocket", new Stage { Judge = Ruler.JudgeType.SelectPoketIn, Pocket = Ruler.SelectPoket.RightCenter, Reds = 2 }, new[] { 1 }, new[] { 1 }, false },
        { "BallInOrder: in order", new Stage { Judge = Ruler.JudgeType.BallInOrder, Reds = 3, Order = new[] { 2, 0, 1 } }, new[] { 2, 0, 1 }, new[] { 0, 1, 2 }, true },
        { "BallInOrder: out of order", new Stage { Judge = Ruler.JudgeType.BallInOrder, Reds = 3, Order = new[] { 2, 0, 1 } }, new[] { 0 }, new[] { 0 }, false },
    };

    [Theory]
    [MemberData(nameof(Rules))]
    public void EachJudgeTypeClearsOrFailsTheShot(string name, Stage stage, int[] reds, int[] pockets, bool cleared)
    {
        PlayScene p = Play(stage);
        p.Shoot();
        for (int i = 0; i < reds.Length; i++)
        {
            // A red placed far below the table stands for one knocked over the rail.
            if (pockets[i] < 0) p.Reds[reds[i]].transform.position = new Vector3(600, -300, 0);
            else p.Pocket(p.Reds[reds[i]], pockets[i]);
            // The gap puts each ball in its own frames in the listed order, which BallInOrder
            // judges by.
            Run(0.05f);
        }
        p.Settle();
        // Half a second after settling, the result is final: state 5 with MissionClear, or state 6
        // with MissionFailure.
        Run(0.5f);
        Assert.True((cleared ? 5 : 6) == p.Production.GameState, name);
        Assert.Equal(cleared, SaveLoad.data.stageData.stageClearFlag[0]);
        Assert.Equal(cleared ? "MissionClear" : "MissionFailure", Game.Audio.SeSource.played.Last(n => n.StartsWith("Mission")));
    }

    [Fact]
    public void TheOrderMarkersFollowTheNextTwoBallsAndLeaveWhenTheOrderIsDone()
    {
        PlayScene p = Play(new Stage { Judge = Ruler.JudgeType.BallInOrder, Shots = 2, Reds = 3, Order = new[] { 1, 2, 0 } });
        Assert.True(p.OrderMarks.gameObject.activeSelf);
        // Effect[0] marks the next red in the order and Effect[1] the one after it. Here the order
        // 1, 2, 0 starts on reds 1 and 2.
        Assert.Equal(p.Reds[1].transform.position, p.OrderMarks.Effect[0].transform.position);
        Assert.Equal(p.Reds[2].transform.position, p.OrderMarks.Effect[1].transform.position);

        p.Shoot();
        p.Pocket(p.Reds[1], 0);
        p.Settle();
        Assert.Equal(4, p.Production.GameState);                    // one shot left: shoot again
        // With red 1 in, the marks move on to reds 2 and 0.
        Assert.Equal(p.Reds[2].transform.position, p.OrderMarks.Effect[0].transform.position);
        Assert.Equal(p.Reds[0].transform.position, p.OrderMarks.Effect[1].transform.position);

        p.Shoot();
        p.Pocket(p.Reds[2], 3);
        Run(0.05f);
        p.Pocket(p.Reds[0], 4);
        p.Settle();
        Assert.Equal(5, p.Production.GameState);
        // Once the order is complete, the markers are switched off.
        Assert.False(p.OrderMarks.gameObject.activeSelf);
    }

    [Fact]
    public void TouchingTheBlackBallFailsEvenWithTheRedIn()
    {
        PlayScene p = Play(new Stage { Reds = 1, Black = true });
        p.Shoot();
        // Hitting the black ball before the red drops still fails, and the master records the hit.
        PlayScene.Hit(p.Cue, p.BlackBall);
        p.Pocket(p.Reds[0], 0);
        p.Settle();
        Assert.Equal(6, p.Production.GameState);
        Assert.True(p.Master.BlackBallHit);
        Assert.False(SaveLoad.data.stageData.stageClearFlag[0]);
    }

    [Fact]
    public void PocketingTheCueBallFails()
    {
        PlayScene p = Play(new Stage { Reds = 1 });
        p.Shoot();
        p.Pocket(p.Cue, 2);
        // A pocketed cue ball fails within 0.1 s with no Settle, and touch input is turned off.
        Run(0.1f);
        Assert.Equal(6, p.Production.GameState);
        Assert.False(p.Touch.gameObject.activeSelf);
    }

    [Fact]
    public void ShotsLeftMeanShootAgainUntilTheyRunOut()
    {
        PlayScene p = Play(new Stage { Shots = 3, Target = 2, Reds = 3, PositionReset = true });
        Vector3 cueStart = p.Cue.transform.position;
        Assert.Equal(3, Icons(p));
        p.Shoot();
        // Moves the cue ball away by hand, so that the reset check below proves something.
        p.Cue.transform.position = new Vector3(100, 0, 300);   // where the cue ball rolled to
        p.Pocket(p.Reds[0], 0);
        p.Settle();
        Assert.Equal(4, p.Production.GameState);
        Assert.True(p.Rules.JudgmentStopFlg);
        // With PositionReset, the cue ball is back at its start for the next shot.
        Assert.Equal(cueStart, p.Cue.transform.position);      // this stage puts the cue ball back
        Assert.Equal(2, Icons(p));

        p.WaitForShot();
        p.Shoot();
        p.Settle();
        Assert.Equal(4, p.Production.GameState);
        Assert.Equal(1, Icons(p));

        p.WaitForShot();
        p.Shoot();
        p.Settle();
        Assert.Equal(0, Icons(p));
        // The third shot uses the last icon, and with one red of the two needed the stage fails.
        Assert.Equal(6, p.Production.GameState);                // three shots, one red in
    }

    [Fact]
    public void TheSecondRedOnTheLastShotClears()
    {
        PlayScene p = Play(new Stage { Shots = 2, Target = 2, Reds = 2 });
        p.Shoot();
        p.Pocket(p.Reds[0], 0);
        p.Settle();
        p.WaitForShot();
        p.Shoot();
        p.Pocket(p.Reds[1], 5);
        p.Settle();
        // Reds count across shots: one per shot reaches the target of two on the last shot.
        Assert.Equal(5, p.Production.GameState);
    }

    [Theory]
    [InlineData(Ruler.SelectPoket.LeftBack, 0)]
    [InlineData(Ruler.SelectPoket.LeftCenter, 1)]
    [InlineData(Ruler.SelectPoket.LeftBefore, 2)]
    [InlineData(Ruler.SelectPoket.RightBack, 3)]
    [InlineData(Ruler.SelectPoket.RightCenter, 4)]
    [InlineData(Ruler.SelectPoket.RightBefore, 5)]
    public void TheChosenPocketAloneIsLitAndARedInItClears(Ruler.SelectPoket pocket, int hole)
    {
        PlayScene p = Play(new Stage { Judge = Ruler.JudgeType.SelectPoketIn, Pocket = pocket, Reds = 1 });
        // Exactly one of the six pocket lights is on: the one that matches the SelectPoket value.
        Assert.Equal(new[] { hole }, Enumerable.Range(0, 6).Where(i => p.SelectHoles.SelectHoleObj[i].activeSelf));
        p.Shoot();
        p.Pocket(p.Reds[0], hole);
        p.Settle();
        Assert.Equal(5, p.Production.GameState);
    }

    [Fact]
    public void ABallWakesAndDropsItsWakeUpWhereTheGameMasterHasNoProduction()
    {
        // A GameMaster object with no production on it.
        ChallengeGame.Obj("GameMaster");
        GameObject ball = ChallengeGame.Obj("biriyadoBall_Red");
        ball.AddComponent<Rigidbody>().Sleep();
        ball.AddComponent<BallWakeUp>();
        Run(0.1f);
        Assert.False(ball.rigidbody.IsSleeping());
        // Within 0.1 s the ball is awake and its BallWakeUp component has removed itself.
        Assert.Null(ball.GetComponent<BallWakeUp>());
    }
}
