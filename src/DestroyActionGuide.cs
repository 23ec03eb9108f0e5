/*
 * Destroys the object it sits on after a delay given in seconds.
 */
using System;
using UnityEngine;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class DestroyActionGuide : MonoBehaviour
{
	public void DestroyThisAction(float delayDestroy)
	{
		Destroy(gameObject, delayDestroy);
	}
}
