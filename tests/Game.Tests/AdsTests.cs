// Ads: AdManager's set-up per language, banners, rectangle, interstitials, Bead and the native ads
// (NativeAdManager's panel, its reservation and NativeAdTextScroll), all reaching the ad stand-ins.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : Host
{
    /// <summary>The persistent managers with AdManager's ids and its two native-ad panels.</summary>
    internal static AdManager StartAds(SystemLanguage language)
    {
        // Set before the scene is built, because the English and Japanese tests below expect
        // different SDKs to be set up from it.
        Application.systemLanguage = language;
        AdManager ads = null;
        PlayerLoop.BuildScene(() =>
        {
            TitleScene.Managers(out _, out ads);
        });
        // One frame lets the managers' start-up run, and everything the tests assert afterwards
        // was registered in it.
        PlayerLoop.RunFrame();
        return ads;
    }


    [Fact]
    public void EnglishUsesAdMobChartboostAndBeadAfterTheTextPopUp()
    {
        AdManager ads = StartAds(SystemLanguage.English);
        AndroidAdMobController admob = Singleton<AndroidAdMobController>.instance;
        // The order is compared too, so the ids must be registered as top, bottom, then rectangle.
        Assert.Equal(new[] { "admob-top", "admob-bottom", "admob-rectangle" }, admob.initializedIds);
        Assert.True(admob.childDirectedTreatment);
        Assert.True(ads.chartboostObj.activeSelf);
        // The keys are sorted first, so only the set of spots is checked, not the order they were
        // added in.
        Assert.Equal(new[] { "native-0", "native-1", "text-popup" }, IMobileSdkAdsUnityPlugin.spots.Keys.OrderBy(k => k));
        Assert.Equal(IMobileSdkAdsUnityPlugin.SpotKind.FullScreen, IMobileSdkAdsUnityPlugin.spots["text-popup"].kind);
        Assert.Equal(new[] { "AdManager" }, IMobileSdkAdsUnityPlugin.observers);
        Assert.Equal(new[] { "bead" }, UnityBeadSDK.initializedIds);

        // A second AdManager (the title loaded again) leaves; the first keeps its set-up.
        AdManager copy = TitleScene.Obj("AdManager").AddComponent<AdManager>();
        // The duplicate is removed during this frame. Unity's overloaded == makes a destroyed
        // component equal null, which is what the next line relies on.
        PlayerLoop.RunFrame();
        Assert.True(copy == null);
        Assert.Same(ads, AdManager.Instance);
        // Still three ids, so the duplicate set nothing up before it left.
        Assert.Equal(3, admob.initializedIds.Count);

        ads.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        // The first show creates exactly one banner, anchored bottom centre at the standard size.
        GoogleMobileAdBanner bottom = Assert.Single(admob.banners);
        Assert.True(bottom.IsVisible && bottom.anchor == TextAnchor.LowerCenter && bottom.size == GADBannerSize.BANNER);
        ads.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
        Assert.False(bottom.IsVisible);
        ads.ShowRectangle(true);
        // The rectangle is a second AdMob banner, banners[1], at medium-rectangle size.
        Assert.True(admob.banners[1].IsVisible && admob.banners[1].size == GADBannerSize.MEDIUM_RECTANGLE);
        ads.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        // After the destroy, hiding finds no bottom banner, and the next show builds banners[2]
        // instead of reviving the destroyed one.
        ads.AdmobBannerDestrouy(AdManager.BANNER_POS.BOTTOM);
        ads.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);   // nothing left to hide
        ads.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);    // a new banner
        Assert.True(bottom.destroyed && admob.banners[2].IsVisible && admob.banners[2].anchor == TextAnchor.LowerCenter);

        ads.ShowInterstitial(0);
        ads.ShowInterstitial(0);
        // Two calls give one text pop-up and one Chartboost interstitial at its default location.
        Assert.Equal(new[] { "text-popup" }, IMobileSdkAdsUnityPlugin.shownSpots);
        Assert.Same(ChartboostSDK.CBLocation.Default, Assert.Single(ChartboostSDK.Chartboost.interstitialsShown));

        ads.ShowBead();
        Assert.Equal(new[] { "bead" }, UnityBeadSDK.shownAds);
    }

    [Fact]
    public void JapaneseUsesIMobileSpotsAfterTheTextPopUp()
    {
        AdManager ads = StartAds(SystemLanguage.Japanese);
        // No AdMob controller is ever created for Japanese, and Chartboost's object stays
        // inactive.
        Assert.False(Singleton<AndroidAdMobController>.HasInstance);
        Assert.False(ads.chartboostObj.activeSelf);
        var kinds = IMobileSdkAdsUnityPlugin.spots.Values.ToDictionary(s => s.spotId, s => s.kind);
        Assert.Equal(IMobileSdkAdsUnityPlugin.SpotKind.Interstitial, kinds["spot-in-1"]);
        Assert.Equal(IMobileSdkAdsUnityPlugin.SpotKind.Inline, kinds["banner-bottom"]);
        // Eight i-mobile spots in all, each started with the same publisher and media ids.
        Assert.Equal(8, kinds.Count);
        Assert.All(IMobileSdkAdsUnityPlugin.spots.Values, s => Assert.True(s.started && s.publisherId == "publisher" && s.mediaId == "media"));

        ads.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        ads.ShowBanner(AdManager.BANNER_POS.TOP, true);
        ads.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
        ads.ShowRectangle(true);
        var views = IMobileSdkAdsUnityPlugin.views;
        // The views are listed in creation order. The bottom one reads false because the third
        // call hid it.
        Assert.Equal(new[] { "banner-bottom", "banner-top", "rectangle" }, views.Select(v => v.spotId));
        Assert.Equal(new[] { false, true, true }, views.Select(v => v.visible));
        Assert.Equal(IMobileSdkAdsUnityPlugin.AdValignPosition.TOP, views[1].valign);
        Assert.Equal(IMobileSdkAdsUnityPlugin.AdType.BIG_RECTANGLE, views[2].adType);
        ads.ShowRectangle(false);
        Assert.False(views[2].visible);

        ads.ShowInterstitial(1);
        ads.ShowInterstitial(1);
        // With Chartboost off, the second call shows the i-mobile interstitial spot instead.
        Assert.Equal(new[] { "text-popup", "spot-in-1" }, IMobileSdkAdsUnityPlugin.shownSpots);
        Assert.Empty(ChartboostSDK.Chartboost.interstitialsShown);
    }

    [Fact]
    public void ThePauseMenuLeavesForTheChallengesInASceneWithoutAnAdManager()
    {
        // Clears AdManager's private static instance through reflection, so this scene runs with
        // no AdManager reachable.
        typeof(AdManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        PoseManager menu = null;
        PlayerLoop.BuildScene(() =>
        {
            AudioManager audio = TitleScene.Obj("AudioManager").AddComponent<AudioManager>();
            // The audio and pause managers get empty arrays rather than null.
            audio.BGM = audio.SE = new AudioClip[0];
            TitleScene.Obj("FadeManager").AddComponent<FadeManager>();
            menu = TitleScene.Obj("PoseManager").AddComponent<PoseManager>();
            menu.PoseMode = new GameObject[0];
            menu.ButtonSpriteChange = new ButtonSpriteChange[0];
        });
        PlayerLoop.RunFrame();
        menu.ChallengeLoad();
        // 1.5 s is enough for the challenge load to finish and reach the Select scene.
        Run(1.5f);
        Assert.Equal("Select", Application.loadedLevelName);
    }

    [Fact]
    public void ANativeAdFillsItsPanelAndShowsWhenAsked()
    {
        AdManager ads = StartAds(SystemLanguage.English);
        // The first native-ad parameter set owns this panel, and index 0 addresses it below.
        NativeAdManager panel = ads.mImNativeAdParam.mAdObj;
        ads.ShowNativeAd(0, true);
        Assert.False(ads.IsShowNativeAd(0));          // nothing loaded yet

        // A refresh requests spot native-0, and the following frame fills the panel. The title and
        // texture name both carry the spot id.
        ads.RefreshNativeAd(0);
        PlayerLoop.RunFrame();
        Assert.Equal("Native ad for spot native-0", panel.mAdTitle.text);
        Assert.Equal("NativeAdImage_native-0", panel.mAdTex.texture.name);
        // The panel's button is the single object registered for clicks on the loaded ad.
        Assert.Same(panel.mAdButton.gameObject, Assert.Single(ads.mImNativeAdParam.mAdData.clickListeners));
        ads.ShowNativeAd(0, true);
        Assert.True(ads.IsShowNativeAd(0));
        ads.ShowNativeAd(0, false);
        Assert.False(ads.IsShowNativeAd(0));
    }

    [Fact]
    public void AFailedNativeLoadReportedByTheSdkIsRequestedAgain()
    {
        AdManager ads = StartAds(SystemLanguage.Japanese);
        IMobileSdkAdsUnityPlugin.failNativeAdLoads = true;
        ads.RefreshNativeAd(1);
        PlayerLoop.RunFrame();                        // fails; the SDK's DidFail message reaches AdManager
        // Two requests in one frame: the refresh, then the retry sent after the SDK's DidFail
        // message.
        Assert.Equal(new[] { "native-1", "native-1" }, IMobileSdkAdsUnityPlugin.nativeAdRequests);
        Assert.False(ads.mImNativeAdParam2.mIsAdInit);

        IMobileSdkAdsUnityPlugin.failNativeAdLoads = false;
        PlayerLoop.RunFrame();
        // Once loads succeed, the next frame's retry completes and marks the second parameter set
        // loaded.
        Assert.True(ads.mImNativeAdParam2.mIsAdInit);
        Assert.Equal("Native  ・・・", ads.mImNativeAdParam2.mAdObj.mAdTitle.text);   // long titles are cut
        Assert.Equal(2, ads.mImNativeAdParam2.mAdData.clickListeners.Count);
    }

    [Fact]
    public void AReservedNativeAdShowsAHouseAdUntilItsLoadEndsAndStartIsPressed()
    {
        AdManager ads = StartAds(SystemLanguage.English);
        NativeAdManager panel = ads.mImNativeAdParam2.mAdObj;
        bool started = false;
        NativeAdManager.mIsReservation = true;        // as StageChenge leaves it for the next stage
        ads.ShowNativeAd(1, true);                    // what the challenge intro does while reserved
        ads.NativeLoadStart(() => started = true);
        // While reserved, the panel shows a house ad at once, with no SDK load: for English the
        // first is World Spin.
        Assert.True(ads.IsShowNativeAd(1));
        Assert.Equal("World Spin", panel.mAdTitle.text);
        Assert.Equal("house-en-0", panel.mAdTex.texture.name);

        Run(1f);
        Image startButton = panel.transform.Find("mStartButton").GetComponent<Image>();
        Assert.False(startButton.gameObject.activeSelf);
        // After 1 s the load gauge is partly filled and the start button is still hidden, so the
        // ClickStart below is ignored.
        Assert.InRange(panel.mGauge.fillAmount, 0.1f, 0.5f);
        panel.ClickStart();
        Assert.False(started);                        // not before the load ends

        // At 5.1 s in total the gauge is full and the start button appears.
        Run(4.1f);
        Assert.True(startButton.gameObject.activeSelf);
        Assert.Equal(1f, panel.mGauge.fillAmount);
        // Clicking the house ad opens exactly one URL, its store page.
        panel.mAdButton.GetComponent<Button>().onClick.Invoke();
        Assert.StartsWith("market://details?id=", Assert.Single(Application.openedURLs));   // the house ad's store page

        // Now ClickStart runs the callback, clears the reservation, hides the ad and plays se_ok.
        panel.ClickStart();
        Assert.True(started);
        Assert.False(NativeAdManager.mIsReservation);
        Assert.False(ads.IsShowNativeAd(1));
        Assert.Equal("se_ok", AudioManager.Instance.SeSource.played.Last());

        ads.ShowNativeAd(1, true);                    // the next house ad in turn
        Assert.Equal("Strike Gate", panel.mAdTitle.text);
    }

    [Fact]
    public void ALongNativeAdTitleScrollsAfterItsDelayAndStartsOverWhenItChanges()
    {
        Text title = null;
        PlayerLoop.BuildScene(() =>
        {
            // The stub Text measures ten units per character, so the 27 characters of the title
            // measure 270.
            title = TitleScene.Obj("Title").AddComponent<Text>();
            title.text = "Native ad for spot native-0";   // 270 wide in a 100 wide box
            NativeAdTextScroll scroll = title.gameObject.AddComponent<NativeAdTextScroll>();
            MatchScene.Set(scroll, "mText", title);
            // Sets the scroll speed to 100 units per second and the delay before scrolling to 1 s.
            MatchScene.Set(scroll, "SCROLL_SPEED", 100f);
            MatchScene.Set(scroll, "START_INTERVAL", 1f);
        });
        // Still inside the 1 s delay, so the text has not moved.
        Run(0.9f);
        Assert.Equal(0f, title.rectTransform.localPosition.x);
        // 2.0 s in total: about 1 s of scrolling at 100 per second gives x near -100, with the
        // range allowing for frame steps.
        Run(1.1f);
        Assert.InRange(title.rectTransform.localPosition.x, -110f, -90f);
        // 3.8 s in total: about 280 units scrolled, which is past the 270-wide text, so the text
        // has come in again near the right edge of the 100-wide box.
        Run(1.8f);
        Assert.InRange(title.rectTransform.localPosition.x, 80f, 100f);   // past its end: in again from the right

        // "Ad" measures 20, which fits the box, so the scroll resets to 0 and stays there.
        title.text = "Ad";
        Run(3f);
        Assert.Equal(0f, title.rectTransform.localPosition.x);     // a short text stays put
    }
}
