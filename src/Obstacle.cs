/*
 * Asset describing one obstacle: prefab, spawn height, spacing range and reward offset from the
 * obstacle.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Generation/Obstacle")]
public class Obstacle : ScriptableObject
{
    public GameObject ObstaclePrefab;
    public float StartYPosition;
    public RangedFloat DistanceBetween;
    public Vector3 RewardRelativePosition;
}
