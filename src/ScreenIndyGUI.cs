/*
 * Scales this GUITexture's pixel inset once, from a 1024 by 768 layout to the current screen:
 * width and x by the width ratio, height and y by the height ratio. On a 2048 by 1536 screen, an
 * inset of 100 by 50 at (10, 20) becomes 200 by 100 at (20, 40).
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenIndyGUI : MonoBehaviour
{
    public Single originalWidth;
    public Single originalHeight;

    public ScreenIndyGUI()
    {
        originalWidth = 1024.0F;
        originalHeight = 768.0F;
    }

    public virtual void Start()
    {
        Single ratioWidth = Screen.width / originalWidth;
        Single ratioHeight = Screen.height / originalHeight;

        Single width = guiTexture.pixelInset.width * ratioWidth;
        // pixelInset is a Rect struct, so each field is changed on a copy that is then assigned
        // back.
        Rect temp = guiTexture.pixelInset;
        temp.width = width;
        guiTexture.pixelInset = temp;

        Single height = guiTexture.pixelInset.height * ratioHeight;
        temp = guiTexture.pixelInset;
        temp.height = height;
        guiTexture.pixelInset = temp;

        Single posX = guiTexture.pixelInset.x * ratioWidth;
        temp = guiTexture.pixelInset;
        temp.x = posX;
        guiTexture.pixelInset = temp;

        Single posY = guiTexture.pixelInset.y * ratioHeight;
        temp = guiTexture.pixelInset;
        temp.y = posY;
        guiTexture.pixelInset = temp;
    }
}
