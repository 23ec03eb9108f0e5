/*
 * Swaps this GUITexture's image by index into changeTextureList, showing entry 0 at start; an
 * index outside the array throws.
 */
using UnityEngine;

[System.Serializable]
public class ChangeByInput : MonoBehaviour {
	
	public Texture2D[] changeTextureList;
	
	public ChangeByInput() {
	}
	
	public new virtual void Start() {
		guiTexture.texture = changeTextureList[0];
	}
	
	public new virtual void ChangeTexture(int id) {
		guiTexture.texture = changeTextureList[id];
	}
	
	public new virtual void Main() {
	}
}
