using UnityEngine;
using UnityEngine.Events;

namespace Spine.Unity.Examples
{
    /// <summary>
    /// The dog's controller. It runs by itself and the Jump button is its only control; each frame
    /// the current state runs, then gravity applies and the character controller moves.
    /// </summary>
    public class BasicPlatformerController : MonoBehaviour
    {
        [Header("Controls")]
        public string JumpButton = "Jump";
        public Vector2 input;

        [Header("Moving")]
        public CharacterController controller;
        public Vector3 velocity;
        public float runSpeed = 8f;
        public float gravity = -40f;

        [Header("Jumping")]
        public float jumpSpeed = 12f;
        public float forwardBoost;
        public float jumpDuration = 0.5f;
        public float jumpEndTime;
        public float jumpInterruptFactor = 30f;
        public float forceCrouchDuration = 0.1f;
        public float landingStopTime;
        public int CurrentNumberOfJumps;
        public int MaxNumberOfJumps = 2;

        [Header("Animation")]
        public SkeletonAnimation skeletonAnimation;
        public string runName = "run";
        public string jumpName = "jump";
        public string fallName = "fall";
        public string landingAnimation = "landing";

        [Header("Effects")]
        public ParticleSystem landParticles;
        public AudioSource jumpAudioSource;
        public AudioSource landingAudioSource;
        public UnityEvent OnJumpStart;
        public UnityEvent OnLandingStart;
        public UnityEvent OnLandingEnding;

        private IControllerState _controllerState = new BeginRun();

        void Update()
        {
            var dt = Time.deltaTime;
            input.x = 1f;

            _controllerState = _controllerState.Execute(this, dt);

            velocity.y += gravity * dt;
            controller.Move(velocity * dt);

            // Standing on the ground, the fall speed does not build up.
            if (controller.isGrounded && velocity.y < 0)
            {
                velocity.y = 0;
            }
        }
    }
}
