/*
 * Picks one song at random from Songs in Awake and restarts the AudioSource with it. The int form
 * of Random.Range excludes Count, so every index from 0 to Count-1 can be chosen.
 */
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class Jukebox : MonoBehaviour
{
    public List<AudioClip> Songs;
    public AudioSource AudioSource;

    public void Awake()
    {
        AudioSource.clip = Songs[Random.Range(0, Songs.Count)];
        AudioSource.Stop();
        AudioSource.Play();
    }
}
