using System;
using UnityEngine;

/// <summary>
/// Plays a stage's song on this object's AudioSource, so pausing that source pauses the song.
/// </summary>
[System.Serializable]
public class MusicList : MonoBehaviour
{
	public AudioClip[] songs;

	public void PlaySong(string songName)
	{
		for (var i = 0; i < songs.Length; i++)
		{
			if (songs[i].name == songName)
			{
				audio.clip = songs[i];
				audio.Play();
			}
		}
	}
}
