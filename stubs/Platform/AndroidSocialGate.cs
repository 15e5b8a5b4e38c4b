// Stand-in for the Android share intent (AndroidSocialGate): records each share sheet asked for.
using System.Collections.Generic;

public static class AndroidSocialGate
{
    /// <summary>Stand-in only: the share intents started, in order.</summary>
    public static readonly List<(string caption, string message, string subject)> shares = new List<(string, string, string)>();

    public static void StartShareIntent(string caption, string message, string subject) =>
        shares.Add((caption, message, subject));

    /// <summary>Stand-in only: forgets the recorded shares.</summary>
    public static void Reset() => shares.Clear();
}
