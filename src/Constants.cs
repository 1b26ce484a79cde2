/// <summary>
/// Shared tuning values for the rotor menu and pointer handling; they are mutable static fields,
/// not constants.
/// </summary>
internal static class Constants
{
    public static float MinToggleRestraint = 0.0f;
    public static float RotationToAlignWithFront = 180;
    public static float MovementNeededForItemSwitch = 2f;
    public static float MaximalMovementToCountAsSelection = 0.5f;
    public static float MaxToggleRestraint = 5.0f;
    public static int RecordKeepingStartPoint = 5;
}
