/*
 * Gives a GUITexture button tap feedback: while enabled it listens for any finger lifting
 * anywhere, and when the lift point hits this texture it briefly punches the object's scale and
 * plays the blip clip once.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class ButtonBehavior : MonoBehaviour {
	
	public AudioClip blip;
	
	public ButtonBehavior() {
	}
	
	public new virtual void OnEnable() {
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void OnDisable() {
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if (guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0))) {
			iTween.PunchScale(base.gameObject, new Vector3(0.02f, 0.02f, 0), 0.5f);
			audio.PlayOneShot(blip);
		}
	}
	
	public new virtual void Main() {
	}
}
