// Stand-in for the i-mobile ad SDK (IMobileSdkAdsUnityPlugin, IMobileNativeAdObject): records the
// spots registered and started, the ads shown (inline ads get view ids whose visibility can be set),
// and answers a native-ad request on the next frame by calling back the caller with an ad built
// from the request. A test can send the SDK's spot messages to the observers (Notify).
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
    public enum AdType { BIG_BANNER, BIG_RECTANGLE }
    public enum AdAlignPosition { CENTER }
    public enum AdValignPosition { TOP, BOTTOM }

    /// <summary>Stand-in only: how a spot was registered.</summary>
    public enum SpotKind { Interstitial, Inline, FullScreen }

    /// <summary>Stand-in only: a registered spot.</summary>
    public sealed class Spot
    {
        public string publisherId, mediaId, spotId;
        public SpotKind kind;
        public bool started;
    }

    /// <summary>Stand-in only: an inline ad put on screen by show(spot, type, align, valign, sizeAdjust).</summary>
    public sealed class View
    {
        public int id;
        public string spotId;
        public AdType adType;
        public AdAlignPosition align;
        public AdValignPosition valign;
        public bool sizeAdjust;
        public bool visible;
    }

    /// <summary>Stand-in only: registered spots by spot id.</summary>
    public static readonly Dictionary<string, Spot> spots = new Dictionary<string, Spot>();
    /// <summary>Stand-in only: spot ids shown full screen by show(spotId), in order.</summary>
    public static readonly List<string> shownSpots = new List<string>();
    /// <summary>Stand-in only: inline ads shown, in order; view ids count from 1.</summary>
    public static readonly List<View> views = new List<View>();
    /// <summary>Stand-in only: names of the objects given to addObserver.</summary>
    public static readonly List<string> observers = new List<string>();
    /// <summary>Stand-in only: spot ids of the native-ad requests, in order.</summary>
    public static readonly List<string> nativeAdRequests = new List<string>();
    /// <summary>Stand-in only: when true, native-ad loads fail (callback gets a null ad, observers get imobileSdkAdsSpotDidFail).</summary>
    public static bool failNativeAdLoads;

    public static void register(string publisherId, string mediaId, string spotId) =>
        Register(publisherId, mediaId, spotId, SpotKind.Interstitial);

    public static void registerInline(string publisherId, string mediaId, string spotId) =>
        Register(publisherId, mediaId, spotId, SpotKind.Inline);

    public static void registerFullScreen(string publisherId, string mediaId, string spotId) =>
        Register(publisherId, mediaId, spotId, SpotKind.FullScreen);

    static void Register(string publisherId, string mediaId, string spotId, SpotKind kind) =>
        spots[spotId ?? ""] = new Spot { publisherId = publisherId, mediaId = mediaId, spotId = spotId, kind = kind };

    public static void start(string spotId)
    {
        if (spots.TryGetValue(spotId ?? "", out Spot spot)) spot.started = true;
    }

    /// <summary>Shows an interstitial or full-screen spot.</summary>
    public static void show(string spotId) => shownSpots.Add(spotId);

    /// <summary>Shows an inline spot and returns its view id.</summary>
    public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust)
    {
        var view = new View
        {
            id = views.Count + 1, spotId = spotId, adType = adType, align = align, valign = valign,
            sizeAdjust = sizeAdjust, visible = true,
        };
        views.Add(view);
        return view.id;
    }

    public static void setVisibility(int viewId, bool visible)
    {
        foreach (View v in views) if (v.id == viewId) v.visible = visible;
    }

    public static void addObserver(string gameObjectName) => observers.Add(gameObjectName);

    /// <summary>
    /// Requests one native ad; returns the receiver object, which on the next frame calls back
    /// with an array of one ad, or of one null when the load fails (spot not registered and
    /// started, or failNativeAdLoads).
    /// </summary>
    public static GameObject getNativeAdData(string spotId, System.Action<IMobileNativeAdObject[]> callback)
    {
        nativeAdRequests.Add(spotId);
        var go = new GameObject("IMobileNativeAdReceiver_" + spotId);
        IMobileNativeAdReceiver receiver = go.AddComponent<IMobileNativeAdReceiver>();
        receiver.spotId = spotId;
        receiver.callback = callback;
        return go;
    }

    internal static IMobileNativeAdObject LoadNativeAd(string spotId)
    {
        if (failNativeAdLoads || !spots.TryGetValue(spotId ?? "", out Spot spot) || !spot.started) return null;
        return new IMobileNativeAdObject(spot);
    }

    /// <summary>
    /// Stand-in only: sends an SDK message (imobileSdkAdsSpotDidReady, ...DidFail, ...DidShow,
    /// ...DidClick, ...DidClose) with the spot id to every observer object that is live.
    /// </summary>
    public static void Notify(string message, string spotId)
    {
        foreach (string name in observers.ToArray())
        {
            GameObject go = GameObject.Find(name);
            if (go != null) go.SendMessage(message, spotId, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Stand-in only: forgets every spot, ad, observer and request.</summary>
    public static void Reset()
    {
        spots.Clear();
        shownSpots.Clear();
        views.Clear();
        observers.Clear();
        nativeAdRequests.Clear();
        failNativeAdLoads = false;
    }
}

/// <summary>One native ad: texts and image built from the spot that was requested.</summary>
public class IMobileNativeAdObject
{
    /// <summary>Stand-in only: the spot the ad was loaded for.</summary>
    public readonly string spotId;
    /// <summary>Stand-in only: the objects set as tap areas, in order.</summary>
    public readonly List<GameObject> clickListeners = new List<GameObject>();

    public string AdTitle { get; }
    public string AdDescription { get; }
    public Texture2D AdImage { get; }

    internal IMobileNativeAdObject(IMobileSdkAdsUnityPlugin.Spot spot)
    {
        spotId = spot.spotId;
        AdTitle = "Native ad for spot " + spot.spotId;
        AdDescription = "Native ad of media " + spot.mediaId + ", spot " + spot.spotId;
        AdImage = new Texture2D(1, 1) { name = "NativeAdImage_" + spot.spotId };
    }

    public void setClickListener(GameObject tapArea) => clickListeners.Add(tapArea);
}

/// <summary>
/// Stand-in only: the object getNativeAdData returns; it delivers the ad in its first Update, so a
/// request made during an Update (a retry after a failed load) is answered in the next frame.
/// </summary>
public class IMobileNativeAdReceiver : MonoBehaviour
{
    public string spotId;
    public System.Action<IMobileNativeAdObject[]> callback;
    /// <summary>True once the callback was made.</summary>
    public bool delivered;

    void Update()
    {
        if (delivered) return;
        delivered = true;
        IMobileNativeAdObject ad = IMobileSdkAdsUnityPlugin.LoadNativeAd(spotId);
        callback?.Invoke(new[] { ad });
        if (ad == null) IMobileSdkAdsUnityPlugin.Notify("imobileSdkAdsSpotDidFail", spotId);
    }
}
