/*
 * Attribute carrying a minimum and maximum, both set only through the constructor.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System;

public class MinMaxRangeAttribute : Attribute {
    public float Min { get; private set; }
    public float Max { get; private set; }

    public MinMaxRangeAttribute(float min, float max)
    {
        Min = min;
        Max = max;
    }
}
