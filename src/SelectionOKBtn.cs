/*
 * When a finger is released over this GUITexture, starts the fade-out of the LoadScreen on the
 * Logic object and saves DataManager records, such as the howTo value SelectionToggleBtn records.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class SelectionOKBtn : MonoBehaviour
{
    /// <summary>
    /// The handler is attached only while the component is enabled; OnEnable and OnDisable add and
    /// remove it in pairs.
    /// </summary>
    public virtual void OnEnable()
    {
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
    }
    public virtual void OnDisable()
    {
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
    }
    public virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (this.guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
        {
            LoadScreen load = (LoadScreen) UnityEngine.GameObject.Find("Logic").GetComponent("LoadScreen");
            load.FadeOut();
            DataManager.SaveData();
        }
    }
    public virtual void Main()
    {
    }
}
