/*
 * Closes the purchase box when a finger lifts over this GUITexture. The PurchaseBox component is
 * looked up on the root of this object's hierarchy at every tap, so the button must sit somewhere
 * under that root object.
 */
using UnityEngine;

[System.Serializable]
public class ClosePurchaseBtn : MonoBehaviour {
	
	public ClosePurchaseBtn() {
	}
	
	public new virtual void OnEnable() {
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void OnDisable() {
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
	}
	
	public new virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if (guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0))) {
			PurchaseBox purchaseBox = (PurchaseBox) base.gameObject.transform.root.gameObject.GetComponent("PurchaseBox");
			purchaseBox.Close();
		}
	}
	
	public new virtual void Main() {
	}
}
