/*
 * Clears saved data through DataManager whenever a finger lifts over this GUITexture; it listens
 * only while enabled, and each further tap clears again.
 */
using UnityEngine;

[System.Serializable]
public class ClearData : MonoBehaviour {
	
	public ClearData() {
	}
	
	public new virtual void OnEnable() {
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void OnDisable() {
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if (guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0))) DataManager.ClearData();
	}
	
	public new virtual void Main() {
	}
}
