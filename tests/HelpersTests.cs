using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Assets.Common.OurApps.Planet.Scripts;
using Assets.CommonB;
using Assets.CommonB.UI;
using Assets.Scripts;
using HTTP;
using UnityEngine;
using Xunit;

public class HelpersTests : SceneTest
{
    [Fact]
    public void PrefsSaveAProfileToItsFileAndDeleteItWhenEmpty()
    {
        var pref = (PrefStore) Prefs.GetPref("player");
        pref.SetInt("level", 4);
        // The '=' inside the value must survive the round trip through the file.
        pref.SetString("name", "Ann=Lee");
        pref.Save();

        // Prefs files go under the persistent data path, which SceneTest points at this test's own
        // folder.
        var path = Path.Combine(dataPath, "Prefs", "player.pref");
        // A new store rather than the one from GetPref, so the values can come only from the file.
        var fresh = new PrefStore("player");
        fresh.Load(path);
        Assert.Equal(4, fresh.GetInt("level"));
        Assert.Equal("Ann=Lee", fresh.GetString("name"));
        // A key absent from the file yields the given default, 7 here.
        Assert.Equal(7, fresh.GetInt("missing", 7));

        pref.DeleteAll();
        pref.Save();
        Assert.False(File.Exists(path));

        // With Current cleared, the store in use must fall back to Default itself.
        Prefs.Current = null;
        Assert.Same(Prefs.Default, Prefs.Current);
    }

    [Fact]
    public void LocalizeBShowsTheLangValueOfItsKey()
    {
        var root = Root();
        var lang = Add<Lang>(root, "Lang");
        // The escaped backslash-n reaches Lang as a backslash and an n, which the label must show
        // as a line break; the second title line must not replace the first.
        lang.textAsset = new TextAsset("title = Hello\\nWorld\ntitle=Second\nPlain words\n");
        Func<string, TextMeshSet> label = key =>
        {
            var set = Program.Caption(root.transform, key);
            var localize = set.gameObject.AddComponent<LocalizeB>();
            localize.lang = lang;
            localize.key = key;
            return set;
        };
        var title = label("title");
        var plain = label("Plain words");
        var missing = label("missing");
        // Activated only after lang and key are set, so each LocalizeB starts with both.
        root.SetActive(true);

        Assert.Equal("Hello\nWorld", title.text);
        // The set's text must reach its TextMesh as well.
        Assert.Equal("Hello\nWorld", title.textMeshes[0].text);
        // A line with no '=' is expected to leave the label showing its key text.
        Assert.Equal("Plain words", plain.text);
        // A key that Lang lacks is shown wrapped in percent signs.
        Assert.Equal("%missing%", missing.text);
    }

    [Fact]
    public void FixedOrientationFollowsTheDeviceAndRestoresOnDisable()
    {
        // Builds a fixer with the given mode, activates it and gives it one 0.02 s frame before
        // the asserts.
        Func<FixedOrientation.Orientation, bool, GameObject> start = (orientation, onStart) =>
        {
            var root = Root();
            var fixer = Add<FixedOrientation>(root);
            fixer.orientation = orientation;
            fixer.fixOrientationOnStart = onStart;
            root.SetActive(true);
            Player.Frame(0.02f);
            return root;
        };

        // Portrait, every frame: a flat device forces a landscape screen to Portrait.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.deviceOrientation = DeviceOrientation.FaceUp;
        // FaceUp names no portrait side, so the fixer is expected to pick Portrait.
        var portrait = start(FixedOrientation.Orientation.Portrait, false);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Player.Frame(0.02f);
        Assert.Equal(ScreenOrientation.PortraitUpsideDown, Screen.orientation);
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Player.Frame(0.02f);
        // A landscape device is not followed in Portrait mode; the screen keeps its last portrait
        // value.
        Assert.Equal(ScreenOrientation.PortraitUpsideDown, Screen.orientation);
        portrait.SetActive(false);
        // Deactivating must bring back LandscapeLeft, the screen orientation from before the fixer
        // started.
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        // Disabling the script alone restores for good, though its coroutine runs on.
        start(FixedOrientation.Orientation.Portrait, false);
        // The first fixer's object is inactive, and in Unity FindObjectOfType skips inactive
        // objects, so this finds the one just started.
        UnityEngine.Object.FindObjectOfType<FixedOrientation>().enabled = false;
        Player.Frame(0.02f);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

        // Landscape, once on Start: a portrait screen turns to LandscapeRight and then stays.
        Screen.orientation = ScreenOrientation.Portrait;
        Input.deviceOrientation = DeviceOrientation.FaceDown;
        start(FixedOrientation.Orientation.Landscape, true);
        // FaceDown gives no landscape side, so LandscapeRight is chosen; the later LandscapeLeft
        // device is then ignored because this mode acts only on Start.
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Player.Frame(0.02f);
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);

        // Both: any of the four device orientations; a flat device leaves the screen.
        Player.LoadScene();
        // The device still reports LandscapeLeft from above, which Both must take.
        start(FixedOrientation.Orientation.Both, false);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Input.deviceOrientation = DeviceOrientation.FaceUp;
        Player.Frame(0.02f);
        // FaceUp is not one of the four orientations, so the screen stays as it was.
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
    }

    [Fact]
    public void DontDestroyOnLoadKeepsTheFirstHolderOfAName()
    {
        // Each holder is built inactive so uniqueName is set before its script starts; both use
        // the same name.
        Func<DontDestroyOnLoad> holder = () =>
        {
            var go = new GameObject("Music");
            go.SetActive(false);
            var keeper = go.AddComponent<DontDestroyOnLoad>();
            keeper.uniqueName = "music";
            go.SetActive(true);
            return keeper;
        };
        var first = holder();
        var second = holder();
        // A destroyed UnityEngine.Object converts to false, so the second holder of the name must
        // be gone.
        Assert.False(second);

        Player.LoadScene();
        // The first holder outlives the scene load.
        Assert.True(first);
        // Destroyed by hand because it would outlive the scene load that SceneTest runs in
        // Dispose.
        UnityEngine.Object.Destroy(first.gameObject);
    }

    [Fact]
    public void RemoverDestroysTheListedObjects()
    {
        var root = Root();
        var remover = Add<Remover>(root);
        var a = Program.Make("a", root.transform);
        // b sits under a and is listed too, so destroying a parent and its child in one pass is
        // checked.
        var b = Program.Make("b", a.transform);
        var kept = Program.Make("kept", root.transform);
        // The null entry must be skipped without stopping the rest.
        remover.gameObjects = new[] { a, null, b };
        root.SetActive(true);

        remover.Execute();
        Assert.False(a);
        Assert.False(b);
        // An object that is not listed, though under the same root, must stay.
        Assert.True(kept);
    }

    [Fact]
    public void RatioScalerShrinksWideScreensOnly()
    {
        // The screen size is set before the root is activated, so the scaler sees it when it
        // starts.
        Func<int, int, Vector3> scaled = (width, height) =>
        {
            Screen.width = width;
            Screen.height = height;
            var root = Root();
            var scaler = Add<RatioScaler>(root);
            scaler.transform.localScale = new Vector3(2, 2, 3);
            root.SetActive(true);
            return scaler.transform.localScale;
        };
        var wide = scaled(1920, 1080);
        // 1920/1080 is about 1.778, wider than 1.34, so x and y become 2 × 1.34 / 1.778 ≈ 1.5075
        // while z keeps 3.
        Assert.Equal(2 * 1.34f / (1920f / 1080), wide.x, 4);
        Assert.Equal(2 * 1.34f / (1920f / 1080), wide.y, 4);
        Assert.Equal(3, wide.z);
        // 1024/768 is about 1.333, under 1.34, so the scale is left as it was.
        Assert.Equal(new Vector3(2, 2, 3), scaled(1024, 768));
    }

    [Fact]
    public void DefinedCameraSizeFitsTheDesignAndFollowsTheScreen()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        var root = Root();
        var camera = Add<FlexibleCamera>(root, "Camera");
        var design = Add<DefinedCameraSize>(root);
        design.width = 512;
        design.height = 512;
        root.SetActive(true);
        // For a 512 × 512 design on 1920 × 1080 the camera is expected to be 768 high and 768 ×
        // 1920 / 1080 ≈ 1365.3 wide, cut to 1365, with the design scaled by 768 / 512 = 1.5.
        Assert.Equal(1365, camera.width);
        Assert.Equal(768, camera.height);
        Assert.Equal(1.5f, design.transform.localScale.x);

        Screen.width = 768;
        Screen.height = 1024;
        // After the screen turns to 768 × 1024, one frame must be enough for the camera and the
        // design scale to follow.
        Player.Frame(0.02f);
        Assert.Equal(1365, camera.height);
        Assert.Equal(2f, design.transform.localScale.y);
    }

    [Fact]
    public void RatioFlexibleCameraScalerShrinksSmallScreensAndMovesTheButton()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        // At 440 dpi the short side of 1080 pixels is about 2.45 inches.
        Screen.dpi = 440;
        var root = Root();
        var camera = Add<FlexibleCamera>(root, "Camera");
        var anchor = Add<Anchor>(root, "Button");
        anchor.indent = new Vector2(50, -40);
        var scaler = Add<RatioFlexibleCameraScaler>(root);
        scaler.flexibleCamera = camera;
        scaler.buttonAnchor = anchor;
        scaler.customAnchorOnIPhone = true;
        root.SetActive(true);

        // 2.4545 inches gives a scale of about -0.1272 + 1.3016 ≈ 1.1744, so the fixed size
        // becomes 1024 / 1.1744 ≈ 871 by 768 / 1.1744 ≈ 653 after truncation.
        var scale = -0.05181f * (1080 / 440f) + 1.301554f;
        Assert.Equal((int) (1024 / scale), camera.fixedWidth);
        Assert.Equal((int) (768 / scale), camera.fixedHeight);
        Assert.Equal(Anchor.EdgeHor.Right, anchor.hor);
        Assert.Equal(Anchor.EdgeVert.Bottom, anchor.vert);
        // The button is pinned to the bottom-right corner and pulled in by the indent: x = width/2
        // − 50 and y = −height/2 + 40.
        Assert.Equal(new Vector3(camera.width / 2f - 50, -camera.height / 2f + 40, 0), anchor.transform.localPosition);
    }

    [Fact]
    public void InterpolationsGiveTheirKnownValues()
    {
        Assert.Equal(0.3f, Interpolations.linear.apply(0.3f));
        Assert.Equal(0.5f, Interpolations.sine.apply(0.5f), 5);
        // sineIn and sineOut at 0.5 are expected to equal 1 − cos(π/4) and sin(π/4), about 0.293
        // and 0.707.
        Assert.Equal(1 - Math.Sqrt(0.5), Interpolations.sineIn.apply(0.5f), 5);
        Assert.Equal(Math.Sqrt(0.5), Interpolations.sineOut.apply(0.5f), 5);
        // 1.056 lies above 1, so SwingOut(2) is expected to overshoot its end value near the end.
        Assert.Equal(1.056f, new SwingOut(2).apply(0.8f), 3);
        // Parabola(0.5) is expected to start at 1 and reach 1.5 at the midpoint.
        Assert.Equal(1.5f, new Parabola(0.5f).apply(0.5f), 5);
        Assert.Equal(1f, new Parabola(0.5f).apply(0f), 5);
        // Mixes the linear curve with Parabola(1) at 0.5; the two samples fall on either side of
        // that split.
        var mix = new Mix(Interpolations.linear, new Parabola(1), 0.5f);
        Assert.Equal(0.5f, mix.apply(0.25f), 5);
        Assert.Equal(2f, mix.apply(0.75f), 5);
    }

    [Fact]
    public void KeyValueReaderSkipsCommentsAndRejectsRepeatedKeys()
    {
        var reader = new KeyValueReader();
        // The input has a # comment, a blank line, a key and value padded with spaces and holding
        // an inner '=', and a line with an empty key.
        reader.Parse("# comment\n\n  Title = Hello = World \n=no key\n");
        // Only the one key is kept, lowered to title; the empty-key line adds nothing.
        Assert.Equal(new[] { "title" }, reader.Keys);
        // Lookups ignore case, and the value keeps its inner '=' with the outer spaces trimmed.
        Assert.Equal("Hello = World", reader["TITLE"]);
        Assert.Throws<KeyNotFoundException>(() => reader["missing"]);
        // Keys that differ only in case count as repeats and make Parse throw.
        Assert.Throws<ArgumentException>(() => new KeyValueReader().Parse("a=1\nA=2"));
    }

    [Fact]
    public void HeadersMatchNamesIgnoringCaseAndWriteOneLineAValue()
    {
        var headers = new Headers();
        headers.Add("Content-Type", "text/plain");
        headers.Add("content-type", "text/html");
        // Two Adds under differently cased names keep both values; Get gives the first.
        Assert.Equal("text/plain", headers.Get("CONTENT-TYPE"));
        Assert.Equal(2, headers.GetAll("Content-type").Count);
        // Set must leave a single Content-Type value, written under the name's first spelling.
        headers.Set("CONTENT-TYPE", "image/png");
        headers.Add("Accept", "a");
        headers.Add("Accept", "b");
        headers.Add("Host", "localhost");
        // Pop is expected to remove Host whatever case is used.
        headers.Pop("HOST");
        Assert.False(headers.Contains("Missing"));

        var bytes = new MemoryStream();
        headers.Write(new BinaryWriter(bytes));
        // Write puts out one "Name: value" line ending in CRLF for each value, in the order added,
        // with no closing blank line.
        Assert.Equal("Content-Type: image/png\r\nAccept: a\r\nAccept: b\r\n", Encoding.ASCII.GetString(bytes.ToArray()));
    }

    [Fact]
    public void HttpConnectionConnectsAndDisposeCloses()
    {
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var connection = new HttpConnection { host = IPAddress.Loopback.ToString(), port = ((IPEndPoint) listener.LocalEndpoint).Port };
            connection.Connect();
            // The stream is set by hand, so Dispose has both the client and its stream to close.
            connection.stream = connection.client.GetStream();
            // AcceptSocket can run after Connect because the pending connection waits in the
            // listener's queue.
            using (var accepted = listener.AcceptSocket())
            {
                connection.Dispose();
                // Receive returns 0 once the other side has closed the connection.
                Assert.Equal(0, accepted.Receive(new byte[1]));
            }
        }
        finally
        {
            listener.Stop();
        }
    }
}
