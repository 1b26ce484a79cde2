using UnityEngine;

/// <summary>
/// A prize on the wheel: the wheel angle that brings it to the front, and the obstacle it gives.
/// </summary>
public class SlotMachineItemInfo : MonoBehaviour
{
    public float Angle;
    public Obstacle Obstacle;
}
