/*
 * Passes a finger release that lands on this GUITexture to the SelectionLogic on the Logic object,
 * which then spawns the how-to box or fades to the chosen stage.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class SelectionDanceBtn : MonoBehaviour
{
    /// <summary>
    /// The handler is attached only while the component is enabled, so when
    /// SelectionLogic.SetEnableAllButtons disables it, its taps stop.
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
            SelectionLogic logic = (SelectionLogic) UnityEngine.GameObject.Find("Logic").GetComponent("SelectionLogic");
            logic.Continue();
        }
    }
    public virtual void Main()
    {
    }
}
