/*
 * Tuning data for Showstar's star popup: target and start points, lerp speed, stop distances and
 * initial delay.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "GUI/Popup")]
public class Popup : ScriptableObject
{
    public Vector3 Target;
    public float LerpSpeed;
    public Transform StartPosition;
    public float DistanceToHide;
    public float PopUpDistance;
    public float InitialWaitTime;
}
