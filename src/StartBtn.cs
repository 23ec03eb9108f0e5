/*
 * When a finger is released over this GUITexture, calls FacebookGD.PostStartGame; the handler is
 * attached only while the component is enabled.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang; 

[System.Serializable]
public class StartBtn : MonoBehaviour
{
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
        // The finger position, in screen pixels, is tested against the GUITexture's on-screen
        // rectangle.
        if (this.guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
        {
            FacebookGD.PostStartGame();
        }
    }
    public virtual void Main()
    {
    }
}
