using System;

/// <summary>
/// A value range; a struct, so a copy keeps its own values.
/// </summary>
[Serializable]
public struct RangedFloat
{
    public float minValue;
    public float maxValue;
}
