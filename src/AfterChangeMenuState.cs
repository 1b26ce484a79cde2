/// <summary>
/// Final step of a rotation cycle: after one frame here, the menu always returns to idle.
/// </summary>
internal class AfterChangeMenuState : IRotorMenuStates
{
    public IRotorMenuStates Handle(RotorMenu context)
    {
        return new IdleMenuState();
    }
}
