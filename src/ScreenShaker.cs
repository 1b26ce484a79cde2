/*
 * Caches the Camera on the same object and exposes shake, shakeAmount and decreaseFactor for
 * tuning.
 */
using UnityEngine;

public class ScreenShaker : MonoBehaviour
{
    private Camera _camera;

    public float shake;

    public float shakeAmount = 0.7f;

    public float decreaseFactor = 1.0f;

    public void Awake()
    {
        _camera = GetComponent<Camera>();
    }


    public void LateUpdate()
    {
    }
}
