/*
 * Turns the player into a ragdoll on a crash. Awake caches the controller, animation and ragdoll
 * components on this object and the follow script on the main camera, so ActivateRagdoll must come
 * after it. ActivateRagdoll stops movement and camera tracking, plays the dizzy animation and
 * crash sound, applies the ragdoll, pushes its root body with the given force and fires the
 * game-over event.
 */
using UnityEngine;
using Spine.Unity;
using Spine.Unity.Examples;
using Spine.Unity.Modules;

public class RagdollActivator : MonoBehaviour
{
	public GameManager GameManager;
	public LevelStats LevelStats;
	BasicPlatformerController _basicPlatformController;
	CharacterController _characterController;
	ConstrainedCamera _constrainedCamera;
	SkeletonAnimation _skeletonAnimation;
	SkeletonRagdoll _skeletonRagdoll;
	public AudioSource CrashAudioSource;
	public Vector3 CrashExplosionForce;

	public void Awake ()
	{
		_basicPlatformController = GetComponent<BasicPlatformerController>();
		_constrainedCamera = Camera.main.GetComponent<ConstrainedCamera>();
		_skeletonAnimation = GetComponent<SkeletonAnimation>();
		_skeletonRagdoll = GetComponent<SkeletonRagdoll>();
		_characterController = GetComponent<CharacterController>();
	}

	public void ActivateRagdoll(Vector3 explosionForce)
	{
		_characterController.enabled = false;
		_constrainedCamera.target = null;
		_skeletonAnimation.AnimationName = "dizzy";
		CrashAudioSource.Play();
		_constrainedCamera.enabled = false;
		_basicPlatformController.enabled = false;
		_skeletonRagdoll.Apply();
		_skeletonRagdoll.RootRigidbody.AddForce(explosionForce);
		GameManager.OnGameOver.Invoke();
	}
}
