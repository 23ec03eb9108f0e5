/*
 * A tap on an unlocked tab asks SelectionLogic to switch to setID. SelectionLogic also drives the
 * tab's highlight through MakeActive and MakeInactive, and unlocks it after a purchase.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

/// <summary>
/// Set tab on the selection screen; locked sets show lockedTexture and open the purchase box.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(AudioSource))]
public class SelectionSetBtn : MonoBehaviour
{
    /// <summary>
    /// Zero-based set index; SelectionLogic finds this tab by the name "Set" + (setID + 1).
    /// </summary>
    public int setID;
    public Texture2D normalTexture;
    public Texture2D selectedTexture;
    public Texture2D lockedTexture;
    public AudioClip soundEffect;
    public GameObject purchaseBoxPrefab;
    /// <summary>
    /// The constructor makes this true unless the scene sets it otherwise; Start picks the locked
    /// or normal texture from it.
    /// </summary>
    public bool locked;
    public SelectionSetBtn()
    {
        this.locked = true;
    }
    public virtual void Start()
    {
        if (this.locked)
        {
            this.guiTexture.texture = this.lockedTexture;
        }
        else
        {
            this.guiTexture.texture = this.normalTexture;
        }
    }
    /// <summary>
    /// The handler is attached only while the component is enabled;
    /// SelectionLogic.SetEnableAllButtons disables this component to stop its taps.
    /// </summary>
    public virtual void OnEnable()
    {
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
    }
    public virtual void OnDisable()
    {
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
    }
    public virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (this.guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
        {
            // A locked set opens the purchase box, named as PurchaseBtn finds it, and plays no sound.
            if (this.locked)
            {
                UnityEngine.Object.Instantiate(this.purchaseBoxPrefab, new Vector3((float) 0, (float) 0, (float) 3), UnityEngine.Quaternion.identity).name = "PurchaseBox";
                return;
            }
            else
            {
                GameObject logicObj = UnityEngine.GameObject.Find("Logic");
                SelectionLogic logic = (SelectionLogic) logicObj.GetComponent("SelectionLogic");
                logic.SetCurrentSet(setID);
                // The sound plays even when SetCurrentSet ignores the request because the set is
                // already current or still animating.
                this.audio.PlayOneShot(this.soundEffect);
            }
        }
    }
    /// <summary>
    /// Clearing locked first matters, because MakeInactive does nothing while locked; this order
    /// lets the normal texture replace the locked one.
    /// </summary>
    public virtual void Unlock()
    {
        this.locked = false;
        this.MakeInactive();
    }
    /// <summary>
    /// Both highlight methods leave a locked tab on lockedTexture.
    /// </summary>
    public virtual void MakeActive()
    {
        if (!this.locked)
        {
            this.guiTexture.texture = this.selectedTexture;
        }
    }
    public virtual void MakeInactive()
    {
        if (!this.locked)
        {
            this.guiTexture.texture = this.normalTexture;
        }
    }
    public virtual void Main()
    {
    }
}
