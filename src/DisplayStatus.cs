/*
 * Shows a feedback image for a compliment level and fades it the same way as the added score.
 * Levels 0-2 use fixed textures, and levels 3-5 pick a random texture from their array.
 */
using System;
using System.Collections;
using UnityEngine;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class DisplayStatus : MonoBehaviour
{
	public float fadeTime = 0.5f;
	
	public Texture2D textureMiss;
	public Texture2D textureOK;
	public Texture2D textureGood;
	
	public Texture2D[] textureLV1;
	public Texture2D[] textureLV2;
	public Texture2D[] textureLV3;

	public void Show(int complimentLevel) {
		
		// Any other level leaves the previous texture in place but still replays the fade.
		switch(complimentLevel){
			case 0:
				guiTexture.texture = textureMiss;
				break;
			case 1:
				guiTexture.texture = textureOK;
				break;
			case 2:
				guiTexture.texture = textureGood;
				break;
			case 3:
				// Random.Range with integer bounds excludes the maximum, so the index stays
				// between 0 and Length-1.
				guiTexture.texture = textureLV1[(int)Mathf.Floor(UnityEngine.Random.Range(0,textureLV1.Length))];
				break;
			case 4:
				guiTexture.texture = textureLV2[(int)Mathf.Floor(UnityEngine.Random.Range(0,textureLV2.Length))];
				break;
			case 5:
				guiTexture.texture = textureLV3[(int)Mathf.Floor(UnityEngine.Random.Range(0,textureLV3.Length))];
				break;
		}

		Hashtable fadeIn = iTween.Hash("alpha", 1,"time", 0,"easetype", "easeOutQuad");
		iTween.FadeTo(gameObject, fadeIn);

		Hashtable fadeOut = iTween.Hash("alpha", 0,"time", fadeTime, "easetype", "easeOutQuad","delay",0.5f);
		iTween.FadeTo(gameObject, fadeOut);
	}
}
