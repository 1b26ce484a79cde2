/*
 * Touch version of the pointer that uses only the first touch. It counts as pressed while any
 * finger is down, its position is the first touch's screen position, and it is inside the collider
 * when that point overlaps it.
 */
using UnityEngine;

public class TouchInput : PointingInputBase
{
    public TouchInput(Collider2D collider2D) : base(collider2D) { }

    public override bool IsWithinCollider()
    {
        if (Input.touchCount == 0)
            return false;

        Vector3 p = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        var touchPos = new Vector2(p.x, p.y);

        return base._collider2D == Physics2D.OverlapPoint(touchPos);
    }

    public override Vector2 Position
    {
        // GetTouch(0) needs at least one touch; the states read Position only after
        // IsWithinCollider has seen one in the same frame.
        get { return Input.GetTouch(0).position; }
    }
    public override bool IsDown
    {
        get { return Input.touchCount > 0; }
    }
}
