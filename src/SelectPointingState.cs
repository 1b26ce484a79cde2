/// <summary>
/// After a short press, raises the menu's selection once the pointer is released and selection is
/// allowed, then returns to the up state.
/// </summary>
internal class SelectPointingState : IPointingState
{
    public IPointingState HandleInput(PointingInputContext inputContext)
    {
        if (inputContext.AllowSelection && !inputContext.IsDown)
            inputContext.RotorMenu.SelectItem();
        
        return new UpPointingState();
    }
}
