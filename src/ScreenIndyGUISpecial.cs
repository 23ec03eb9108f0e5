using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

/// <summary>
/// Shrinks this GUI texture's pixel inset in proportion to the screen, but only when the screen is
/// under half the 1024x768 reference in either direction.
/// </summary>
[System.Serializable]
public class ScreenIndyGUISpecial : MonoBehaviour
{
    public float originalWidth;
    public float originalHeight;
    public ScreenIndyGUISpecial()
    {
        originalWidth = 1024f;
        originalHeight = 768f;
    }
    public virtual void Start()
    {
        float wR = UnityEngine.Screen.width / originalWidth;
        float hR = UnityEngine.Screen.height / originalHeight;
        // Screens at least half the reference size keep the authored inset; e.g. 480x320 gives wR
        // 0.47 and hR 0.42, so the inset is scaled.
        if (wR < 0.5f || hR < 0.5f)
        {
            // Rect is a struct, so each field is changed on a copy and the copy written back to
            // pixelInset.
            float temp1 = this.guiTexture.pixelInset.width*wR;
            Rect temp2 = this.guiTexture.pixelInset;
            temp2.width = temp1;
            this.guiTexture.pixelInset = temp2;
            float temp3 = this.guiTexture.pixelInset.height*hR;
            Rect temp4 = this.guiTexture.pixelInset;
            temp4.height = temp3;
            this.guiTexture.pixelInset = temp4;
            float temp5 = this.guiTexture.pixelInset.x*wR;
            Rect temp6 = this.guiTexture.pixelInset;
            temp6.x = temp5;
            this.guiTexture.pixelInset = temp6;
            float temp7 = this.guiTexture.pixelInset.y*hR;
            Rect temp8 = this.guiTexture.pixelInset;
            temp8.y = temp7;
            this.guiTexture.pixelInset = temp8;
        }
    }
    public virtual void Main()
    {
    }
}
