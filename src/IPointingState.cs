/// <summary>
/// A state of the pointer over a rotor menu; each update returns the state for the next.
/// </summary>
public interface IPointingState
{
    IPointingState HandleInput(PointingInputContext inputContext);
}
