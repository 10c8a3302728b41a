// Stand-in for the FingerGestures plug-in: the gesture events that the host input sends as OnTap and
// OnSwipe messages, and the drag gesture that level.OnDrag reads (the host sends no drags).
using UnityEngine;

public class FingerGestures
{
    public enum SwipeDirection { Left, Right }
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
