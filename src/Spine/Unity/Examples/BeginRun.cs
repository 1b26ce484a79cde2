/*
 * Player movement states: each Execute gets the controller and frame time and returns the next
 * state, a new instance of itself when nothing changes. Control runs from waiting to run, running,
 * a one-frame jump start, rising, falling and landing back to waiting. States share the
 * controller's velocity, timers, jump count and animation name; the count caps air jumps at
 * MaxNumberOfJumps and is cleared while landing.
 */
using UnityEngine;

namespace Spine.Unity.Examples
{
    /// <summary>
    /// Jump press is checked first and needs no ground; forward input (x &gt; 0) on the ground sets
    /// x velocity to runSpeed and starts running.
    /// </summary>
    public class BeginRun : IControllerState
    {
        public IControllerState Execute(BasicPlatformerController basicPlatformController, float dt)
        {
            if (Input.GetButtonDown(basicPlatformController.JumpButton))
            {
                return new BeginJumpState();
            }
            basicPlatformController.skeletonAnimation.AnimationName = basicPlatformController.runName;

            if (basicPlatformController.input.x > 0 && basicPlatformController.controller.isGrounded)
            {
                basicPlatformController.velocity.x = basicPlatformController.runSpeed;
                return new RunningState();
            }
            return new BeginRun();
        }
    }

    /// <summary>
    /// Changes no velocity itself, emits one landing particle each frame, and allows a jump only
    /// while grounded.
    /// </summary>
    class RunningState : IControllerState
    {

        public IControllerState Execute(BasicPlatformerController basicPlatformController, float dt)
        {
            if (Input.GetButtonDown(basicPlatformController.JumpButton) && basicPlatformController.controller.isGrounded)
            {
                return new BeginJumpState();
            }
            basicPlatformController.landParticles.Emit(1);
            return new RunningState();
        }
    }

    class BeginJumpState : IControllerState
    {

        public IControllerState Execute(BasicPlatformerController basicPlatformController, float dt)
        {
            basicPlatformController.jumpAudioSource.Play();
            if (basicPlatformController.velocity.y < 0) basicPlatformController.velocity.y = 0;
            basicPlatformController.velocity.y = basicPlatformController.jumpSpeed;
            // Boost stacks per jump until BeginRun resets x: runSpeed 6 and forwardBoost 2 give 8
            // after one jump, 10 after an air jump.
            basicPlatformController.velocity.x += basicPlatformController.forwardBoost;
            basicPlatformController.jumpEndTime = Time.time + basicPlatformController.jumpDuration;
            // velocity.y was just set to jumpSpeed, so fallName is used only if jumpSpeed is not
            // positive.
            basicPlatformController.skeletonAnimation.AnimationName = basicPlatformController.velocity.y > 0 ? basicPlatformController.jumpName : basicPlatformController.fallName;
            basicPlatformController.OnJumpStart.Invoke();
            basicPlatformController.CurrentNumberOfJumps += 1;

            // A roll in 1 to 50 leaves remainder below 1 only near 1 or from 49 up, about 2 in 49,
            // playing barking2 once on track 1.
            if (Random.Range(1f, 50f) % 49f < 1)
                basicPlatformController.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "barking2", false);
            return new JumpingState();
        }
    }

    /// <summary>
    /// Ground contact goes straight to landing; otherwise rising ends when jumpEndTime passes, the
    /// button is released or y velocity turns negative.
    /// </summary>
    class JumpingState : IControllerState
    {

        public IControllerState Execute(BasicPlatformerController basicPlatformController, float dt)
        {
            if (basicPlatformController.controller.isGrounded)
            {
                basicPlatformController.skeletonAnimation.AnimationName = basicPlatformController.landingAnimation;
                basicPlatformController.landingStopTime = Time.time + basicPlatformController.forceCrouchDuration;
                basicPlatformController.landingAudioSource.Play();
                basicPlatformController.OnLandingStart.Invoke();
                return new LandingState();
            }
            if (Time.time > basicPlatformController.jumpEndTime || Input.GetButtonUp(basicPlatformController.JumpButton) || basicPlatformController.velocity.y < 0f)
            {
                return new FallingState();
            }
            
            return new JumpingState();
        }
    }

    class FallingState : IControllerState
    {

        public IControllerState Execute(BasicPlatformerController basicPlatformController, float dt)
        {
            // With MaxNumberOfJumps 2 the first jump leaves the count at 1, so one air jump is
            // allowed, then the count 2 blocks more.
            if (Input.GetButtonDown(basicPlatformController.JumpButton) && basicPlatformController.CurrentNumberOfJumps < basicPlatformController.MaxNumberOfJumps)
            {
                return new BeginJumpState();
            }
            
            if (basicPlatformController.velocity.y > 0)
            {
                // Leftover upward speed is bled off: y 8, jumpInterruptFactor 40 and dt 0.02 lower
                // it by 0.8 to 7.2.
                basicPlatformController.velocity.y = Mathf.MoveTowards(basicPlatformController.velocity.y, 0, dt * basicPlatformController.jumpInterruptFactor);
            }

            if (basicPlatformController.controller.isGrounded)
            {
                // A press reaches here only when the air-jump limit blocked it above, so a press
                // on the landing frame still jumps.
                if (Input.GetButtonDown(basicPlatformController.JumpButton) && basicPlatformController.controller.isGrounded)
                {
                    return new BeginJumpState();
                }
                basicPlatformController.skeletonAnimation.AnimationName = basicPlatformController.landingAnimation;
                basicPlatformController.landingStopTime = Time.time + basicPlatformController.forceCrouchDuration;
                basicPlatformController.landingAudioSource.Play();
                basicPlatformController.OnLandingStart.Invoke();
                return new LandingState();
            }
            return new FallingState();
        }
    }


    /// <summary>
    /// A jump press leaves landing at once; otherwise the count is cleared every frame, and running
    /// resumes once grounded past forceCrouchDuration.
    /// </summary>
    class LandingState : IControllerState
    {
        public IControllerState Execute(BasicPlatformerController basicPlatformController, float dt)
        {
            if (Input.GetButtonDown(basicPlatformController.JumpButton))
            {
                return new BeginJumpState();
            }

            basicPlatformController.CurrentNumberOfJumps = 0;
            if (basicPlatformController.controller.isGrounded && Time.time > basicPlatformController.landingStopTime)
            {
                basicPlatformController.OnLandingEnding.Invoke();
                basicPlatformController.skeletonAnimation.AnimationName = basicPlatformController.runName;
                return new BeginRun();
            }
            return new LandingState();
        }
    }
}
