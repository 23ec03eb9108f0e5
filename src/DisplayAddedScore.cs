/*
 * Shows a "+N" score text, then snaps its alpha to 1 at once and fades it to 0 over fadeTime after
 * a 0.5 s delay.
 */
using System;
using System.Collections;
using UnityEngine;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class DisplayAddedScore : MonoBehaviour
{
	public int fadeTime = 1;
	
	public void Show(int score) {
		guiText.text = "+" + score;

		Hashtable fadeIn = iTween.Hash("alpha", 1,"time", 0,"easetype", "easeOutQuad");
		iTween.FadeTo(gameObject, fadeIn);

		Hashtable fadeOut = iTween.Hash("alpha", 0,"time", fadeTime, "easetype", "easeOutQuad","delay",0.5f);
		iTween.FadeTo(gameObject, fadeOut);
	}
}
