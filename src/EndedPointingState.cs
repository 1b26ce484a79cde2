/*
 * Classifies a finished press as a selection if its summed swipe travel is under
 * MaximalMovementToCountAsSelection, or otherwise as a plain release. It then resets the travel
 * for the next press.
 */
using System;

internal class EndedPointingState : IPointingState
{
    public IPointingState HandleInput(PointingInputContext inputContext)
    {
        IPointingState pointingState;

        if (Math.Abs(inputContext.DistanceMoved) < Constants.MaximalMovementToCountAsSelection)
            pointingState = new SelectPointingState();
        else
            pointingState = new UpPointingState();

        inputContext.Direction = 0;
        inputContext.DistanceMoved = 0;

        return pointingState;
    }
}
