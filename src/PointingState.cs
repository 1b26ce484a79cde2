/// <summary>
/// Runs for one frame after a swipe step and moves the menu one item in the swipe's direction
/// unless toggling is off. It always returns to the down state to wait for more movement.
/// </summary>
internal class PointingState : IPointingState
{
    public IPointingState HandleInput(PointingInputContext inputContext)
    {
        if (!inputContext.AllowToggling)
            return new DownPointingState();

        if (inputContext.Direction < 0)
        {
            inputContext.RotorMenu.MoveToPrevious();
        }
        else if (inputContext.Direction > 0)
        {
            inputContext.RotorMenu.MoveToNext();
        }

        return new DownPointingState();
    }
}
