/*
 * FadeOut records the start time. From then on, OnGUI draws fadeTexture over the whole screen with
 * alpha rising linearly from 0 to 1 over fadeTime. Update loads nextScene once fadeTime has
 * passed: with fadeTime 1, a fade started at 2 s loads at 3 s.
 */
using System;
using UnityEngine;

/// <summary>
/// Fades the screen out to fadeTexture over fadeTime, then loads nextScene.
/// </summary>
[System.Serializable]
public class LoadScreen : MonoBehaviour
{
	public string nextScene;
	public float fadeTime = 1f;
	public Texture2D fadeTexture;
	private float startFadeOutTime;
	private bool fadingOut;

	public void SetNextScene(string sceneName)
	{
		nextScene = sceneName;
	}

	public void FadeOut()
	{
		startFadeOutTime = Time.time;
		fadingOut = true;
	}

	public void Update()
	{
		if (fadingOut && Time.time - startFadeOutTime >= fadeTime)
			Application.LoadLevel(nextScene);
	}

	public void OnGUI()
	{
		if (fadingOut)
		{
			Color color = GUI.color;
			color.a = Mathf.Lerp(0, 1f, (Time.time - startFadeOutTime) / fadeTime);
			GUI.color = color;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		}
	}
}
