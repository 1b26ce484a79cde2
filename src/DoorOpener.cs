/*
 * Floor button that opens its Door when the player drops onto it, sinking by LerpDownTo and
 * playing both sounds; OnEnable resets it to ground level below this object.
 */
using UnityEngine;

public class DoorOpener : MonoBehaviour
{
    public Door Door;
    public GameObject Button;
    public AudioSource ButtonPressAudioSource;
    public AudioSource DoorSlideAudioSource;
    private readonly float _doorStartPosition;

    public float LerpDownTo = 0.4f;

    private void OnEnable()
    {
        Button.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            var characterController = other.GetComponent<CharacterController>();
            // Only a downward-moving player counts, so walking or rising through the trigger does
            // nothing.
            if (characterController.velocity.y < 0)
            {
                Door.Show();
                Button.transform.position -= new Vector3(0, LerpDownTo, 0);
                ButtonPressAudioSource.Play();
                DoorSlideAudioSource.Play();
            }
        }
    }
}
