/*
 * Mouse version of the pointer. It reports the left button state and the cursor's screen position,
 * and whether the cursor is over this object's collider while the button is held.
 */
using UnityEngine;

public class MouseInput : PointingInputBase
{
    public MouseInput(Collider2D collider) : base(collider) { }

    public override bool IsWithinCollider()
    {
        if (!Input.GetMouseButton(0))
            return false;

        Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var touchPos = new Vector2(p.x, p.y);

        // True only when the collider that OverlapPoint returns at that world point is this one.
        return _collider2D == Physics2D.OverlapPoint(touchPos);
    }

    public override Vector2 Position
    {
        get { return Input.mousePosition; }
    }
    public override bool IsDown
    {
        get { return Input.GetMouseButton(0); }
    }
}
