/*
 * Collectible that scores once and hides after its effects end. Any collider entering its trigger
 * adds points, starts a spawned particle effect, hides the sprite, plays the pickup sound and
 * particles and switches to a waiting state. Update runs the current state each frame; waiting
 * deactivates the object once sound and particles have both stopped. OnEnable restores the sprite
 * and idle state so the object can be reused.
 */
using UnityEngine;
using UnityEngine.Events;

public class Pickup : MonoBehaviour
{
    [Header("Prefabs")]
    public SpawnParticle ParticleSpawner;

    public SpriteRenderer SpriteRenderer;
    public AudioSource PickupAudioSource;
    public ParticleSystem PickupParticleSystem;
    public LevelStats LevelStats;
    private bool PickedUp = false;
    public delegate void OnPickupEventHandler();
    private IPickupState _pickupState;

    public interface IPickupState
    {
        IPickupState Execute(Pickup context);
    }
    
    public class NotPickedUpState : IPickupState
    {
        public IPickupState Execute(Pickup context)
        {
            return new NotPickedUpState();
        }
    }
    public class WaitForEffectsState : IPickupState
    {
        public IPickupState Execute(Pickup context)
        {
            if (!context.PickupAudioSource.isPlaying && !context.PickupParticleSystem.isPlaying)
            {
                context.gameObject.SetActive(false);
            }

            return new WaitForEffectsState();
        }
    }

    public void OnEnable()
    {
        _pickupState = new NotPickedUpState();
        SpriteRenderer.enabled = true;
    }


    private void OnTriggerEnter(Collider other)
    {
        // Keeps a second contact during the effects from scoring again.
        if (_pickupState is WaitForEffectsState) return;
        LevelStats.AddPoints();
        StartCoroutine(ParticleSpawner.SpawnParticleSystem(gameObject.transform.position));
        _pickupState = new WaitForEffectsState();
        SpriteRenderer.enabled = false;
        PickupAudioSource.Play();
        PickupParticleSystem.Play();
    }

    public void Update()
    {
        _pickupState = _pickupState.Execute(this);
    }
}
