/*
 * Generation settings asset; the Range attributes bound the inspector sliders to 0.1–5 and 1–10.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Level generation/Level generation settings")]
public class LevelSettings : ScriptableObject
{
    [Header("General parameters")]
    [Range(0.1f, 5f)]
    public float SpawnInterval = 5f;

    [Range(1, 10)]
    public int NumberOfPrespawns = 2;
}
