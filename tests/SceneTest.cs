using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene on a 4:3 Android screen, with what it logs captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Player.LoadScene();
        Console.SetOut(output);
        Screen.width = 1024;
        Screen.height = 768;
        Screen.dpi = 0;
        Application.platform = RuntimePlatform.Android;
        Application.isEditor = false;
        Application.persistentDataPath = dataPath;
        Directory.CreateDirectory(dataPath);
    }

    protected string Output { get { return output.ToString(); } }

    /// <summary>An inactive root to build a scene under, as a scene load does.</summary>
    protected static GameObject Root()
    {
        var root = new GameObject("Scene");
        root.SetActive(false);
        return root;
    }

    protected static T Add<T>(GameObject root, string name = "Object") where T : Component, new()
    {
        return Program.Make(name, root.transform).AddComponent<T>();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Player.LoadScene();
        Directory.Delete(dataPath, true);
    }
}
