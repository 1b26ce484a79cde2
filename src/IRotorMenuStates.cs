/// <summary>
/// A state of the rotor menu; each update returns the state for the next.
/// </summary>
public interface IRotorMenuStates
{
    IRotorMenuStates Handle(RotorMenu context);
}
