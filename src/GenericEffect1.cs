using System;
using UnityEngine;

/// <summary>
/// The stage's intro: this object fades in, stays for showTime and fades out.
/// </summary>
[System.Serializable]
public class GenericEffect1 : MonoBehaviour
{
	public float showTime = 1f;

	public void Do()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad"));
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "delay", 0.5f + showTime));
	}
}
