/*
 * Abstract pointer source bound to the collider whose hits it reports; the mouse and touch
 * subclasses supply position and press state.
 */
using UnityEngine;

public abstract class PointingInputBase
{
    protected Collider2D _collider2D;

    public abstract bool IsWithinCollider();

    public abstract Vector2 Position { get; }
    public abstract bool IsDown { get; }

    protected PointingInputBase(Collider2D collider2D)
    {
        _collider2D = collider2D;
    }
}
