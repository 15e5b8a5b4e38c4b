// Stand-in for the Google Play games plugin (GooglePlayConnection, GooglePlayManager, reached
// through Singleton<T>.instance): signed in only after connect() was called; while signed in it
// records the leaderboard screens opened and the scores submitted.
using System.Collections.Generic;

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    /// <summary>Stand-in only: true between connect() and disconnect().</summary>
    public bool IsConnected { get; private set; }

    /// <summary>Signs in at once (there is no account screen here).</summary>
    public void connect() => IsConnected = true;

    public void disconnect() => IsConnected = false;

    /// <summary>Whether the player is signed in; false while no connection object exists.</summary>
    public static bool CheckState() => HasInstance && instance.IsConnected;
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    /// <summary>Stand-in only: scores accepted by submitScoreById, in order.</summary>
    public readonly List<(string leaderboardId, long score)> submittedScores = new List<(string, long)>();

    /// <summary>Stand-in only: the ids of the single leaderboards opened, in order.</summary>
    public readonly List<string> leaderBoardsShown = new List<string>();

    /// <summary>Stand-in only: how many times the all-leaderboards screen was opened.</summary>
    public int leaderBoardsUIShown { get; private set; }

    public void showLeaderBoardsUI()
    {
        if (GooglePlayConnection.CheckState()) leaderBoardsUIShown++;
    }

    public void showLeaderBoardById(string leaderboardId)
    {
        if (GooglePlayConnection.CheckState()) leaderBoardsShown.Add(leaderboardId);
    }

    /// <summary>Ignored while signed out.</summary>
    public void submitScoreById(string leaderboardId, long score)
    {
        if (GooglePlayConnection.CheckState()) submittedScores.Add((leaderboardId, score));
    }
}
