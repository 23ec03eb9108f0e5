/*
 * Stretches the GUI texture over the whole screen once, when the object wakes.
 */
using System;
using UnityEngine;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class FullScreenBG : MonoBehaviour
{
	public void Awake()
	{
		guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
	}
}
