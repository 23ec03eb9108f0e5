using System;
using UnityEngine;

/// <summary>
/// Sends pose guides from this object to the "Active Area", marks the oldest guide as hit or missed
/// when it is judged, and removes guides oldest first.
/// </summary>
[System.Serializable]
public class GenerateAction : MonoBehaviour
{
	public GameObject actionGuidePrefab;

	/// <summary>
	/// Indexed by pose ID, 1 to 6; index 0 is not used.
	/// </summary>
	public Texture2D[] poseTextures;
	public Texture2D correctTexture;
	public Texture2D wrongTexture;
	public float moveTime = 2f;
	public float destroyDelay = 0.3f;
	private UnityScript.Lang.Array guides = new UnityScript.Lang.Array();

	public float GetMoveTime()
	{
		return moveTime;
	}

	public void GenerateActionGuide(int poseID)
	{
		GameObject guide = (GameObject) Instantiate(actionGuidePrefab, transform.position, Quaternion.identity);
		((GUITexture) guide.GetComponent("GUITexture")).texture = poseTextures[poseID];
		Vector3 target = GameObject.Find("Active Area").transform.position;
		iTween.MoveTo(guide, iTween.Hash("position", target, "time", moveTime, "easetype", "linear"));
		guides.Add(guide);
	}

	public void OnCorrectPoint()
	{
		MarkOldest(correctTexture);
	}

	public void OffCorrectPoint()
	{
		MarkOldest(wrongTexture);
	}

	private void MarkOldest(Texture2D mark)
	{
		GameObject guide = (GameObject) guides[0];
		((GUITexture) guide.GetComponent("GUITexture")).texture = mark;
	}

	/// <summary>
	/// The mark stays in view for destroyDelay before the guide goes.
	/// </summary>
	public void DestroyAction()
	{
		GameObject guide = (GameObject) guides[0];
		guides.RemoveAt(0);
		((DestroyActionGuide) guide.GetComponent("DestroyActionGuide")).DestroyThisAction(destroyDelay);
	}
}
