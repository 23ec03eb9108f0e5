// Replacement for the iTween tweening library: MoveTo, FadeTo (the object and its children), ScaleTo
// and PunchScale, with "time", "delay" and the "linear" and "easeOutQuad" curves. Each tween is a
// component on its target that the frame loop drives; it removes itself when done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad
    }

    private string kind;
    private Hashtable args;
    private float begin;
    private bool running;
    private Vector3 from;
    private readonly List<Behaviour> faded = new List<Behaviour>();
    private readonly List<float> fadedFrom = new List<float>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    /// <summary>
    /// Fades the alpha of every GUITexture and GUIText on the object and under it.
    /// </summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, "fade", args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, "scale", Hash("scale", scale, "time", time));
    }

    /// <summary>
    /// Swings the scale about its start by up to amount, settling back on the start.
    /// </summary>
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        Launch(target, "punch", Hash("amount", amount, "time", time));
    }

    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.begin = Time.time + Number(args, "delay", 0);
    }

    private static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key], CultureInfo.InvariantCulture) : otherwise;
    }

    public void Update()
    {
        if (Time.time < begin) return;
        if (!running) Begin();
        float time = Number(args, "time", 1);
        float t = time <= 0 ? 1 : Math.Min(1, (Time.time - begin) / time);
        Apply(Convert.ToString(args["easetype"]) == "easeOutQuad" ? -t * (t - 2) : t);
        if (t >= 1) Destroy(this);
    }

    /// <summary>
    /// Takes the start values; a tween of the same kind still running on the object gives way.
    /// </summary>
    private void Begin()
    {
        running = true;
        foreach (iTween other in gameObject.components.OfType<iTween>().ToArray())
            if (other != this && other.running && other.kind == kind) other.Kill();
        from = kind == "move" ? transform.position : transform.localScale;
        if (kind == "fade") Collect(gameObject);
    }

    private void Collect(GameObject obj)
    {
        foreach (Component element in obj.components)
        {
            GUITexture texture = element as GUITexture;
            GUIText text = element as GUIText;
            if (texture == null && text == null) continue;
            faded.Add((Behaviour) element);
            fadedFrom.Add(texture != null ? texture.color.a : text.color.a);
        }
        foreach (Transform child in obj.transform.children) Collect(child.gameObject);
    }

    private void Apply(float eased)
    {
        switch (kind)
        {
            case "move":
                transform.position = Vector3.Lerp(from, (Vector3) args["position"], eased);
                break;
            case "scale":
                transform.localScale = Vector3.Lerp(from, (Vector3) args["scale"], eased);
                break;
            case "punch":
                transform.localScale = Vector3.Add(from, (Vector3) args["amount"], (float) (Math.Sin(eased * Math.PI * 4) * (1 - eased)));
                break;
            case "fade":
                float alpha = Number(args, "alpha", 0);
                for (int i = 0; i < faded.Count; i++)
                {
                    GUITexture texture = faded[i] as GUITexture;
                    GUIText text = faded[i] as GUIText;
                    Color color = texture != null ? texture.color : text.color;
                    color.a = fadedFrom[i] + (alpha - fadedFrom[i]) * eased;
                    if (texture != null) texture.color = color;
                    else text.color = color;
                }
                break;
        }
    }
}
