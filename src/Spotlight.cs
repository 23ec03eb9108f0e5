/*
 * Tilts this object by startAngle about Z at start, then swings it back and forth about its Y
 * axis.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang;

[System.Serializable]
public class Spotlight : MonoBehaviour
{
    public int startAngle;
    public int speed;
    public int limitAngle;
    private int swingAngle;
    public Spotlight()
    {
        this.limitAngle = 30;
    }
    public virtual void Start()
    {
        this.transform.Rotate(0, 0, this.startAngle);
    }
    public virtual void FixedUpdate()
    {
        this.transform.Rotate(0, this.speed, 0);
        this.swingAngle = this.swingAngle + this.speed;
        // swingAngle adds up the steps, and passing ±limitAngle flips speed, so the swing
        // overshoots by up to one step: with speed 4 and limit 30 it reaches 32 before turning.
        if (this.swingAngle > this.limitAngle || this.swingAngle < 0 - this.limitAngle)
        {
            this.speed = 0 - this.speed;
        }
    }
    public virtual void Main()
    {
    }
}
