/*
 * Spawns a short feedback sprite at this object's x and y. Show picks the miss, ok or good prefab
 * for level 0, 1 or 2, shrinks it toward 0.05 scale over fadeTime, and destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class RingEffect : MonoBehaviour
{
    public GameObject miss;
    public GameObject ok;
    public GameObject good;

    private Single fadeTime;

    public RingEffect()
    {
        fadeTime = 0.5F;
    }

    public virtual void Show(Int32 level)
    {
        GameObject obj = null;

        if(level == 0) // miss
            obj = (GameObject) GameObject.Instantiate(miss, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 1), Quaternion.identity);
        else if(level == 1)
            obj = (GameObject) GameObject.Instantiate(ok, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 1), Quaternion.identity);
        else if(level == 2)
            obj = (GameObject) GameObject.Instantiate(good, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 1), Quaternion.identity);

        // The shrink and the lifetime share fadeTime, so the sprite is removed just as the shrink
        // completes.
        iTween.ScaleTo(obj, new Vector3(0.05F, 0.05F, 1), fadeTime);
        GameObject.Destroy(obj, fadeTime);
    }
}
