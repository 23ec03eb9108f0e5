/*
 * Shows a group of extra dancers when ScoreManager.correctCount reaches waitFor, and hides them
 * when it falls back to 0. Update compares the count with the value seen the frame before, so each
 * change triggers at most once. The dancers start hidden.
 */
using System;
using UnityEngine;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class FriendEffect : MonoBehaviour
{
	public GameObject[] characters;
	public GameObject[] effectPos;
	public GameObject effectPrefab;
	public AudioClip sfx;
	
	public int waitFor = 5;
	private int currentCount = 0;
	private bool showing = false;

	public void Start()
	{
		for(var i=0;i<characters.Length;i++)
			characters[i].renderer.enabled = false;
	}

	public void Update()
	{
		if(currentCount != ScoreManager.correctCount)
			if(ScoreManager.correctCount==waitFor)
				Show();
			else if(ScoreManager.correctCount==0 && showing)
				Hide();
		
		currentCount = ScoreManager.correctCount;
	}
	
	public void Show()
	{
		for(var i=0;i<characters.Length;i++){
			characters[i].renderer.enabled = true;
			Instantiate(effectPrefab, effectPos[i].transform.position, effectPos[i].transform.rotation);
			
			// The sound is played once per character, so several shots overlap.
			audio.PlayOneShot(sfx);
		}
		
		showing = true;
	}
	
	public void Hide()
	{
		for(var i=0;i<characters.Length;i++){
			characters[i].renderer.enabled = false;
			// The same effect is spawned on hide, so the characters vanish behind it.
			Instantiate(effectPrefab, effectPos[i].transform.position, effectPos[i].transform.rotation);
		}
		
		showing = false;
	}
}
