/*
 * Song button: a finger release over its GUITexture makes SelectionLogic select songID, which
 * updates the readouts and the next stage, and plays a click sound. SelectionLogic switches the
 * button's texture through MakeActive and MakeInactive.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
[UnityEngine.RequireComponent(typeof(AudioSource))]
public class SelectionSongBtn : MonoBehaviour
{
    /// <summary>
    /// Zero-based song index from 0 to 8; SelectionLogic highlights it as "Song" + (songID + 1) and
    /// uses songID + 1 in the stage name.
    /// </summary>
    public int songID;
    public Texture2D normalTexture;
    public Texture2D selectedTexture;
    public AudioClip soundEffect;
    public virtual void Start()
    {
        this.guiTexture.texture = this.normalTexture;
    }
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
            GameObject logicObj = UnityEngine.GameObject.Find("Logic");
            SelectionLogic logic = (SelectionLogic) logicObj.GetComponent("SelectionLogic");
            logic.SetCurrentSong(this.songID);
            // The sound plays on every hit, even when the song was already selected.
            this.audio.PlayOneShot(this.soundEffect);
        }
    }
    public virtual void MakeActive()
    {
        this.guiTexture.texture = this.selectedTexture;
    }
    public virtual void MakeInactive()
    {
        this.guiTexture.texture = this.normalTexture;
    }
    public virtual void Main()
    {
    }
}
