/*
 * Handles stage transitions by drawing a full-screen fadeTexture over the scene. The overlay fades
 * from opaque to clear after a level loads, and from clear to opaque after FadeOut, after which
 * nextScene loads. The intro effect fires once, introTime seconds after the load.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class StageInOut : MonoBehaviour
{
    public float fadeTime;
    public Texture2D fadeTexture;
    public GameObject effect;
    public float introTime;
    public string nextScene;
    private float startFadeInTime;
    private float startFadeOutTime;
    private bool fadingIn;
    private bool fadingOut;
    public StageInOut()
    {
        this.fadeTime = 1f;
        this.introTime = 3f;
        this.fadingIn = true;
    }
    public virtual void FadeOut()
    {
        this.startFadeOutTime = UnityEngine.Time.time;
        this.fadingOut = true;
    }
    public virtual void OnLevelWasLoaded()
    {
        // Marks the start of both the fade-in and the introTime countdown.
        this.startFadeInTime = UnityEngine.Time.time;
    }
    public virtual void Update()
    {
        // With the defaults the overlay is clear after 1 s, but fadingIn stays true until 3 s. At
        // that point the effect object's GenericEffect1 runs and the overlay stops being drawn.
        if (UnityEngine.Time.time - this.startFadeInTime >= this.introTime && this.fadingIn)
        {
            GenericEffect1 introEffect = (GenericEffect1) this.effect.GetComponent("GenericEffect1");
            introEffect.Do();
            this.fadingIn = false;
        }
        if (UnityEngine.Time.time - this.startFadeOutTime >= this.fadeTime && this.fadingOut)
        {
            UnityEngine.Application.LoadLevel(this.nextScene);
        }
    }
    public virtual void OnGUI()
    {
        if (this.fadingIn)
        {
            // Lerp clamps t to 0..1, so at 0.5 s alpha is 0.5, and after fadeTime it stays at 0.
            float alpha = UnityEngine.Mathf.Lerp(1f, 0, (UnityEngine.Time.time - this.startFadeInTime)/this.fadeTime);
            Color color = UnityEngine.GUI.color;
            color.a = alpha;
            UnityEngine.GUI.color = color;
            UnityEngine.GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.fadeTexture);
        }
        else
        {
            // Fade-in takes precedence, so a FadeOut during the intro shows no overlay until
            // fadingIn ends, although the scene still loads after fadeTime.
            if (this.fadingOut)
            {
                float alpha = UnityEngine.Mathf.Lerp(0, 1f, (UnityEngine.Time.time - this.startFadeOutTime)/this.fadeTime);
                Color color = UnityEngine.GUI.color;
                color.a = alpha;
                UnityEngine.GUI.color = color;
                UnityEngine.GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.fadeTexture);
            }
        }
    }
    public virtual void Main()
    {
    }
}
