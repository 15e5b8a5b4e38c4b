// Stand-in for the Bead ad SDK (UnityBeadSDK): callers make a new instance per call, so what was
// asked is recorded in static lists: the ids initialized and each 480 ad shown.
using System.Collections.Generic;

public class UnityBeadSDK
{
    /// <summary>Stand-in only: the ids given to initializeBead480AD, in order.</summary>
    public static readonly List<string> initializedIds = new List<string>();
    /// <summary>Stand-in only: one entry per show480AD, the id initialized last at that time (null if none).</summary>
    public static readonly List<string> shownAds = new List<string>();

    public void initializeBead480AD(string id) => initializedIds.Add(id);

    public void show480AD() => shownAds.Add(initializedIds.Count > 0 ? initializedIds[initializedIds.Count - 1] : null);

    /// <summary>Stand-in only: forgets what was recorded.</summary>
    public static void Reset()
    {
        initializedIds.Clear();
        shownAds.Clear();
    }
}
