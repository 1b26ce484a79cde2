/*
 * Editor-created asset holding crash tuning values: slow-down amount, timing, explosion force and
 * a grayscale post-processing profile.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Ragdoll/CrashSettings")]
public class CrashSettings : ScriptableObject
{
    public float SpeedSlowDownFactor;
    public Vector3 ExplosionForce;
    public UnityEngine.PostProcessing.PostProcessingProfile GrayScaleSettings;
    public float WaitTimeUntilSlowMotion;
}
