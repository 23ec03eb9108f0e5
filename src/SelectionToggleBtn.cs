/*
 * On/off switch for the how-to box: each tap flips on, swaps the texture and writes the howTo
 * record, which SelectionLogic reads at its next Start. Saving is done by SelectionOKBtn.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class SelectionToggleBtn : MonoBehaviour
{
    public bool on;
    public Texture2D textureOn;
    public Texture2D textureOff;
    public virtual void OnEnable()
    {
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
    }
    public virtual void OnDisable()
    {
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
    }
    public virtual void Start()
    {
        // Start writes the record as well, so the scene value of on replaces the stored one each
        // time this object starts.
        this.SetTexture(this.on);
    }
    public virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (this.guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
        {
            this.on = !this.on;
            this.SetTexture(this.on);
        }
    }
    public virtual void SetTexture(bool toOn)
    {
        if (toOn)
        {
            this.guiTexture.texture = this.textureOn;
            // A value of 1 means on; SelectionLogic shows the how-to box only when the record is
            // 0.
            DataManager.Record("howTo", 1);
        }
        else
        {
            this.guiTexture.texture = this.textureOff;
            DataManager.Record("howTo", 0);
        }
    }
    public virtual void Main()
    {
    }
}
