/*
 * Plays one random clip from a SimpleAudioEvent on a temporary GameObject routed to the first
 * mixer group matching "Reward pickup", waits until it stops, then destroys that object. Play is
 * an iterator, so nothing happens until a caller runs it through StartCoroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

// ReSharper disable once CheckNamespace
[CreateAssetMenu(menuName = "Audio Events/Audio event spawner")]
public class AudioEventSpawner : ScriptableObject
{
    public AudioMixer Mixer;

    public IEnumerator Play(SimpleAudioEvent audioEvent)
    {
        var audioPlayer = new GameObject("Collapse audio", typeof(AudioSource)).GetComponent<AudioSource>();
        // FindMatchingGroups returns an array, and taking element 0 needs at least one group to
        // match.
        audioPlayer.outputAudioMixerGroup = Mixer.FindMatchingGroups("Reward pickup")[0];
        audioPlayer.clip = audioEvent.clips[Random.Range(0, audioEvent.clips.Length)];

        audioPlayer.Play();
        while (audioPlayer.isPlaying)
        {
            yield return null;
        }

        Destroy(audioPlayer.gameObject);
    }
}
