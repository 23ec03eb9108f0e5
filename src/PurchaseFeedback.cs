/*
 * Keeps the object fully visible for five seconds, fades it over two, and destroys it at ten.
 */
using System;
using UnityEngine;

[Serializable]
public class PurchaseFeedback : MonoBehaviour
{
    // Functions

    public virtual void Start()
    {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 2, "easetype", "linear", "delay", 5));
        GameObject.Destroy(gameObject, (float)10);
    }
}
