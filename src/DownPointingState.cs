/*
 * Handles a press inside the collider: leaving the collider ends the press, and enough horizontal
 * movement triggers one toggle through PointingState.
 */
using System;

internal class DownPointingState : IPointingState
{
    public IPointingState HandleInput(PointingInputContext inputContext)
    {
        if (!inputContext.IsWithinCollider)
            return new EndedPointingState();

        // The first down frame only records LastPosition, so movement is measured between
        // consecutive down frames.
        if (inputContext.PreviousPointingState is DownPointingState)
        {
            // Example: last x 100 and current x 103 gives 3 > 2, so Direction becomes +1;
            // LastPosition is not updated on this path.
            if (Math.Abs((inputContext.Position - inputContext.LastPosition).x) > Constants.MovementNeededForItemSwitch)
            {
                inputContext.Direction = (inputContext.Position - inputContext.LastPosition).normalized.x;
                return new PointingState();
            }
        }

        inputContext.LastPosition = inputContext.Position;
        return new DownPointingState();
    }
}
