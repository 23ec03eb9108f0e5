using System;
using UnityEngine;

/// <summary>
/// Shows this banner, then fades it out after showTime.
/// </summary>
[System.Serializable]
public class BannerPopup : MonoBehaviour
{
	public float showTime = 3f;

	public void Show()
	{
		guiTexture.enabled = true;
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 0, "easetype", "easeOutQuad"));
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "delay", showTime));
	}
}
