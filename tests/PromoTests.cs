using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Common.IKP.Scripts;
using Assets.CommonB;
using Assets.Flora.Scripts;
using Assets.Flora.Scripts.Localization;
using Assets.Integrate.OurApps.Scripts;
using UnityEngine;
using Xunit;

public class PromoTests : SceneTest
{
    /// <summary>
    /// Rows: Android opens the market link, or the Samsung one with forSamsung set; iPhone opens
    /// iTunes; on other platforms the editor still gets the Android link, a custom link is used as
    /// given, and otherwise there is no link.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, false, false, null, "market://details?id=com.a")]
    [InlineData(RuntimePlatform.Android, false, true, null, "samsungapps://ProductDetail/123")]
    [InlineData(RuntimePlatform.IPhonePlayer, false, false, null, "http://itunes.apple.com/app/id9")]
    [InlineData(RuntimePlatform.WindowsPlayer, true, false, null, "market://details?id=com.a")]
    [InlineData(RuntimePlatform.WindowsPlayer, false, false, "http://custom", "http://custom")]
    [InlineData(RuntimePlatform.WindowsPlayer, false, false, null, null)]
    public void OurAppPlanetBuildsTheStoreLinkOrSwitchesOff(RuntimePlatform platform, bool editor, bool samsung, string customLink, string link)
    {
        // The platform is set before the root is activated, so the promo sees it when it starts.
        Application.platform = platform;
        Application.isEditor = editor;
        var root = Root();
        var promo = Program.BuildPromo(root.transform);
        promo.androidBundleID = "com.a";
        promo.samsungBundleID = "123";
        promo.iosBundleID = "id9";
        promo.forSamsung = samsung;
        promo.customLink = customLink;
        root.SetActive(true);

        // With no link the promo is expected to switch its own object off when it starts, and
        // Install is not tried.
        Assert.Equal(link != null, promo.gameObject.activeSelf);
        if (link == null) return;
        promo.Install();
        Assert.Equal(link, Player.openedURL);
    }

    [Fact]
    public void OurAppPlanetOpensOnAHoldAndClosesOnEscape()
    {
        var root = Root();
        var promo = Program.BuildPromo(root.transform);
        promo.androidBundleID = "com.a";
        root.SetActive(true);
        var events = new List<OurAppPlanet.EventType>();
        promo.OnEvent += events.Add;
        // Before any localization the captions are the Russian defaults.
        Assert.Equal("Родителям", promo.tmToParents.text);
        Assert.Equal("Нажмите и\nудерживайте", promo.tmPressMe.text);
        Assert.False(promo.content.activeSelf);

        // Released before the end, the hold is cancelled.
        promo.OnPress(true);
        Player.Frame(1);
        promo.OnPress(false);
        // Three more seconds pass after the release, so a hold still running would have opened the
        // panel by now.
        Player.Frame(3);
        Assert.False(promo.content.activeSelf);
        // The countdown label is hidden again.
        Assert.False(promo.tmCounter.gameObject.activeSelf);

        promo.OnPress(true);
        var counter = new List<string>();
        // Records each new counter text and then steps 0.4 s, stopping once the panel opens; 8
        // steps cap the wait at 3.2 s, and since a number stays up for several steps, the check
        // against the last entry keeps one copy of each.
        for (int i = 0; i < 8 && !promo.content.activeSelf; i++)
        {
            if (counter.LastOrDefault() != promo.tmCounter.text) counter.Add(promo.tmCounter.text);
            Player.Frame(0.4f);
        }
        Assert.Equal(new[] { "3", "2", "1" }, counter);
        Assert.True(promo.content.activeSelf);

        // Escape during a frame must close the open panel.
        Player.Frame(0.1f, KeyCode.Escape);
        Assert.False(promo.content.activeSelf);

        promo.TryShowInstall();
        // TryShowInstall is expected to log the activation event and open the market link.
        Assert.Contains("Analytics event: activation", Output);
        Assert.Equal("market://details?id=com.a", Player.openedURL);
        // The cancelled hold adds no event; only the opened panel, the Escape and the market open
        // are reported, in that order.
        Assert.Equal(new[] { OurAppPlanet.EventType.Show, OurAppPlanet.EventType.Back, OurAppPlanet.EventType.OpenMarket }, events);
    }

    [Fact]
    public void OurAppsLocalizationAppliesTheUnitOfTheLanguage()
    {
        var root = Root();
        var promo = Program.BuildPromo(root.transform);
        promo.androidBundleID = "com.a";
        var localization = Add<OurAppsLocalization>(root, "Localization");
        localization.units = new[] { Program.PromoUnit(root.transform, "ru"), Program.PromoUnit(root.transform, "en") };
        // The English unit is renamed, and Execute("en") must still pick it.
        localization.units[1].name = "Promo EN";
        root.SetActive(true);

        localization.Execute("en");
        // Applying the unit changes the sprites, the sprite on the promo's pressed install button,
        // the Android bundle ID and the promo's strings.
        Assert.Equal("text_en", localization.mainText.sprite.name);
        Assert.Same(localization.units[1].btnInstallPressed, promo.transform.FindChild("Content/Panel/Content/Button Install/btn_install_pressed").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("com.example.planet.en", promo.androidBundleID);
        Assert.Equal("Press and\nhold", promo.strPressMe);
        Assert.Equal("Attention", promo.alertTitle);
        Assert.Equal("No", promo.alertCancel);

        // Set before the promo's Awake, the unit's bundle ID makes the link.
        var scene = Root();
        var other = Program.BuildPromo(scene.transform);
        var preset = Add<OurAppsLocalization>(scene, "Localization");
        preset.units = localization.units;
        // The promo is given directly here, and the four sprite fields share one renderer so each
        // has a target.
        preset.ourAppPlanet = other;
        preset.mainText = preset.labelFree = preset.btnInstallPress = preset.btnInstallUnpress = localization.mainText;
        preset.Execute("ru");
        scene.SetActive(true);
        other.Install();
        Assert.Equal("market://details?id=com.example.planet.ru", Player.openedURL);
        // The Russian unit also leaves the Russian caption in place.
        Assert.Equal("Родителям", other.tmToParents.text);
    }

    [Fact]
    public void OurAppsOpensTheLastUrlOfThePlatformOrSwitchesOff()
    {
        // Three entries: Android matches a and c, iPhone matches b and c.
        Func<OurApps> apps = () =>
        {
            var root = Root();
            var ourApps = Add<OurApps>(root);
            ourApps.platforms.Add(new OurApps.UrlApp { url = "a", platforms = { RuntimePlatform.Android } });
            ourApps.platforms.Add(new OurApps.UrlApp { url = "b", platforms = { RuntimePlatform.IPhonePlayer } });
            ourApps.platforms.Add(new OurApps.UrlApp { url = "c", platforms = { RuntimePlatform.IPhonePlayer, RuntimePlatform.Android } });
            root.SetActive(true);
            return ourApps;
        };
        apps().OpenUrl();
        // On Android the later matching entry, c, wins over a.
        Assert.Equal("c", Player.openedURL);

        Application.platform = RuntimePlatform.WindowsPlayer;
        // No entry lists the Windows player, so the object must switch itself off when it starts.
        Assert.False(apps().gameObject.activeSelf);
    }

    [Fact]
    public void OurAppsSwitchSlidesAndDropsATapDuringASlide()
    {
        var root = Root();
        var ourAppsSwitch = Add<OurAppsSwitch>(root);
        ourAppsSwitch.content = Program.Make("Content", ourAppsSwitch.transform).transform;
        root.SetActive(true);
        // After one frame the content rests at y = 170.
        Player.Frame(0.1f);
        Assert.Equal(170, ourAppsSwitch.content.localPosition.y);

        ourAppsSwitch.gameObject.SendMessage("Switch");
        // Right after Switch, with no frame run, the content is expected at y = 0.
        Assert.Equal(0, ourAppsSwitch.content.localPosition.y, 3);
        // A second Switch while the slide runs must be dropped, so two more frames finish at −170
        // rather than going back.
        ourAppsSwitch.gameObject.SendMessage("Switch");
        Player.Frame(0.1f);
        Player.Frame(0.1f);
        Assert.Equal(-170, ourAppsSwitch.content.localPosition.y, 3);

        // Once the slide has ended, Switch works again and returns the content to 170.
        ourAppsSwitch.gameObject.SendMessage("Switch");
        Player.Frame(0.1f);
        Player.Frame(0.1f);
        Assert.Equal(170, ourAppsSwitch.content.localPosition.y, 3);
    }

    [Fact]
    public void LocalizationLanguageGivesEachInfoButtonItsClips()
    {
        var root = Root();
        var localization = Add<Localization>(root, "NGUI");
        var language = Add<LocalizationLanguage>(root, "Language");
        language.root = Program.Make("Buttons", root.transform).transform;
        // Only oak carries a BtnOpenSliderInfo; birch is a bare object under the same root.
        var oak = Add<BtnOpenSliderInfo>(language.root.gameObject, "oak");
        Program.Make("birch", language.root);
        var unit = Add<LocalizationUnit>(root, "Unit en");
        unit.localizationTextAsset = new TextAsset("") { name = "en" };
        // The clips are listed out of order and in mixed case, with one for birch and one for a
        // tree with no object at all.
        unit.audioClips = new[] { "oak_2", "Oak_name", "oak_1", "birch_name", "pine_1" }.Select(n => new AudioClip { name = n }).ToArray();
        language.units = new[] { unit };
        root.SetActive(true);

        language.Execute("en");
        // Oak gets only its three clips, the _name one first and then 1 and 2, whatever order the
        // unit lists them in.
        Assert.Equal(new[] { "Oak_name", "oak_1", "oak_2" }, oak.sound.Select(c => c.name));
        // The unit's text asset also becomes the only language of the Localization script.
        Assert.Equal(new[] { unit.localizationTextAsset }, localization.languages);
    }

    [Fact]
    public void LocalizationLanguageParsesTheWordListOnTheNextFrame()
    {
        var root = Root();
        var language = Add<LocalizationLanguage>(root);
        root.SetActive(true);
        var workingDirectory = Directory.GetCurrentDirectory();
        // The parser works with paths relative to the working directory, so it is moved to the
        // folder SceneTest deletes; finally puts it back because it is process-wide.
        Directory.SetCurrentDirectory(dataPath);
        try
        {
            Directory.CreateDirectory("Parse_me");
            // Two English entries and one Russian; the English answer lines are numbered 7 and 2,
            // and the entries are split by a blank line.
            File.WriteAllText("Parse_me/parse_me.txt", "Lang. En\n1. Red apple (big)\n7) Grows on trees.\n2) Is red.\n\n2. oAK-tree\n1) Tall.\nLang. Ru\n1. Дуб\n1) Высокий.\n");
            language.parse = true;
            // The parse is expected to run on the frame after the flag is set.
            Player.Frame(0.02f);
            // Each entry gets a lowercase, hyphen-joined key without the bracketed part, a _name
            // line with every word capitalized, and its answer lines renumbered 1, 2 in the order
            // they appear.
            Assert.Equal("red-apple_name\t=\tRed Apple (Big)\nred-apple_1\t=\tGrows on trees.\nred-apple_2\t=\tIs red.\n\n\noak-tree_name\t=\tOak-Tree\noak-tree_1\t=\tTall.\n",
                File.ReadAllText("Parse_me/en.txt"));
            Assert.Equal("дуб_name\t=\tДуб\nдуб_1\t=\tВысокий.\n", File.ReadAllText("Parse_me/ru.txt"));

            File.WriteAllText("Parse_me/parse_me.txt", "Lang. En\n1: Oak\n");
            language.parse = true;
            Player.Frame(0.02f);
            // A ':' after the number is not accepted, and the log names that symbol.
            Assert.Contains("undefinded symbol: :", Output);
        }
        finally
        {
            Directory.SetCurrentDirectory(workingDirectory);
        }
    }

    [Fact]
    public void LocalizationLoaderAndMainPutTheCaptionsOnEveryLabel()
    {
        var root = Root();
        var loader = Add<LocalizationLoader>(root);
        loader.label = Add<UILabel>(root);
        loader.preloaderExtract = Add<PreloaderExtract>(root);
        var loaderUnit = Add<LocalizationLoaderUnit>(root, "Loader ru");
        loaderUnit.text = "Загрузка";
        // The units are named "Loader ru" and "Main ru" to go with Execute("ru").
        loader.units = new[] { loaderUnit };
        var main = Add<LocalizationMain>(root);
        Func<TextMeshSet> caption = () => Program.Caption(root.transform, "Caption");
        // Null slots in the caption arrays must be skipped while the others are filled.
        main.fruits = new[] { caption(), null, caption() };
        main.plants = new[] { caption() };
        main.trees = new TextMeshSet[] { null, caption() };
        var mainUnit = Add<LocalizationMainUnit>(root, "Main ru");
        mainUnit.fruits = "Фрукты";
        mainUnit.plants = "Растения";
        mainUnit.trees = "Деревья";
        main.units = new[] { mainUnit };
        root.SetActive(true);

        loader.Execute("ru");
        main.Execute("ru");
        Assert.Equal("Загрузка", loader.label.text);
        // The loader's text goes to both its label and the preloader's lblText.
        Assert.Equal("Загрузка", loader.preloaderExtract.lblText);
        // A caption's text reaches its TextMesh too.
        Assert.Equal("Фрукты", main.fruits[2].textMeshes[0].text);
        Assert.Equal("Растения", main.plants[0].text);
        Assert.Equal("Деревья", main.trees[1].text);
    }

    [Fact]
    public void IKPHandlerSavesAndPostsEachLevelOnceForASignedInUser()
    {
        // The pref starts with levels 1, 3 and 7 recorded.
        var pref = Prefs.GetPref("ikp");
        pref.SetString("ikp.boat.level_complete", "1,3,7");
        IKPHandler.Instance.Init(pref);
        // IKP.posted is static, so it is cleared before anything is checked.
        IKP.posted.Clear();
        var path = Path.Combine(dataPath, "Prefs", "ikp.pref");

        IKP.Instance.user = null;
        // With no signed-in user, level 5 is neither posted nor saved, so no pref file exists yet.
        IKPHandler.Instance.LevelComplete(5);
        Assert.Empty(IKP.posted);
        Assert.False(File.Exists(path));

        IKP.Instance.user = "player";
        // Level 3 is already recorded and the second 5 repeats the first, so only one post is
        // expected.
        IKPHandler.Instance.LevelComplete(3);
        IKPHandler.Instance.LevelComplete(5);
        IKPHandler.Instance.LevelComplete(5);
        // Cleared before the asserts so the shared IKP user does not carry into other tests.
        IKP.Instance.user = null;
        Assert.Equal(new[] { new KeyValuePair<string, int>("level_complete", 5) }, IKP.posted);
        // The saved list holds the recorded levels with 5 appended.
        Assert.Equal("ikp.boat.level_complete=1,3,7,5", File.ReadAllText(path).Trim());
    }
}
