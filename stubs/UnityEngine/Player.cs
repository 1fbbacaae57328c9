// Stand-in for the Unity engine: the host's and the device's part, for which Unity has no API.
// A host runs frames on a simulated clock, loads an empty scene and sets the device's screen,
// orientation and platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;

        /// <summary>The last URL that Application.OpenURL opened.</summary>
        public static string openedURL;

        /// <summary>
        /// Runs one frame: Start for scripts not yet started, then every active script's Update,
        /// then their coroutines. The clock moves on by deltaTime; nothing sleeps.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] keysDown)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Input.keysDown = keysDown;
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                if (!Running(b) || !b.enabled) continue;
                b.started = true;
                var routine = b.Call("Start") as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            foreach (var b in live.Where(b => Running(b) && b.enabled)) b.Call("Update");
            foreach (var b in live.Where(Running)) b.StepCoroutines();
            Input.keysDown = new KeyCode[0];
        }

        /// <summary>Loads an empty scene: every root object not kept by DontDestroyOnLoad is destroyed.</summary>
        public static void LoadScene()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) g.DestroyTree();
        }

        static bool Running(MonoBehaviour b)
        {
            return b && b.gameObject.activeInHierarchy;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b || b.awoken || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            b.Call("Awake");
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.awoken) return;
            b.StopAllCoroutines();
            if (b.enabled) b.Call("OnDisable");
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static float dpi;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class Input
    {
        internal static KeyCode[] keysDown = new KeyCode[0];
        public static DeviceOrientation deviceOrientation;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor;
        public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnityPlayer");

        public static void OpenURL(string url)
        {
            Player.openedURL = url;
            Console.WriteLine("Device opens URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
        }
    }

    public enum KeyCode { None, Escape }
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
}
