/*
 * Shows a rank image: SetRank picks the texture at index rank, so rankTextures needs an entry for
 * every rank value that can be stored.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class SelectionRank : MonoBehaviour
{
    public Texture2D[] rankTextures;
    public virtual void SetRank(int rank)
    {
        this.guiTexture.texture = this.rankTextures[rank];
    }
    public virtual void Update() //dummy
    {
    }
    public virtual void Main()
    {
    }
}
