/*
 * Trigger makes the keg explode: fuse stops, explosion effect and sound play, mesh and collider
 * turn off. OnEnable turns them back on for reuse.
 */
using UnityEngine;

public class PowderKeg : MonoBehaviour
{

    public ParticleSystem ExplosionParticleSystem;
    public ParticleSystem FuseParticleSystem;

    public void OnEnable()
    {
        GetComponent<MeshRenderer>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Trigger()
    {
        FuseParticleSystem.Stop();
        ExplosionParticleSystem.Play();
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<AudioSource>().Play();
    }
}
