/*
 * While idle, recomputes each frame the rotation that brings the current item to the front. It
 * moves to BeforeChangeMenuState once the menu is 0.1 degrees or more off that rotation, as
 * happens after the index changes.
 */
using UnityEngine;

internal class IdleMenuState : IRotorMenuStates
{
    public IRotorMenuStates Handle(RotorMenu context)
    {
        // Items without a SpriteRenderer get an extra 180 degrees, matching how RotorMenu turns
        // such items during layout.
        context.TargetRotation = context.MenuItems.Current.GetComponent<SpriteRenderer>() != null ?
            Quaternion.Euler(0, context.transform.rotation.eulerAngles.y - context.MenuItems.Current.transform.eulerAngles.y, 0) :
            Quaternion.Euler(0, context.transform.rotation.eulerAngles.y - context.MenuItems.Current.transform.eulerAngles.y + Constants.RotationToAlignWithFront, 0);

        var isAtTarget = context._closeTo(context.transform.rotation, context.TargetRotation);

        if (!isAtTarget)
            return new BeforeChangeMenuState();

        return new IdleMenuState();
    }
}
