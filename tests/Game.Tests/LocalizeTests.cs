/*
 * Tests the title's language switch and the scripts that read the saved language. The first test
 * presses the language button and checks the results: Language becomes 1 in PlayerPrefs, se_ok
 * plays once, a fade starts, and a second tap during the fade changes nothing. After the reload,
 * the new title shows English pages, sprites and logo, and the menu BGM plays. SceneLoaded
 * rebuilds the title with TitleScene.Build and LanguageButton, so the reloaded scene has the same
 * extras. The theory saves language 0 or 1 before the scene is built and checks each localised
 * script after one frame: paired objects, images, sprite names and label positions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The language switch on the title's settings panel and the scripts that follow the saved language.</summary>
public class LocalizeTests : Host
{
    /// <summary>
    /// Index 0 is the Japanese object and index 1 the English one; the theory checks them in that
    /// order.
    /// </summary>
    static GameObject[] Pair(string name) => new[] { TitleScene.Obj(name + "_Jp"), TitleScene.Obj(name + "_Eng") };

    /// <summary>A tk2dSpriteController with its inspector names, enabled once they are set, as a scene load does.</summary>
    static tk2dSpriteController Controller(GameObject go, string jp, string en)
    {
        // The object is switched off while the component is added, so the component wakes only
        // after its private names are set by reflection. The object's earlier active state is then
        // restored, so an inactive object stays inactive.
        bool active = go.activeSelf;
        go.SetActive(false);
        var c = go.AddComponent<tk2dSpriteController>();
        MatchScene.Set(c, "mSpriteNameJP", jp);
        MatchScene.Set(c, "mSpriteNameEN", en);
        go.SetActive(active);
        return c;
    }

    /// <summary>What the title scene holds beyond the example's build: the language button and a localised logo.</summary>
    static tk2dButton LanguageButton(TitleScene s)
    {
        GameObject go = TitleScene.Obj("LocalizeChange", s.SettingWindow.transform);
        go.AddComponent<tk2dSprite>();
        go.AddComponent<LocalizeChange>();
        var button = go.AddComponent<tk2dButton>();
        button.targetObject = go;
        button.messageName = "LocalizeChangeOn";
        // The battle button's controller has empty names. The switch to English shows on it only
        // through its ENGLISH_CHANGE_FLG and spriteId, which go from 0 to 2 after the reload.
        s.Title.Battle_ButtonSpriteChange.Localize = Controller(s.BattleButton.gameObject, "", "");
        GameObject logo = TitleScene.Obj("TitleLogo");
        logo.AddComponent<tk2dSprite>();
        Controller(logo, "logo_jp", "logo_en");
        return button;
    }

    [Fact]
    public void LanguageButtonFlipsTheLanguageOnceAndTheReloadedTitleIsInEnglish()
    {
        TitleScene s = SettingsTests.Title(0);
        tk2dButton button = LanguageButton(s);
        TitleScene reloaded = null;
        // Each scene load rebuilds the title and adds the button and logo again, so reloaded holds
        // the new scene's objects, not the destroyed ones.
        PlayerLoop.SceneLoaded += name => { reloaded = TitleScene.Build(); LanguageButton(reloaded); };
        Assert.True(s.SettingButton.Press());
        Run(4f);
        Assert.True(s.HelpWindow.transform.Find("HelpPage_Jp").gameObject.activeSelf);
        Assert.Equal(0, s.BattleButton.GetComponent<tk2dSprite>().spriteId);

        // Clearing the list leaves only the sounds played from here on, so the button's se_ok is
        // the one counted.
        s.Audio.SeSource.played.Clear();
        Assert.True(button.Press());
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.True(s.Fade.isFading);
        Assert.Equal(new[] { "se_ok" }, s.Audio.SeSource.played);
        // One frame into the fade, a second press is still handled. Language stays 1 and no second
        // sound plays, so the flip happens only once per fade.
        PlayerLoop.RunFrame();
        Assert.True(button.Press());                        // a second tap while fading is ignored
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Single(s.Audio.SeSource.played);

        // Running 1.5 seconds finishes the fade and the reload. The old Title is compared with ==
        // because Unity's equality reports a destroyed object as null.
        Run(1.5f);
        Assert.False(s.Fade.isFading);
        Assert.True(s.Title == null);
        Assert.Equal("title", Application.loadedLevelName);
        // The reloaded help window is inactive, but its English page is already active inside it
        // and the Japanese page is off.
        Assert.False(reloaded.HelpWindow.gameObject.activeSelf);
        Assert.True(reloaded.HelpWindow.transform.Find("HelpPage_Eng").gameObject.activeSelf);
        Assert.False(reloaded.HelpWindow.transform.Find("HelpPage_Jp").gameObject.activeSelf);
        Assert.True(reloaded.NineBallHelp.transform.Find("NineBallHelpPage_Eng").gameObject.activeSelf);
        Assert.True(reloaded.Title.Battle_ButtonSpriteChange.Localize.ENGLISH_CHANGE_FLG);
        Assert.Equal(2, reloaded.BattleButton.GetComponent<tk2dSprite>().spriteId);
        Assert.Equal("logo_en", GameObject.Find("TitleLogo").GetComponent<tk2dSprite>().CurrentSpriteName);
        Assert.Equal("Billiards9_BGM_Menu_0", SingletonMonoBehaviour<AudioManager>.Instance.bgmClipName);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void EachLocalisedScriptShowsTheSavedLanguage(int language)
    {
        // The language is saved before the scene is built so every script reads it as it starts.
        PlayerPrefs.SetInt("Language", language);
        Localize_Select select = null; Localize_Nineball nine = null; Localize_Challenge challenge = null;
        Image image = null; tk2dSprite sprite = null; PlayerSubstitutionLocalizePos labels = null;
        // The two textures have different widths (200 and 300) so the sizeDelta check shows which
        // sprite set the image's size.
        var jpImage = new Sprite { texture = new Texture2D(200, 50) };
        var enImage = new Sprite { texture = new Texture2D(300, 40) };
        PlayerLoop.BuildScene(() =>
        {
            select = TitleScene.Obj("Localize_Select").AddComponent<Localize_Select>();
            select.HelpWindow = Pair("SelectHelp");
            nine = TitleScene.Obj("Localize_Nineball").AddComponent<Localize_Nineball>();
            nine.OperationHelpWindow = Pair("OperationHelp");
            nine.NineBallHelpWindow = Pair("NineBallHelp");
            nine.BallSetText = Pair("BallSetText");
            challenge = TitleScene.Obj("Localize_Challenge").AddComponent<Localize_Challenge>();
            challenge.OperationHelpWindow = Pair("ChallengeHelp");

            GameObject banner = TitleScene.Obj("Banner");
            image = banner.AddComponent<Image>();
            var localizeImage = banner.AddComponent<LocalizeImage>();
            MatchScene.Set(localizeImage, "mSpriteJP", jpImage);
            MatchScene.Set(localizeImage, "mSpriteEN", enImage);

            GameObject turn = TitleScene.Obj("Turn");
            sprite = turn.AddComponent<tk2dSprite>();
            labels = TitleScene.Obj("PlayerSubstitutionLocalizePos").AddComponent<PlayerSubstitutionLocalizePos>();
            // Index 0 holds the player-label positions and index 1 the turn-label positions, at x
            // -10 and 10 in Japanese and -20 and 20 in English.
            labels.Jp_Pos = new[] { TitleScene.Obj("JpP", null, -10).transform, TitleScene.Obj("JpTurn", null, 10).transform };
            labels.Eng_Pos = new[] { TitleScene.Obj("EngP", null, -20).transform, TitleScene.Obj("EngTurn", null, 20).transform };
            for (int i = 0; i < 3; i++)
            {
                labels.P_Obj[i] = TitleScene.Obj("P" + i);
                // Only Turn_Obj[0], on the Turn sprite, has sprite names; the other two get empty
                // ones.
                labels.Turn_Obj[i] = i == 0 ? Controller(turn, "turn_jp", "turn_en") : Controller(TitleScene.Obj("Turn" + i), "", "");
            }
        });
        // One frame runs the scripts' startup, which is when they apply the saved language.
        PlayerLoop.RunFrame();

        bool english = language == 1;
        // In every pair exactly one object is active: the Japanese one for language 0 and the
        // English one for language 1.
        foreach (GameObject[] pair in new[] { select.HelpWindow, nine.OperationHelpWindow, nine.NineBallHelpWindow, nine.BallSetText, challenge.OperationHelpWindow })
        {
            Assert.Equal(!english, pair[0].activeSelf);
            Assert.Equal(english, pair[1].activeSelf);
        }
        Assert.Equal(english, challenge.EnglishLocalize);
        Assert.Same(english ? enImage : jpImage, image.sprite);
        Assert.Equal(english ? 300f : 200f, image.rectTransform.sizeDelta.x);
        Assert.Equal(english ? "turn_en" : "turn_jp", sprite.CurrentSpriteName);
        Assert.Equal(english, labels.Turn_Obj[0].ENGLISH_CHANGE_FLG);
        // P_Obj[2] moves to the chosen language's player-label x (English gives -20), and
        // Turn_Obj[2] to its turn-label x (English gives 20).
        Assert.Equal(english ? -20f : -10f, labels.P_Obj[2].transform.position.x);
        Assert.Equal(english ? 20f : 10f, labels.Turn_Obj[2].transform.position.x);
    }
}
