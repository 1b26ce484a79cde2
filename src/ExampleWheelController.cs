using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;

    // Rotate the motion vector texture procedurally to get the motion blur effect
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised well above Unity's default angular velocity cap so the wheel can spin fast enough
        // for the blur to show.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Up gives negative x torque and down gives positive. With neither key held, no torque
            // is added and the wheel keeps its spin.
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Rotate the motion vector texture based on the rolling speed (clamped to =/- 25% motion blur)
        float speed = -m_Rigidbody.angularVelocity.x / 100f;
        // An angular velocity x of -40 gives speed 0.4, which is clamped to 0.25.
        if (motionVectorRenderer) motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(speed, -0.25f, 0.25f));
    }

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
