/*
 * Drives one store button. SetInfo fills the title, description and price texts under the button's
 * root object and remembers the product ID. A finger lifted over this GUITexture then asks the
 * PurchaseBox object to buy that ID.
 */
using System;
using UnityScript;
using UnityEngine;

[Serializable]
public class PurchaseBtn : MonoBehaviour
{
    private String id;
    private String title;
    private String desc;
    private Single price;

    public virtual void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable keeps a disabled or destroyed button
        // from receiving finger events.
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.@FingerGestures_OnFingerUp);
    }

    public virtual void OnDisable()
    {
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.@FingerGestures_OnFingerUp);
    }

    public virtual void FingerGestures_OnFingerUp(Int32 fingerIndex, Vector2 fingerPos, Single timeHeldDown)
    {
        // The finger position is tested in screen coordinates against this texture's on-screen
        // rectangle.
        if (guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
        {
            PurchaseBox purchaseBoxComp = (PurchaseBox)GameObject.Find("PurchaseBox").GetComponent("PurchaseBox");
            purchaseBoxComp.MakePayment(id);
        }
    }

    /// <summary>
    /// The text lookups go through the root object's name, so the root must be named before this is
    /// called.
    /// </summary>
    public virtual void SetInfo(String _id, String _title, String _desc, Single _price)
    {
        GameObject boxObj = transform.root.gameObject;
        GUIText titleText = (GUIText)GameObject.Find(boxObj.name + "/" + "ProductTitle").GetComponent("GUIText");
        GUIText descText = (GUIText)GameObject.Find(boxObj.name + "/" + "ProductDesc").GetComponent("GUIText");
        GUIText priceText = (GUIText)GameObject.Find(boxObj.name + "/" + "ProductPrice").GetComponent("GUIText");
        // '|' splits the description into lines, and each piece gets a trailing newline, so "a|b"
        // becomes a, newline, b, newline.
        UnityScript.Lang.Array arr = (UnityScript.Lang.Array)_desc.Split('|');
        descText.text = String.Empty;

        for (int i = 0; i < arr.length; i = ++i)
        {
            descText.text += arr[i] + "\n";
        }

        this.id = _id;
        titleText.text = _title;
        priceText.text = _price.ToString();
    }
}
