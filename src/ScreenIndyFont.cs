/*
 * Chooses this GUIText's font by screen width compared with originalWidth: the large font at full
 * width or more, the medium one from 0.75, otherwise the small one, each with its material if one
 * is set. With 1024, an 800-pixel screen has a ratio near 0.78 and gets the medium font.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenIndyFont : MonoBehaviour
{
    public Font fontL;
    public Font fontM;
    public Font fontS;
    public Material matL;
    public Material matM;
    public Material matS;
    public float originalWidth = 1024.0f;

    // Functions

    public virtual void Start()
    {
        float ratioWidth = Screen.width / originalWidth;

        if (ratioWidth >= 1)
        {
            guiText.font = fontL;

            if(matL != null)
                guiText.material = matL;
        }
        else if (ratioWidth >= 0.75f)
        {
            guiText.font = fontM;

            if (matM != null)
                guiText.material = matM;
        }
        else
        {
            guiText.font = fontS;

            if (matS != null)
                guiText.material = matS;
        }
    }
}
