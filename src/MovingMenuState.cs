/*
 * Turns the menu toward TargetRotation each frame, snapping exactly onto it and moving to
 * AfterChangeMenuState once within 0.1 degrees.
 */
using UnityEngine;

internal class MovingMenuState : IRotorMenuStates
{
    public IRotorMenuStates Handle(RotorMenu context)
    {
        var isAtTarget = context._closeTo(context.transform.rotation, context.TargetRotation);

        if (isAtTarget)
        {
            context.transform.rotation = context.TargetRotation;
            return new AfterChangeMenuState();
        }

        // The blend factor is ToggleSpeed * 8 * deltaTime; e.g. speed 1 at 60 fps closes about 13%
        // of the remaining angle per frame.
        context.transform.rotation = Quaternion.Slerp(context.transform.rotation, context.TargetRotation, context.ToggleSpeed * 8f * Time.deltaTime);

        if (context.HideItemsInBack)
            context._hideItemsInBack();

        return new MovingMenuState();
    }
}
