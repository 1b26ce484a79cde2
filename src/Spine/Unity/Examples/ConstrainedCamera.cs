/*
 * In LateUpdate, eases the camera toward target plus offset, clamped per axis to the min/max box.
 * While shake is positive it adds random jitter and decreases shake by deltaTime times
 * decreaseFactor; otherwise shake is reset to zero.
 */
using UnityEngine;

namespace Spine.Unity.Examples
{
    // ReSharper disable once CheckNamespace
    public class ConstrainedCamera : MonoBehaviour
    {
        public float smoothing = 5000f;
        public Transform target;
        public Vector3 offset;

        public Vector3 min;
        public Vector3 max;
        
        public float shake;
        public float shakeAmount= 0.7f;
        public float decreaseFactor = 1;

        void LateUpdate()
        {
            if (target == null)
            {
                return;
            }

            Vector3 newPosition = target.position + offset;

            newPosition.x = Mathf.Clamp(newPosition.x, min.x, max.x);
            newPosition.y = Mathf.Clamp(newPosition.y, min.y, max.y);
            newPosition.z = Mathf.Clamp(newPosition.z, min.z, max.z);

            // At smoothing 5000 the lerp factor exceeds 1 at normal frame times (5000 * 0.016 =
            // 80). Lerp clamps it, so the camera lands exactly on the goal.
            transform.position = Vector3.Lerp(transform.position, newPosition, smoothing * Time.deltaTime);

            if (shake > 0)
            {
                // The jitter is added after the follow step, so the next frame's lerp pulls the
                // camera back.
                transform.localPosition += Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shake = 0f;
            }
        }
    }
}
