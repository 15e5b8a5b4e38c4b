// The start: does Unity's part for the title scene. It builds the scene, runs frames through the
// player loop and plays as a person would, printing what changed after each step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the last PlayerPrefs snapshot; Step lists the keys whose values differ from it and then
/// replaces it, so each report shows only that step's writes.
/// </summary>
public static class Program
{
    static Dictionary<string, object> prefs = new Dictionary<string, object>();
    static TitleScene scene;

    public static void Main()
    {
        PlayerLoop.ResetAll();
        // Taking the snapshot before Build means any writes made while the scene is built show up
        // in the first Step's report.
        prefs = PlayerPrefs.Snapshot();
        scene = TitleScene.Build();
        Step("The title starts", 1f);
        // Make leaves the help inactive, so the close press happens only if the first second of
        // frames turned it on.
        if (scene.FirstStartHelp.activeSelf)
        {
            Press(scene.FirstHelpCloseButton);
            Step("Close the first-launch help", 0.5f);
        }
        Press(scene.BattleButton);
        Step("Open the battle panel", 4f);
        Press(scene.RightButton);
        Step("Choose two players", 0.5f);
        Press(scene.LeftButton);
        Step("Choose one player (against the CPU)", 0.5f);
        Press(scene.StartButton);
        Step("Press start", 1.5f);
        Application.Quit();
        Console.WriteLine("PlayerPrefs saved to " + PlayerPrefs.Folder + "; the next run skips the first-launch help.");
    }

    static void Press(tk2dButton button)
    {
        // A false result is only reported; the script goes on to the next step either way.
        bool taken = button.Press();
        Console.WriteLine("> press " + button.name + (taken ? "" : " (ignored: the button is locked)"));
    }

    static void Step(string what, float seconds)
    {
        // Frames run before anything is printed, so each report shows the state after the step's
        // time has passed.
        PlayerLoop.RunSeconds(seconds);
        Console.WriteLine("== " + what);
        Console.WriteLine("   scene: " + Application.loadedLevelName + (scene.Fade.isFading ? " (fading)" : ""));
        if (scene.Audio != null)
            Console.WriteLine("   music: " + (scene.Audio.bgmClipName == "" ? "none" : scene.Audio.bgmClipName) + ", sounds: " + string.Join(" ", scene.Audio.SeSource.played));
        // The played-sound list is emptied after printing, so the next report lists only the
        // sounds from its own frames.
        scene.Audio?.SeSource.played.Clear();
        // Skipped once Title compares equal to null, as a destroyed Unity object does.
        if (scene.Title != null)
        {
            var shown = new List<string>();
            if (scene.FirstStartHelp.activeSelf) shown.Add("first-launch help");
            foreach (Splitemove panel in new[] { scene.BattleWindow, scene.HelpWindow, scene.SettingWindow })
                if (panel.gameObject.activeSelf) shown.Add(panel.name + (panel.ArrivalFlg ? " (in place)" : " (moving)"));
            Console.WriteLine("   shown: " + (shown.Count == 0 ? "title buttons" : string.Join(", ", shown)) +
                              "; unlocked buttons: " + string.Join(" ", new[] { scene.BattleButton, scene.HelpButton, scene.SettingButton, scene.BackButton }.Where(b => b.enabled).Select(b => b.name)));
        }
        var banners = Singleton<AndroidAdMobController>.instance.banners.Where(b => b.IsVisible).Select(b => b.size + " at " + b.anchor);
        // DefaultIfEmpty prints none only when there are neither visible banners nor shown spots.
        Console.WriteLine("   ads on screen: " + string.Join(", ", banners.Concat(IMobileSdkAdsUnityPlugin.shownSpots).DefaultIfEmpty("none")));
        IMobileSdkAdsUnityPlugin.shownSpots.Clear();
        var now = PlayerPrefs.Snapshot();
        // A key is listed when it is new or when its boxed value fails Equals against the old one;
        // keys that disappeared are never listed.
        var changed = now.Where(kv => !prefs.TryGetValue(kv.Key, out object old) || !Equals(old, kv.Value)).Select(kv => kv.Key + "=" + kv.Value);
        Console.WriteLine("   PlayerPrefs written: " + (changed.Any() ? string.Join(", ", changed) : "none"));
        prefs = now;
    }
}
