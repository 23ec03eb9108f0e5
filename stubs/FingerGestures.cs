// Replacement for the FingerGestures input library: only the finger-up event the scripts listen to,
// raised by the host's "tap".
using UnityEngine;

public static class FingerGestures
{
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);

    public static event FingerUpEventHandler OnFingerUp;

    /// <summary>
    /// Host hook: finger 0 lifts at this screen point after a short touch.
    /// </summary>
    public static void RaiseFingerUp(Vector2 fingerPos)
    {
        if (OnFingerUp != null) OnFingerUp(0, fingerPos, 0.1f);
    }
}
