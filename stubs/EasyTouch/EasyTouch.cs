// Stand-in for EasyTouch 3: the swipe events. A finger swipe from the host raises start, a move
// each frame, then end.
using UnityEngine;

public class Gesture
{
    public Vector2 startPosition;
    public Vector2 position;
    public EasyTouch.SwipeDirection swipe;
}

public class EasyTouch
{
    public enum SwipeDirection { None, Left, Right, Other }

    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;

    /// <summary>Host: a finger swipes across the screen from x0 to x1 in screen pixels, over ten frames.</summary>
    public static void Swipe(float x0, float x1)
    {
        float y = Screen.height / 2f;
        Gesture g = new Gesture { startPosition = new Vector2(x0, y), position = new Vector2(x0, y) };
        if (On_SwipeStart != null) On_SwipeStart(g);
        for (int i = 1; i <= 10; i++)
        {
            g.position = new Vector2(x0 + (x1 - x0) * i / 10f, y);
            g.swipe = x1 < x0 ? SwipeDirection.Left : x1 > x0 ? SwipeDirection.Right : SwipeDirection.Other;
            if (On_Swipe != null) On_Swipe(g);
            EngineHost.Frame();
        }
        if (On_SwipeEnd != null) On_SwipeEnd(g);
        EngineHost.Frame();
    }
}
