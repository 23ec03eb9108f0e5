/*
 * Exit button: a finger release on its texture restores normal time, resumes the music and fades
 * the stage out.
 */
using System;
using System.Linq;
using UnityEngine;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class GameExitBtn : MonoBehaviour
{
	public void OnEnable ()
	{
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	public void OnDisable ()
	{
		// Unsubscribe from events
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	public void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if(guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
		{
			// Undoes a pause from DanceDemo's key 7 before the audio resumes and the stage fades
			// out.
			Time.timeScale = 1;

			AudioSource soundSource = (AudioSource)(GameObject.Find("Logic").GetComponent("AudioSource"));
			soundSource.Play();
			
			StageInOut stageInOut = (StageInOut)(GameObject.Find("Logic").GetComponent("StageInOut"));
			stageInOut.FadeOut();
		}
	}
}
