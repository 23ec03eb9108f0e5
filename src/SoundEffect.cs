/*
 * Plays one of three clips on this object's AudioSource; with PlayOneShot, calls that overlap
 * sound together and do not cut each other off.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class SoundEffect : MonoBehaviour
{
    /// <summary>
    /// An AudioSource must be on the same object for these clips to play.
    /// </summary>
    public AudioClip cheerSound;
    public AudioClip booSound;
    public AudioClip correctSound;
    public virtual void PlayCheer()
    {
        this.audio.PlayOneShot(this.cheerSound);
    }
    public virtual void PlayBoo()
    {
        this.audio.PlayOneShot(this.booSound);
    }
    public virtual void PlayCorrect()
    {
        this.audio.PlayOneShot(this.correctSound);
    }
    public virtual void Main()
    {
    }
}
