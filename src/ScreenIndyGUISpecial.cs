/*
 * Shrinks this object's GUITexture pixel inset once at start when the screen is less than half the
 * 1024x768 reference in either dimension, scaling position and size by the ratio for each axis.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class ScreenIndyGUISpecial : MonoBehaviour
{
    /// <summary>
    /// Reference resolution the inset was authored for, set to 1024x768 in the constructor.
    /// </summary>
    public float originalWidth;
    public float originalHeight;
    public ScreenIndyGUISpecial()
    {
        originalWidth = 1024f;
        originalHeight = 768f;
    }
    public virtual void Start()
    {
        float ratioWidth = UnityEngine.Screen.width / originalWidth;
        float ratioHeight = UnityEngine.Screen.height / originalHeight;
        // Screens at least half the reference size keep the authored inset; e.g. 480x320 gives
        // ratioWidth 0.47 and ratioHeight 0.42, so the inset is scaled.
        if (ratioWidth < 0.5f || ratioHeight < 0.5f)
        {
            // Rect is a struct, so each field is changed on a copy and written back to pixelInset;
            // at 480x320 an inset 200 wide at x 100 becomes 93.75 wide at x 46.9.
            float width = this.guiTexture.pixelInset.width*ratioWidth;
            Rect temp = this.guiTexture.pixelInset;
            temp.width = width;
            this.guiTexture.pixelInset = temp;
            float height = this.guiTexture.pixelInset.height*ratioHeight;
            temp = this.guiTexture.pixelInset;
            temp.height = height;
            this.guiTexture.pixelInset = temp;
            float posX = this.guiTexture.pixelInset.x*ratioWidth;
            temp = this.guiTexture.pixelInset;
            temp.x = posX;
            this.guiTexture.pixelInset = temp;
            float posY = this.guiTexture.pixelInset.y*ratioHeight;
            temp = this.guiTexture.pixelInset;
            temp.y = posY;
            this.guiTexture.pixelInset = temp;
        }
    }
    public virtual void Main()
    {
    }
}
