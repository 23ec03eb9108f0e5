using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game at the title through the host, with its own PlayerPrefs file and the
/// printed output captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly Host host;
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "dance-prefs-" + Guid.NewGuid() + ".txt");
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.Open(prefsFile);
        Console.SetOut(output);
        host = new Host();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.SetResolution(1024, 768, true);
        File.Delete(prefsFile);
    }

    protected string Output { get { return output.ToString(); } }

    protected string SavedFile { get { return File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : ""; } }

    protected int Count(string printed)
    {
        return Output.Split('\n').Count(line => line.Contains(printed));
    }

    /// <summary>
    /// Reads the preferences back from this test's file, as the next start of the game does.
    /// </summary>
    protected void ReopenPrefs()
    {
        PlayerPrefs.Open(prefsFile);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return (T) GameObject.Find(name).GetComponent(typeof(T));
    }

    protected static string TextureOf(string name)
    {
        return Get<GUITexture>(name).texture.name;
    }

    protected void WaitFor(string scene)
    {
        for (int frames = 0; frames < 60 * 30 && Scenes.Current != scene; frames++) host.Wait(Host.FrameTime);
        Assert.Equal(scene, Scenes.Current);
    }

    /// <summary>
    /// Loads the scene and runs its first frame, where its scripts start.
    /// </summary>
    protected void Load(string scene)
    {
        Application.LoadLevel(scene);
        host.Wait(2 * Host.FrameTime);
        Assert.Equal(scene, Scenes.Current);
    }

    /// <summary>
    /// Through the opening and Start to the selection, once its songs have slid in and the set
    /// buttons take taps.
    /// </summary>
    protected void ToSelection()
    {
        host.Wait(6);
        host.Tap("StartBtn");
        WaitFor("selection");
        host.Wait(2.1f);
    }

    /// <summary>
    /// The title's free-set button, with the sign-in stand-in told to accept this login.
    /// </summary>
    protected void SignIn()
    {
        host.Wait(6);
        FacebookAndroid.AcceptNextLogin();
        host.Tap("FreeBtn");
    }

    /// <summary>
    /// From the selection to stage 1 without the how-to box; its poses come every 2 s from 3 s.
    /// </summary>
    protected void ToStage1()
    {
        DataManager.Record("howTo", 1);
        ToSelection();
        host.Tap("DanceBtn");
        WaitFor("stage1");
    }

    /// <summary>
    /// From a pose's time: presses the key (null for none) and waits to the next pose 2 s later.
    /// </summary>
    protected void Poses(params string[] keys)
    {
        foreach (string key in keys)
        {
            if (key != null) host.Key(key);
            else host.Wait(Host.FrameTime);
            host.Wait(2 - Host.FrameTime);
        }
    }
}
