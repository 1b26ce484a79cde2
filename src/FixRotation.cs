/*
 * Every frame, resets this object's world rotation, and that of the Transform cached in Awake, to
 * identity, so both stay upright whatever their parents do.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class FixRotation : MonoBehaviour
{
    private Transform childTransform;

    public void Awake()
    {
        childTransform = this.GetComponentInChildren<Transform>();
    }

    void Update()
    {
        var targetRotation = Quaternion.Euler(Vector3.zero);
        this.transform.rotation = targetRotation;
        this.childTransform.rotation = targetRotation;
    }
}
