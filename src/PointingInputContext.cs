/*
 * Hosts the pointer state machine for one RotorMenu: each Update passes this context to the
 * current IPointingState, which reads pointer data and returns the next state. States share data
 * through it: LastPosition, the signed Direction of the latest swipe step, and DistanceMoved
 * summed over a press. It also keeps the previous state so DownPointingState can tell consecutive
 * down frames apart.
 */
using UnityEngine;

public class PointingInputContext
{
    private readonly PointingInputBase _pointingInput;
    public readonly RotorMenu RotorMenu;

    private IPointingState _currentPointingState;
    private float _direction;
    private readonly bool _invertHorizontalAxis;

    public PointingInputContext(PointingInputBase pointingInput, RotorMenu rotorMenu, bool allowToggling, bool allowSelection, bool invertHorizontalAxis)
    {
        _invertHorizontalAxis = invertHorizontalAxis;
        RotorMenu = rotorMenu;

        _pointingInput = pointingInput;
        // Set through the property, so PreviousPointingState starts as the initial null state.
        CurrentPointingState = new UpPointingState();

        AllowToggling = allowToggling;
        AllowSelection = allowSelection;
    }

    public bool AllowToggling { get; set; }
    public bool AllowSelection { get; set; }

    public Vector2 LastPosition { get; set; }
    public float DistanceMoved { get; set; }

    public void Update()
    {
        CurrentPointingState = CurrentPointingState.HandleInput(this);
    }

    public bool IsWithinCollider
    {
        get { return _pointingInput.IsWithinCollider(); }
    }

    public bool IsDown
    {
        get { return _pointingInput.IsDown; }
    }

    public Vector2 Position
    {
        get { return _pointingInput.Position; }
    }

    public float Direction
    {
        // Inversion applies only when reading; DistanceMoved adds up the raw values.
        get { return _invertHorizontalAxis ? -_direction : _direction; }
        set
        {
            // Every write adds to DistanceMoved; e.g. two swipe steps of +1 give 2, and
            // EndedPointingState's reset to 0 adds nothing.
            DistanceMoved += value;
            _direction = value;
        }
    }

    public IPointingState PreviousPointingState { get; set; }
    public IPointingState CurrentPointingState
    {
        get { return _currentPointingState; }
        set
        {
            // Read before assigning, so Previous holds the state from the prior Update even when
            // the same state type is returned again.
            PreviousPointingState = CurrentPointingState;
            _currentPointingState = value;
        }
    }
}
