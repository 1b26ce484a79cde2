/*
 * Reacts to the CharacterController's collisions and ignores ground contacts. An Obstacle tag
 * ragdolls the character with the crash force, and an Explosive tag triggers the keg and ragdolls
 * with the larger explosion force.
 */
using UnityEngine;

public class CheckObstacleHit : MonoBehaviour {
    private RagdollActivator _ragdollActivator;
    readonly Vector3 CrashForce     = new Vector3(800, 1000, 0);
    readonly Vector3 ExplosionForce = new Vector3(3000, 3000, 0);

    public void Awake()
    {
        _ragdollActivator = GetComponent<RagdollActivator>();
    }

    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.CompareTag("Ground")) {
            return;
        }

        if (hit.collider.CompareTag("Obstacle")) {
            _ragdollActivator.ActivateRagdoll(CrashForce);
        }

        else if (hit.collider.CompareTag("Explosive")) {
            // An Explosive-tagged collider must carry a PowderKeg, or this throws.
            hit.collider.gameObject.GetComponent<PowderKeg>().Trigger();
            _ragdollActivator.ActivateRagdoll(ExplosionForce);
        }
    }
}
