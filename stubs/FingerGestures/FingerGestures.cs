// Stand-in for the FingerGestures plug-in: the gesture events that the host input sends as OnTap,
// OnSwipe and OnDrag messages.
using UnityEngine;

public class FingerGestures
{
    public enum SwipeDirection { Left, Right, Up, Down }
}

public class TapGesture
{
    /// <summary>The object under the finger, or null.</summary>
    public GameObject Selection;
}

public class SwipeGesture
{
    public FingerGestures.SwipeDirection Direction;
}

public class DragGesture
{
    public Vector2 DeltaMove;
}
