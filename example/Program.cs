/*
 * Puts together a promo panel, a rescaling camera rig, Flora's localization components and an
 * optional socket.io client under one inactive root. It hands every component the fields it needs
 * and calls each localization Execute with the chosen language while nothing is awake yet. Only
 * then does it activate the root, so Awake sees the wired fields. One frame runs Start and Update
 * before the results are printed. If the promo is still on, the player's hold, Install tap and
 * Escape are acted out frame by frame; a given socket URL gets real-time frames; and a final scene
 * load tears everything down.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Common.OurApps.Planet.Scripts;
using Assets.CommonB;
using Assets.CommonB.UI;
using Assets.Flora.Scripts;
using Assets.Flora.Scripts.Localization;
using UnityEngine;

/// <summary>
/// The host's part: builds one scene as a scene load does (inactive root, inspector fields, then
/// activate), runs frames and prints what the player would see.
/// Usage: dotnet run --project example -- LANGUAGE PLATFORM [SOCKET_IO_URL]
/// </summary>
public static class Program
{
    static readonly string[] Languages = { "en", "ru" };

    public static void Main(string[] args)
    {
        // No check is made against Languages here.
        string language = args.Length > 0 ? args[0] : "en";
        // Enum.Parse matches the member name with case, so "android" or an unknown name throws
        // ArgumentException before any object exists.
        Application.platform = (RuntimePlatform) Enum.Parse(typeof(RuntimePlatform), args.Length > 1 ? args[1] : "Android");
        // 1920x1080 is 16:9. Against FlexibleCamera's default 1024x768 design, width is (int)(768
        // * 1.7778) = 1365 and height stays 768.
        Screen.width = 1920;
        Screen.height = 1080;
        Screen.dpi = 440;

        var root = Make("Scene", null);
        root.SetActive(false);

        var camera = Make("Camera", root.transform).AddComponent<FlexibleCamera>();
        var design = Make("Design", root.transform).AddComponent<DefinedCameraSize>();
        design.flexibleCamera = camera;
        var promo = BuildPromo(root.transform);
        // "Button" is the child that BuildPromo creates under the promo. A missing name makes
        // FindChild return null and this line throw.
        var anchor = promo.transform.FindChild("Button").gameObject.AddComponent<Anchor>();
        anchor.flexibleCamera = camera;
        anchor.indent = new Vector2(120, -120);
        var scaler = Make("Scaler", root.transform).AddComponent<RatioFlexibleCameraScaler>();
        scaler.flexibleCamera = camera;
        scaler.buttonAnchor = anchor;
        scaler.customAnchorOnIPhone = true;

        var promoLocalization = Make("Promo Localization", root.transform).AddComponent<OurAppsLocalization>();
        // One unit per entry of Languages. PromoUnit reads a file for each, so a missing Planet
        // text makes File.ReadAllText throw here.
        promoLocalization.units = Languages.Select(lang => PromoUnit(promoLocalization.transform, lang)).ToArray();
        promoLocalization.ourAppPlanet = promo;
        // The path mirrors BuildPromo's nesting of promo, Content, Panel, Content. Each FindChild
        // below then looks under this innermost Content.
        var panel = promo.transform.FindChild("Content/Panel/Content");
        promoLocalization.mainText = panel.FindChild("text").GetComponent<SpriteRenderer>();
        promoLocalization.labelFree = panel.FindChild("Label Free/btn_free").GetComponent<SpriteRenderer>();
        promoLocalization.btnInstallPress = panel.FindChild("Button Install/btn_install_pressed").GetComponent<SpriteRenderer>();
        promoLocalization.btnInstallUnpress = panel.FindChild("Button Install/btn_install").GetComponent<SpriteRenderer>();

        var flora = Make("Flora", root.transform);
        var main = flora.AddComponent<LocalizationMain>();
        main.fruits = new[] { Caption(flora.transform, "Fruits") };
        main.plants = new[] { Caption(flora.transform, "Plants") };
        main.trees = new[] { Caption(flora.transform, "Trees") };
        // Each unit's captions are written in its own language.
        main.units = new[] { MainUnit(flora.transform, "en", "Fruits", "Plants", "Trees"), MainUnit(flora.transform, "ru", "Фрукты", "Растения", "Деревья") };
        var loader = flora.AddComponent<LocalizationLoader>();
        loader.label = Make("Loading Label", flora.transform).AddComponent<UILabel>();
        loader.preloaderExtract = Make("Preloader", flora.transform).AddComponent<PreloaderExtract>();
        loader.units = new[] { LoaderUnit(flora.transform, "en", "Loading..."), LoaderUnit(flora.transform, "ru", "Загрузка...") };
        var floraLanguage = flora.AddComponent<LocalizationLanguage>();
        floraLanguage.root = Make("Info Buttons", flora.transform).transform;
        // The button is named "oak" and sits under the same root that floraLanguage receives.
        // LanguageUnit's clip names start with oak and birch.
        var infoButton = Make("oak", floraLanguage.root).AddComponent<BtnOpenSliderInfo>();
        // The NGUI Localization object hangs off the scene root, not off Flora.
        floraLanguage.localization = Make("NGUI Localization", root.transform).AddComponent<Localization>();
        floraLanguage.units = Languages.Select(lang => LanguageUnit(flora.transform, lang)).ToArray();

        SocketIOConnection socket = null;
        // The socket client is built only when a third argument gives its URL.
        if (args.Length > 2)
        {
            var client = Make("Socket Client", root.transform);
            socket = client.AddComponent<SocketIOConnection>();
            socket.url = args[2];
            client.AddComponent<SocketIOClientExample>();
        }

        Console.WriteLine("Language " + language + ", platform " + Application.platform);
        // All four Execute calls run while the root is still inactive, so they come before every
        // Awake and Start in the scene.
        promoLocalization.Execute(language);
        main.Execute(language);
        loader.Execute(language);
        floraLanguage.Execute(language);
        // Activation walks the root's subtree and calls Awake once on each script now active in
        // the hierarchy.
        root.SetActive(true);
        // The first frame calls Start on every active, enabled script that has not started, then
        // every Update. A coroutine returned by Start first resumes on the following frame.
        Player.Frame(0.02f);

        Console.WriteLine("Camera: {0}x{1} visible of {2}x{3} fixed; design scale {4}", camera.width, camera.height, camera.fixedWidth, camera.fixedHeight, design.transform.localScale);
        Console.WriteLine("Promo button anchored {0} {1} at {2}", anchor.vert, anchor.hor, anchor.transform.localPosition);
        Console.WriteLine("Captions: {0} / {1} / {2}; loading screen: {3}", main.fruits[0].text, main.plants[0].text, main.trees[0].text, loader.label.text);
        Console.WriteLine("Info button {0} narrates: {1}; NGUI language: {2}", infoButton.name, string.Join(", ", infoButton.sound.Select(c => c.name)), floraLanguage.localization.languages[0].name);

        // An inactive promo is reported as lacking a store link for the platform.
        if (!promo.gameObject.activeSelf)
        {
            Console.WriteLine("The promo switched itself off: no store link on " + Application.platform);
        }
        else
        {
            promo.OnEvent += e => Console.WriteLine("Promo event: " + e);
            Console.WriteLine("Promo button: {0} / {1}", promo.tmToParents.text, promo.tmPressMe.text.Replace("\n", " "));
            Console.WriteLine("The player holds the promo button");
            promo.OnPress(true);
            string shown = null;
            // At most 40 frames of 0.1 s, or four simulated seconds, stop early once the content
            // opens. Because shown starts as null, the first visible counter value is always
            // printed, and after that only changes are.
            for (int i = 0; i < 40 && !promo.content.activeSelf; i++)
            {
                if (promo.tmCounter.gameObject.activeSelf && promo.tmCounter.text != shown)
                    Console.WriteLine("Counter: " + (shown = promo.tmCounter.text));
                Player.Frame(0.1f);
            }
            Console.WriteLine("Panel open: " + promo.content.activeSelf);
            // Releasing the button comes after the loop, so the hold lasts until the panel opens
            // or the 40 frames run out.
            promo.OnPress(false);
            Console.WriteLine("The player taps Install");
            promo.TryShowInstall();
            Console.WriteLine("The player presses Escape");
            // The key counts as down for this one frame only, since Player.Frame clears the keys
            // when it ends.
            Player.Frame(0.1f, KeyCode.Escape);
            Console.WriteLine("Panel open: " + promo.content.activeSelf);
        }

        if (socket != null)
        {
            // The network runs in real time, so this part of the host waits between frames.
            for (int i = 0; i < 100 && !socket.Ready; i++) Frame();
            // Waiting up to 100 frames of 50 ms gives the connection about five real seconds. The
            // 20 frames after that give queued events about one second to reach handlers in
            // Update, whether or not the socket became ready.
            for (int i = 0; i < 20; i++) Frame();
        }
        // Every root without DontDestroyOnLoad is destroyed, which calls OnDisable and OnDestroy
        // on the scene's awoken scripts. A runner kept by DontDestroyOnLoad survives.
        Player.LoadScene();
    }

    static void Frame()
    {
        // The real 50 ms sleep matches the 0.05 s the simulated clock advances, so socket time and
        // frame time agree.
        System.Threading.Thread.Sleep(50);
        Player.Frame(0.05f);
    }

    public static GameObject Make(string name, Transform parent)
    {
        // The constructor registers the object with Player, so later frames and scene loads reach
        // it. A null parent leaves it a root.
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The promo with the child hierarchy that OurAppsLocalization looks up, its TextMeshes and
    /// counter.
    /// </summary>
    public static OurAppPlanet BuildPromo(Transform parent)
    {
        var promo = Make("OurAppPlanet", parent).AddComponent<OurAppPlanet>();
        var content = Make("Content", promo.transform);
        promo.content = content;
        var panel = Make("Content", Make("Panel", content.transform).transform).transform;
        Make("text", panel).AddComponent<SpriteRenderer>();
        Make("btn_free", Make("Label Free", panel).transform).AddComponent<SpriteRenderer>();
        var install = Make("Button Install", panel).transform;
        Make("btn_install", install).AddComponent<SpriteRenderer>();
        Make("btn_install_pressed", install).AddComponent<SpriteRenderer>();
        var button = Make("Button", promo.transform).transform;
        promo.tmToParents = Make("To Parents", button).AddComponent<TextMesh>();
        promo.tmPressMe = Make("Press Me", button).AddComponent<TextMesh>();
        // The counter is a TextMeshSet on the button, so its text can be read back even before
        // anything writes to the TextMesh.
        promo.tmCounter = Caption(button, "Counter");
        return promo;
    }

    /// <summary>A unit for en or ru with blank placeholder sprites and that language's shipped texts.</summary>
    public static OurAppsLocalizationUnit PromoUnit(Transform parent, string language)
    {
        var unit = Make("Promo " + language, parent).AddComponent<OurAppsLocalizationUnit>();
        // The text comes from a Planet folder beside the built program, one file per language,
        // such as Planet/ru.txt.
        var path = Path.Combine(AppContext.BaseDirectory, "Planet", language + ".txt");
        unit.langText = new TextAsset(File.ReadAllText(path)) { name = language };
        unit.mainText = new Sprite { name = "text_" + language };
        unit.labelFree = new Sprite { name = "btn_free_" + language };
        unit.btnInstallPressed = new Sprite { name = "btn_install_pressed_" + language };
        unit.btnInstallUnpressed = new Sprite { name = "btn_install_" + language };
        // Store ids only need to differ per language: en gets suffix 1, so its iOS id is
        // "id100000001", and every other language gets 2.
        unit.androidBundleId = "com.example.planet." + language;
        unit.iosBundleId = "id10000000" + (language == "en" ? 1 : 2);
        unit.samsungBundleId = "000000" + (language == "en" ? 1 : 2);
        return unit;
    }

    public static TextMeshSet Caption(Transform parent, string name)
    {
        var set = Make(name, parent).AddComponent<TextMeshSet>();
        // The only TextMesh sits on the set's own object, so setting text writes straight to it.
        set.textMeshes = new[] { set.gameObject.AddComponent<TextMesh>() };
        return set;
    }

    static LocalizationMainUnit MainUnit(Transform parent, string language, string fruits, string plants, string trees)
    {
        var unit = Make("Main " + language, parent).AddComponent<LocalizationMainUnit>();
        unit.fruits = fruits;
        unit.plants = plants;
        unit.trees = trees;
        return unit;
    }

    static LocalizationLoaderUnit LoaderUnit(Transform parent, string language, string text)
    {
        var unit = Make("Loader " + language, parent).AddComponent<LocalizationLoaderUnit>();
        unit.text = text;
        return unit;
    }

    static LocalizationUnit LanguageUnit(Transform parent, string language)
    {
        var unit = Make("Language " + language, parent).AddComponent<LocalizationUnit>();
        unit.localizationTextAsset = new TextAsset("") { name = "Flora " + language };
        // Each language gets four clips, such as "oak_name_ru" and "birch_name_ru", three of them
        // for oak.
        unit.audioClips = new[] { "oak_2", "oak_name", "oak_1", "birch_name" }.Select(n => new AudioClip { name = n + "_" + language }).ToArray();
        return unit;
    }
}
