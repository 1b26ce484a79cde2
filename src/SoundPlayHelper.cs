/*
 * Restarts a source at a random pitch between 0.8 and 1.2, so repeated plays vary.
 */
using System;
using UnityEngine;

public static class SoundPlayHelper {
    public static void PlaySound(AudioSource audioSource)
    {
        audioSource.Stop();
        audioSource.pitch = 1f + UnityEngine.Random.Range(-0.2f, 0.2f);
        audioSource.Play();
    }
}
