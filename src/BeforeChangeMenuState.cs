/// <summary>
/// Lasts one frame, during which RotorMenu raises OnBeforeChangeItem, then always hands over to the
/// moving state.
/// </summary>
internal class BeforeChangeMenuState : IRotorMenuStates
{
    public IRotorMenuStates Handle(RotorMenu context)
    {
        return new MovingMenuState();
    }
}
