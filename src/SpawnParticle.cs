/*
 * Creates the particle system at a point with no rotation, destroys it after five times its
 * duration (10 s for 2 s), and yields one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Particles/Spawn a new particle")]
public class SpawnParticle : ScriptableObject
{
    public ParticleSystem ParticleSystem;

    public IEnumerator SpawnParticleSystem(Vector3 position)
    {
        var particleSystem = Instantiate(ParticleSystem, position, Quaternion.identity);
        Destroy(particleSystem.gameObject, particleSystem.main.duration * 5);

        yield return null;
    }
}
