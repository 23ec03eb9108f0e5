using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads the scenes that Scenes builds, runs frames of 1/60 s, and
/// turns typed commands into taps, keys and waits. The tests drive the game through the same
/// methods.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 60;

    /// <summary>
    /// Starts at the title. Every object of an earlier game is gone and the clock starts at 0.
    /// </summary>
    public Host()
    {
        Player.Reset();
        Application.sceneBuilder = Scenes.Build;
        Application.LoadLevel("title");
        Player.Frame(FrameTime);
    }

    /// <summary>
    /// Lifts a finger at the centre of the object's GUITexture within one frame, after its Start
    /// calls; false when there is no such object or it is off screen.
    /// </summary>
    public bool Tap(string name)
    {
        bool tapped = false;
        Player.Frame(FrameTime, () => tapped = Lift(name));
        return tapped;
    }

    private static bool Lift(string name)
    {
        GameObject target = GameObject.Find(name);
        GUITexture gui = target ? (GUITexture) target.GetComponent(typeof(GUITexture)) : null;
        if (gui == null) return Fail("nothing to tap named " + name);
        Rect r = gui.GetScreenRect();
        Vector2 centre = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
        if (centre.x < 0 || centre.x >= Screen.width || centre.y < 0 || centre.y >= Screen.height) return Fail(name + " is off screen");
        FingerGestures.RaiseFingerUp(centre);
        return true;
    }

    /// <summary>
    /// Holds the key down for one frame.
    /// </summary>
    public bool Key(string keyCode)
    {
        KeyCode key;
        if (!Enum.TryParse(keyCode, out key)) return Fail("no key " + keyCode);
        Input.PressKey(key);
        Player.Frame(FrameTime);
        return true;
    }

    public void Wait(float seconds)
    {
        for (int i = (int) Math.Round(seconds / FrameTime); i > 0; i--) Player.Frame(FrameTime);
    }

    /// <summary>
    /// The scene, then each live object's enabled GUIText and GUITexture, and each dancer's most
    /// weighted animation.
    /// </summary>
    public string Show()
    {
        StringBuilder shown = new StringBuilder("scene " + Scenes.Current);
        foreach (GameObject obj in Player.LiveObjects)
        {
            GUIText text = (GUIText) obj.GetComponent(typeof(GUIText));
            if (text != null && text.enabled) shown.Append("\ntext " + PathOf(obj) + ": " + text.text);
            GUITexture gui = (GUITexture) obj.GetComponent(typeof(GUITexture));
            if (gui != null && gui.enabled)
                shown.Append("\ntexture " + PathOf(obj) + ": " + (gui.texture ? gui.texture.name : "none") + " alpha " + gui.color.a.ToString("0.##", CultureInfo.InvariantCulture));
            Animation animation = (Animation) obj.GetComponent(typeof(Animation));
            if (animation != null)
                shown.Append("\nanimation " + PathOf(obj) + ": " + animation.Cast<AnimationState>().OrderByDescending(s => s.weight).First().name);
        }
        return shown.ToString();
    }

    /// <summary>
    /// One command: tap NAME, key KEYCODE, wait SECONDS, show, or a # comment.
    /// </summary>
    public void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        float seconds;
        if (words[0] == "" || words[0].StartsWith("#")) return;
        if (words[0] == "tap") Tap(argument);
        else if (words[0] == "key") Key(argument);
        else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
        else if (words[0] == "show") Console.WriteLine(Show());
        else Fail("unknown command: " + line.Trim());
    }

    private static string PathOf(GameObject obj)
    {
        Transform parent = obj.transform.parent;
        return parent == null ? obj.name : PathOf(parent.gameObject) + "/" + obj.name;
    }

    private static bool Fail(string message)
    {
        Console.WriteLine("error: " + message);
        return false;
    }
}
