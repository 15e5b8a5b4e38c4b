// Test host: each test starts from a fresh player (no objects, empty PlayerPrefs in its own
// folder, cleared stand-in records, seeded Random), as a new run of the game would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Host : IDisposable
{
    readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Host()
    {
        Environment.SetEnvironmentVariable("UNITY_STUB_PREFS", prefsFolder);
        PlayerLoop.ResetAll();
        UnityEngine.Random.InitState(1);
        IMobileSdkAdsUnityPlugin.Reset();
        GameCenterManager.Reset();
        UnityBeadSDK.Reset();
        ChartboostSDK.Chartboost.Reset();
        AndroidSocialGate.Reset();
        DialogManager.Reset();
        UnityEngine.Debug.errors.Clear();
    }

    public void Dispose()
    {
        PlayerLoop.ResetAll();
        if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
    }

    protected static void Run(float seconds) => PlayerLoop.RunSeconds(seconds);

    /// <summary>A finger drag: press at from, move to to over the given frames, release, and one more frame.</summary>
    public static void Drag(Vector2 from, Vector2 to, int steps = 5)
    {
        Input.mousePosition = from;
        Input.SetMouseButton(0, true);
        PlayerLoop.RunFrame();
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = Vector2.Lerp(from, to, i / (float)steps);
            PlayerLoop.RunFrame();
        }
        Input.SetMouseButton(0, false);
        PlayerLoop.RunFrame();
    }

    /// <summary>A new run of the player: objects gone, PlayerPrefs read back from what was saved.</summary>
    protected static void Restart()
    {
        PlayerLoop.ResetAll();
        UnityEngine.Random.InitState(1);
    }
}
