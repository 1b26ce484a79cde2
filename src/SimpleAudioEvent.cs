/*
 * Plays one random clip through the main camera's AudioSource, with volume and pitch drawn from
 * their ranges. With no clips it returns before changing the source. Reassigning the shared source
 * cuts off whatever it was playing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Audio Events/Simple")]
public class SimpleAudioEvent : AudioEvent
{
    public AudioClip[] clips;
    public RangedFloat volume;
    [MinMaxRange(0, 2)]
    public RangedFloat pitch;

    public override void Play()
    {
        var source = Camera.main.GetComponent<AudioSource>();

        if (clips.Length == 0)
        {
            return;
        }

        source.clip = clips[Random.Range(0, clips.Length)];
        source.volume = Random.Range(volume.minValue, volume.maxValue);
        source.pitch = Random.Range(pitch.minValue, pitch.maxValue);

        source.Play();
    }
}
