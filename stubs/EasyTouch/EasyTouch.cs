// Stand-in for EasyTouch: the touch-down event, raised by the host for the object a touch picks.
using UnityEngine;

public static class EasyTouch
{
    public delegate void TouchDownHandler(Gesture gesture);
    public static event TouchDownHandler On_TouchDown;

    /// <summary>The host's touch: every listener hears it, with the picked object (or null) on the gesture.</summary>
    public static void TouchDown(GameObject picked)
    {
        On_TouchDown?.Invoke(new Gesture { pickedObject = picked });
    }
}

public class Gesture
{
    public GameObject pickedObject;
}
