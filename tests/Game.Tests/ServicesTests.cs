// The outside services: the review prompt after challenge clears, share and links, billing, and
// leaderboards and achievements, each run through the game's scripts to its stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds only the components it needs through PlayerLoop and TitleScene. It then reads
/// results from PlayerPrefs, DialogManager, Application, the audio source and the platform
/// managers' recorded calls.
/// </summary>
public class ServicesTests : Host
{
    /// <summary>One challenge ends: its result window opens (clear or failure), then closes.</summary>
    static void EndStage(bool clear)
    {
        // ButtonCheck 1 marks a clear and 0 a failure. Running one frame opens the window, and
        // destroying it then running another frame closes it, which is when a result can be
        // counted.
        ChallengeResultWindowAnimMaster window = null;
        PlayerLoop.BuildScene(() =>
        {
            GameObject go = TitleScene.Obj("ResultWindow");
            window = go.AddComponent<ChallengeResultWindowAnimMaster>();
            window.ButtonCheck = clear ? 1 : 0;
            window.Pausable = TitleScene.Obj("Pausable", go.transform).AddComponent<Pausable>();
            // Every public GameObject field receives a child carrying tk2dSprite and tk2dButton,
            // so the window finds each part it uses.
            foreach (var field in typeof(ChallengeResultWindowAnimMaster).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                GameObject part = TitleScene.Obj(field.Name, go.transform);
                part.AddComponent<tk2dSprite>();
                part.AddComponent<tk2dButton>();
                field.SetValue(window, part);
            }
        });
        PlayerLoop.RunFrame();
        UnityEngine.Object.Destroy(window.gameObject);
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// This helper clears stages until the saved count reaches the target. With the count at 3,
    /// ClearStagesUntil(9) adds six clears.
    /// </summary>
    static void ClearStagesUntil(int clears)
    {
        while (PlayerPrefs.GetInt("SAVE_CHALLENGE_REVIEW_COUNT0") < clears) EndStage(true);
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, "評価にて☆5を付けて", "今すぐ評価！")]
    [InlineData(SystemLanguage.English, "please take a moment to rate the app", "Rate Now")]
    public void TheReviewIsAskedOnTheThirdClearAndEveryTenthUntilTheOfferIsTaken(SystemLanguage language, string opening, string rateLabel)
    {
        AdsTests.StartAds(language);
        DialogManager dialogs = DialogManager.Instance;
        EndStage(true);
        // The clear, the failure and the clear leave the count at 2, one short of the first
        // prompt.
        EndStage(false);                              // a failure does not count
        EndStage(true);
        Assert.Empty(dialogs.shown);

        ClearStagesUntil(3);
        // The third clear asks once, in the language given. The opening text and the accept label
        // both come from that language.
        DialogManager.Dialog asked = Assert.Single(dialogs.shown);
        Assert.Contains(opening, asked.message);
        Assert.Equal(rateLabel, asked.decideLabel);
        dialogs.Answer(false);
        // After a refusal, counts 4 to 9 stay silent. The prompt returns at 10 and again at 20,
        // giving three prompts in all.
        ClearStagesUntil(9);
        Assert.Single(dialogs.shown);
        ClearStagesUntil(10);
        dialogs.Answer(false);
        ClearStagesUntil(20);
        Assert.Equal(3, dialogs.shown.Count);
        Assert.Empty(Application.openedURLs);

        // Accepting the third prompt opens the store page once and saves the review flag as 1.
        dialogs.Answer(true);
        Assert.StartsWith("market://details?id=", Assert.Single(Application.openedURLs));
        Assert.Equal(1, PlayerPrefs.GetInt("SAVE_REVIEW_FLG0"));
        // After the rating, ten more clears neither ask nor count, so the count stays at 20.
        for (int i = 0; i < 10; i++) EndStage(true);
        Assert.Equal(3, dialogs.shown.Count);         // rated: never asked again, no longer counted
        Assert.Equal(20, PlayerPrefs.GetInt("SAVE_CHALLENGE_REVIEW_COUNT0"));
    }

    /// <summary>
    /// The leading space makes AssertPost require the tagline to be followed directly by a space
    /// and the store link.
    /// </summary>
    const string PlayStore = " https://play.google.com/store/apps/details?id=";

    /// <summary>A post: the tagline, the store link of the platform, the studio line and the homepage, in that order.</summary>
    static void AssertPost(string post, string tagline)
    {
        Assert.Contains(tagline + PlayStore, post);
        Assert.EndsWith(" http://studio.example", post);
    }

    [Theory]
    [InlineData(SystemLanguage.English, "Come on Let's Play!")]
    [InlineData(SystemLanguage.Japanese, "変化球を駆使してポケットイン!")]
    public void TheTitleShareButtonPassesItsPostToTheShareSheet(SystemLanguage language, string tagline)
    {
        PlayerPrefs.SetInt("FirstStart_Title", 1);
        Application.systemLanguage = language;
        TitleScene s = TitleScene.Build();
        PlayerLoop.RunFrame();
        ExternalAccessButton share = TitleScene.Obj("ShareButton").AddComponent<ExternalAccessButton>();
        // With no TitleMaster set, the button shares nothing.
        share.ShareButtonOn();
        Assert.Empty(AndroidSocialGate.shares);       // no title menu to share from

        share.TitleMaster = s.Title;
        share.ShareButtonOn();
        // The share sheet receives the whole post as its caption, with an empty message and
        // subject, and the confirm sound plays.
        var (caption, message, subject) = Assert.Single(AndroidSocialGate.shares);
        AssertPost(caption, tagline);
        Assert.Equal(("", ""), (message, subject));
        Assert.Equal("se_ok", s.Audio.SeSource.played.Last());

        // LORMERIOButton_On opens only the developer's page in the store.
        s.Title.LORMERIOButton_On();                  // the studio's page in the store
        Assert.Equal(new[] { "https://play.google.com/store/apps/dev?id=DEVELOPER_ID" }, Application.openedURLs);
    }

    [Fact]
    public void TwitterAndLinePostsFollowTheSceneAndOpenTheirAddresses()
    {
        AdsTests.StartAds(SystemLanguage.English);
        ExternalAccessButton share = TitleScene.Obj("ShareButtons").AddComponent<ExternalAccessButton>();
        // The active scene's name selects the tagline. A press in "Select" plays the confirm sound
        // but opens nothing, so five presses give five sounds and three addresses.
        SceneManager.SetActiveSceneName("challenge");
        share.TwitterButtonOn();
        share.LineButtonOn();
        SceneManager.SetActiveSceneName("EightBall");
        share.TwitterButtonOn();
        SceneManager.SetActiveSceneName("Select");   // any other scene: only the sound
        share.TwitterButtonOn();
        share.LineButtonOn();

        Assert.Equal(3, Application.openedURLs.Count);
        // The post is the unescaped text after the first '?'. On Twitter it starts with "text=",
        // so Substring(5) drops those five characters, and cutting at the last " #" removes the
        // hashtag. LINE's text is the bare post.
        string[] posts = Application.openedURLs.Select(u => Uri.UnescapeDataString(u.Substring(u.IndexOf('?') + 1))).ToArray();
        Assert.StartsWith("http://twitter.com/intent/tweet?text=", Application.openedURLs[0]);
        Assert.StartsWith("http://line.naver.jp/R/msg/text/?", Application.openedURLs[1]);
        Assert.StartsWith("http://twitter.com/intent/tweet?text=", Application.openedURLs[2]);
        AssertPost(posts[0].Substring(5, posts[0].LastIndexOf(" #") - 5), "Let's challenge to various missions!");
        AssertPost(posts[1], "Let's challenge to various missions!");
        AssertPost(posts[2].Substring(5, posts[2].LastIndexOf(" #") - 5), "Come on Let's EightBall!");
        Assert.Equal(posts[1], posts[0].Substring(5, posts[0].LastIndexOf(" #") - 5));   // the hashtag follows the post
        Assert.Equal(5, AudioManager.Instance.SeSource.played.Count(n => n == "se_ok"));
    }

    static BillingManager Billing()
    {
        BillingManager billing = null;
        PlayerLoop.BuildScene(() =>
        {
            billing = TitleScene.Obj("BillingManager").AddComponent<BillingManager>();
            // Points are stored under the PlayerPrefs key "ShopPoint". Only the SKUs listed here
            // can be bought.
            billing.PointPrefsKey = "ShopPoint";
            billing.mBillingSettings = new[]
            {
                new BillingManager.BillingSetting { SKU = "point_100", GetPoint = 100 },
                new BillingManager.BillingSetting { SKU = "point_500", GetPoint = 500 },
            };
        });
        return billing;
    }

    [Fact]
    public void BillingKeepsOneInstanceAcrossLoadsAndItsPointsInPlayerPrefs()
    {
        BillingManager billing = Billing();
        Assert.Equal(0, billing.ShopPoint);
        billing.ShopPoint = 30;
        // Setting ShopPoint writes through to PlayerPrefs at once.
        Assert.Equal(30, PlayerPrefs.GetInt("ShopPoint"));

        BillingManager copy = Billing();              // its scene loaded again
        SceneManager.LoadScene("Select");
        PlayerLoop.RunFrame();
        // Unity's overloaded == reports a destroyed object as null, so the second manager is gone
        // after the load. The first one keeps its points.
        Assert.True(copy == null);
        Assert.Same(billing, BillingManager.instance);
        Assert.Equal(30, BillingManager.instance.ShopPoint);
    }

    [Fact]
    public void OnlyAPaidPurchaseOfAKnownSkuAddsItsPoints()
    {
        BillingManager billing = Billing();
        billing.ShopPoint = 30;
        InAppBilling store = Singleton<InAppBilling>.instance;
        billing.ShowBillingWindow("point_500");       // the player does not pay
        Assert.Equal(30, billing.ShopPoint);

        // Payments are queued for the next requests. point_1000 is not in the settings, so no
        // purchase is requested for it.
        store.PayNext("point_500");
        store.PayNext("point_1000");
        billing.ShowBillingWindow("point_1000");      // not on sale: nothing is asked
        billing.ShowBillingWindow("point_500");
        // Only the paid request counts: 30 + 500 = 530. The unpaid and the paid request for
        // point_500 are both recorded.
        Assert.Equal(530, billing.ShopPoint);
        Assert.Equal(new[] { "point_500", "point_500" }, store.purchaseRequests);
    }

    static GameCenterManagerCustom GameServices()
    {
        GameCenterManagerCustom services = null;
        PlayerLoop.BuildScene(() =>
        {
            services = TitleScene.Obj("GameCenterManager").AddComponent<GameCenterManagerCustom>();
            // Two Google Play boards and one Game Center board make indexes outside the Game
            // Center table testable.
            services.ANDROID_LEADERBOARD_ID = new[] { "android-0", "android-1" };
            services.IOS_LEADERBOARD_ID = new[] { "ios-0" };
        });
        // Startup happens during the first frame, so initialisation is visible only after it runs.
        PlayerLoop.RunFrame();
        return services;
    }

    [Fact]
    public void GameCenterStartsOnceAndItsScreensWaitForTheGooglePlayConnection()
    {
        GameCenterManagerCustom services = GameServices();
        Assert.True(GameCenterManager.IsInitialized);
        // A second manager destroys itself within its frame, and the first remains the instance.
        Assert.True(GameServices() == null);           // a second copy leaves
        Assert.Same(services, GameCenterManagerCustom.instance);

        GooglePlayManager play = Singleton<GooglePlayManager>.instance;
        Assert.False(services.IsConnect());
        services.ShowAchivement();
        services.ShowLeaderBoard();
        services.ShowLeaderBoard(1);
        // Before Connect, none of the three screens opens.
        Assert.Equal(0, GameCenterManager.achievementsShown + play.leaderBoardsUIShown + play.leaderBoardsShown.Count);

        services.Connect();
        Assert.True(services.IsConnect());
        services.ShowAchivement();
        services.ShowLeaderBoard();
        services.ShowLeaderBoard(1);
        Assert.Equal(1, GameCenterManager.achievementsShown);
        Assert.Equal(1, play.leaderBoardsUIShown);
        // The parameterless ShowLeaderBoard opens the all-boards screen, while ShowLeaderBoard(1)
        // shows only android-1.
        Assert.Equal(new[] { "android-1" }, play.leaderBoardsShown);

        services.DisConnect();
        Assert.False(services.IsConnect());
    }

    [Fact]
    public void ScoresAndAchievementsReachEachPlatformUnderTheirIds()
    {
        GameCenterManagerCustom services = GameServices();
        services.SubmitLeaderBoard(0, 120);           // Google Play is not connected yet
        services.Connect();
        services.SubmitLeaderBoard(0, 150);
        services.SubmitLeaderBoard(1, 90);            // no Game Center board at index 1
        services.ReportAchievement(30);
        services.ReportAchievement(80);               // past the table: nothing
        services.ReportAchievement("achievement_named");

        // Game Center records both scores, before and after Connect, but skips index 1, which its
        // one-entry table lacks.
        Assert.Equal(new[] { ("ios-0", 120L), ("ios-0", 150L) }, GameCenterManager.submittedScores);
        // Google Play receives scores only after Connect, so 120 never arrives.
        Assert.Equal(new[] { ("android-0", 150L), ("android-1", 90L) }, Singleton<GooglePlayManager>.instance.submittedScores);
        string[] table = MatchScene.Get<string[]>(services, "ACHIEVEMENT_ID");
        // Index 30 is looked up in the ACHIEVEMENT_ID table. Index 80 lies beyond the table and
        // reports nothing, and a string id passes through unchanged.
        Assert.Equal(new[] { table[30], "achievement_named" }, GameCenterManager.reportedAchievements);
    }

    [Fact]
    public void AchievementIdsAreCopiedQuotedFromTheGooglePlayResources()
    {
        string saved = Application.dataPath;
        // A GUID makes the temporary data folder unique for each run. The finally block deletes it
        // and restores dataPath even if an assertion fails.
        Application.dataPath = Path.Combine(Path.GetTempPath(), "game-tests-data-" + Guid.NewGuid().ToString("N"));
        try
        {
            Directory.CreateDirectory(Application.dataPath + "/Plugins/Android/res/values");
            Directory.CreateDirectory(Application.dataPath + "/Manager/GoogleManager");
            File.WriteAllText(Application.dataPath + "/Plugins/Android/res/values/ids.xml",
                "<resources>\n  <string name=\"app_id\">1234</string>\n  <string name=\"achievement_play_5\">CgkI_a</string>\n" +
                "  <string name=\"leaderboard_score\">CgkI_b</string>\n  <string name=\"achievement_clear_3\">CgkI_c</string>\n</resources>\n");
            GameCenterManagerCustom.OutPutAchievementString();
            // Only names beginning with achievement_ are written, in file order, each quoted and
            // followed by a comma. app_id and leaderboard_score are left out.
            Assert.Equal(new[] { "\"achievement_play_5\",", "\"achievement_clear_3\"," },
                File.ReadAllLines(Application.dataPath + "/Manager/GoogleManager/achievementdata.txt"));
        }
        finally
        {
            Directory.Delete(Application.dataPath, true);
            Application.dataPath = saved;
        }
    }
}
