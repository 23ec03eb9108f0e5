/*
 * Starts a scene change when this GUITexture is tapped: it plays the sound effect, then after one
 * second asks the LoadScreen on the same object to fade out.
 */
using Boo.Lang;
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(LoadScreen))]
[RequireComponent(typeof(AudioSource))]
public class ChangeToScene : MonoBehaviour {
	
	public AudioClip soundEffect;
	
	private bool onActive;
	
	public ChangeToScene() {
	}
	
	public new virtual void OnEnable() {
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void OnDisable() {
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		// onActive is never cleared, so every later tap is ignored and the load starts only once.
		if (guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)) && !onActive) {
			audio.PlayOneShot(soundEffect);
			onActive = true;
			StartCoroutine_Auto(LoadLevel());
		}
	}
	
	public new virtual IEnumerator LoadLevel() {
		LoadScreen loadScreen = (LoadScreen) GetComponent(typeof(LoadScreen));
		// WaitForSeconds counts scaled time, so the fade waits longer if timeScale is lowered.
		yield return new WaitForSeconds(1);
		loadScreen.FadeOut();
	}
	
	public new virtual void Main() {
	}
}
