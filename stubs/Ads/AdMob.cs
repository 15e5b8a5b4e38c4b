// Stand-in for the AdMob plugin (AndroidAdMobController reached through Singleton<T>.instance,
// GoogleMobileAdBanner, GADBannerSize): records the ad unit ids set, the banners created (position,
// size, visibility, refreshes, destruction) and the interstitials shown.
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { BANNER, MEDIUM_RECTANGLE }

public class AndroidAdMobController : Singleton<AndroidAdMobController>
{
    /// <summary>Stand-in only: the ad unit ids given to Init, in order.</summary>
    public readonly List<string> initializedIds = new List<string>();
    /// <summary>Stand-in only: the last value given to TagForChildDirectedTreatment.</summary>
    public bool childDirectedTreatment;
    /// <summary>Stand-in only: the interstitial unit id set.</summary>
    public string interstitialUnitId;
    /// <summary>Stand-in only: true between StartInterstitialAd and the ShowInterstitialAd that uses the load.</summary>
    public bool interstitialLoaded;
    /// <summary>Stand-in only: the unit ids of the interstitials shown, in order.</summary>
    public readonly List<string> interstitialsShown = new List<string>();
    /// <summary>Stand-in only: every banner created, destroyed ones included; ids count from 1.</summary>
    public readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

    public void Init(string adUnitId) => initializedIds.Add(adUnitId);

    public void TagForChildDirectedTreatment(bool tagForChildDirected) => childDirectedTreatment = tagForChildDirected;

    public void SetInterstisialsUnitID(string adUnitId) => interstitialUnitId = adUnitId;

    /// <summary>Loads an interstitial (at once here).</summary>
    public void StartInterstitialAd() => interstitialLoaded = true;

    /// <summary>Shows the loaded interstitial; nothing when none was loaded.</summary>
    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        interstitialsShown.Add(interstitialUnitId);
    }

    /// <summary>A banner at a pixel position.</summary>
    public GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size) =>
        Add(new GoogleMobileAdBanner(banners.Count + 1, size) { customPosition = true, x = x, y = y });

    /// <summary>A banner at a screen anchor.</summary>
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) =>
        Add(new GoogleMobileAdBanner(banners.Count + 1, size) { anchor = anchor });

    GoogleMobileAdBanner Add(GoogleMobileAdBanner banner)
    {
        banners.Add(banner);
        banner.Load();
        return banner;
    }

    public void DestroyBanner(int id)
    {
        foreach (GoogleMobileAdBanner b in banners)
            if (b.id == id) { b.destroyed = true; b.IsVisible = false; }
    }
}

/// <summary>
/// A banner: it loads when created and on Refresh, and shows itself after a load while ShowOnLoad
/// is true; Show/Hide put it on or off the screen.
/// </summary>
public class GoogleMobileAdBanner
{
    public int id { get; }
    public bool ShowOnLoad { get; set; } = true;

    /// <summary>Stand-in only: what the banner was created with.</summary>
    public readonly GADBannerSize size;
    public TextAnchor anchor;
    public bool customPosition;
    public int x, y;
    /// <summary>Stand-in only: whether it is on screen, how many loads it had, whether it was destroyed.</summary>
    public bool IsVisible { get; internal set; }
    public int loadCount { get; private set; }
    public bool destroyed { get; internal set; }

    internal GoogleMobileAdBanner(int id, GADBannerSize size)
    {
        this.id = id;
        this.size = size;
    }

    internal void Load()
    {
        if (destroyed) return;
        loadCount++;
        if (ShowOnLoad) IsVisible = true;
    }

    public void Show()
    {
        if (!destroyed) IsVisible = true;
    }

    public void Hide() => IsVisible = false;

    public void Refresh() => Load();
}
