// Stand-in for the Game Center plugin (GameCenterManager): a sign-in service that is connected only
// after init() was called; it then records the scores and achievements reported to it.
using System.Collections.Generic;

public static class GameCenterManager
{
    /// <summary>Stand-in only: true once init() was called.</summary>
    public static bool IsInitialized { get; private set; }

    /// <summary>Stand-in only: scores accepted by reportScore, in order.</summary>
    public static readonly List<(string leaderboardId, long score)> submittedScores = new List<(string, long)>();

    /// <summary>Stand-in only: achievement ids accepted by registerAchievement, in order.</summary>
    public static readonly List<string> reportedAchievements = new List<string>();

    /// <summary>Stand-in only: how many times the achievements screen was opened.</summary>
    public static int achievementsShown { get; private set; }

    public static void init() => IsInitialized = true;

    public static void showAchievements()
    {
        if (IsInitialized) achievementsShown++;
    }

    /// <summary>Ignored before init(), as an unauthenticated player's score would be.</summary>
    public static void reportScore(long score, string leaderboardId)
    {
        if (IsInitialized) submittedScores.Add((leaderboardId, score));
    }

    /// <summary>Ignored before init().</summary>
    public static void registerAchievement(string achievementId)
    {
        if (IsInitialized) reportedAchievements.Add(achievementId);
    }

    /// <summary>Stand-in only: back to a fresh, signed-out start.</summary>
    public static void Reset()
    {
        IsInitialized = false;
        submittedScores.Clear();
        reportedAchievements.Clear();
        achievementsShown = 0;
    }
}
