/*
 * Rotates the object every physics step by the set Euler amounts, so its speed follows the fixed
 * timestep, not the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateObject : MonoBehaviour
{
    public Single amountX;
    public Single amountY;
    public Single amountZ;

    public virtual void FixedUpdate()
    {
        transform.Rotate(new Vector3(amountX, amountY, amountZ));
    }
}
