using System;
using UnityEngine;

/// <summary>
/// Shows the navigator dancers while a streak runs and hides them on a miss.
/// </summary>
[System.Serializable]
public class NavigatorControl : MonoBehaviour
{
	public GameObject[] navigators;

	public void Play()
	{
		SetShown(true);
	}

	public void Stop()
	{
		SetShown(false);
	}

	private void SetShown(bool shown)
	{
		for (var i = 0; i < navigators.Length; i++)
			navigators[i].renderer.enabled = shown;
	}
}
