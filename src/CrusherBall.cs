/*
 * Restarts at x 0 and z 0 each time it is enabled. It then rolls toward negative x at
 * MovementSpeed units per second while spinning RollSpeed degrees per second about z.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CrusherBall : MonoBehaviour
{
    [SerializeField]
    public float RollSpeed;
    public float MovementSpeed;

    public void OnEnable()
    {
        transform.position = new Vector3(0, transform.position.y, 0);
    }

    void Update()
    {
        transform.position += -Vector3.right * Time.deltaTime * MovementSpeed;
        transform.Rotate(0, 0, Time.deltaTime * RollSpeed);
    }
}
