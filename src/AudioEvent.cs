/*
 * An abstract ScriptableObject base whose subclasses each implement a parameterless Play.
 */
using UnityEngine;

public abstract class AudioEvent : ScriptableObject
{
    public abstract void Play();
}
