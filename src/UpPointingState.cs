/// <summary>
/// Waiting pointer state that enters DownPointingState once a press lands inside the collider.
/// </summary>
internal class UpPointingState : IPointingState 
{
    public IPointingState HandleInput(PointingInputContext inputContext)
    {
        return inputContext.IsWithinCollider ? new DownPointingState() : new UpPointingState();
    }
}
