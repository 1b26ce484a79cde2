/*
 * Plays the dog runner scene and checks the dog's run, jumps, crashes, star pickups, record events
 * and pause menu by reading components, counters and the engine log. Each test starts with
 * TestGame.Load or TestGame.Play. It then advances simulated time with TestGame.Run or
 * Engine.Frame and holds input with Input.Set, so each assertion sees the state after exactly that
 * much play. Listeners are attached right after loading and before any run, so the counters see
 * every event from the start. The Dog property calls TestGame.Get on every use rather than keeping
 * a reference.
 */
using Spine.Unity;
using Spine.Unity.Examples;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DogTests
{
    static BasicPlatformerController Dog => TestGame.Get<BasicPlatformerController>("Dog");

    /// <summary>
    /// Puts a copy of the prefab on the dog's line, `ahead` units further along x: with the dog at
    /// x 10 and ahead 3 it lands at x 13, same y and z.
    /// </summary>
    static void Place(GameObject prefab, float ahead) =>
        Object.Instantiate(prefab, Dog.transform.position + new Vector3(ahead, 0, 0), Quaternion.identity);

    [Fact]
    public void TheDogRunsByItselfJumpsOnJumpAndLandsBackIntoTheRunWithTheCameraFollowing()
    {
        TestGame.Load("ProcGen Level");
        int jumps = 0, landings = 0, landingEnds = 0;
        Dog.OnJumpStart.AddListener(() => jumps++);
        Dog.OnLandingStart.AddListener(() => landings++);
        Dog.OnLandingEnding.AddListener(() => landingEnds++);
        // One second with no input at all must carry the dog past x 5, so running needs no key.
        TestGame.Run(1);
        Assert.True(Dog.transform.position.x > 5);

        // Jump is held for 0.2 s, long enough for the dog to leave the ground and switch to the
        // jump animation.
        Input.Set("Jump", true);
        TestGame.Run(0.2f);
        Assert.False(Dog.controller.isGrounded);
        Assert.Equal("jump", Dog.skeletonAnimation.AnimationName);

        Input.Set("Jump", false);
        // Steps single frames until the first landing event, but at most 120, so a dog that never
        // lands fails the asserts below instead of looping forever.
        for (var i = 0; i < 120 && landings == 0; i++)
        {
            Engine.Frame();
        }
        // A quarter second after the landing starts, its sound must already have finished.
        TestGame.Run(0.25f);
        Assert.False(Dog.landingAudioSource.isPlaying);
        TestGame.Run(1);
        Assert.True(Dog.controller.isGrounded);
        Assert.Equal("run", Dog.skeletonAnimation.AnimationName);
        // One jump must give exactly one jump start, one landing start and one landing end.
        Assert.Equal((1, 1, 1), (jumps, landings, landingEnds));
        // The camera keeps 5 units ahead of the dog in x, compared to one decimal place.
        Assert.Equal(Dog.transform.position.x + 5, Camera.main.transform.position.x, 1);

        var camera = Camera.main.GetComponent<ConstrainedCamera>();
        // A shake of 0.2 must die out to exactly zero within half a second.
        camera.shake = 0.2f;
        TestGame.Run(0.5f);
        Assert.Equal(0f, camera.shake);
    }

    [Fact]
    public void ASecondJumpInTheAirWorksButNotAThird()
    {
        TestGame.Load("ProcGen Level");
        var jumps = 0;
        Dog.OnJumpStart.AddListener(() => jumps++);
        TestGame.Run(0.5f);
        // Three press and release cycles of 0.1 s each; the third press comes while the dog is
        // still in the air, so only two jumps count, both in the listener and in
        // CurrentNumberOfJumps.
        for (var i = 0; i < 3; i++)
        {
            Input.Set("Jump", true);
            TestGame.Run(0.1f);
            Input.Set("Jump", false);
            TestGame.Run(0.1f);
        }

        Assert.Equal(2, Dog.CurrentNumberOfJumps);
        Assert.Equal(2, jumps);
    }

    [Fact]
    public void RunningIntoAnObstacleThrowsTheRagdollStopsTheDogAndTheGuiMakesWayForTheHighScore()
    {
        TestGame.Load("ProcGen Level");
        TestGame.Run(2);
        // Two seconds in, the first obstacle of the list is put 3 ahead, and one more second is
        // enough to run into it.
        Place(Scenes.Obstacles.Obstacles[0].ObstaclePrefab, 3);
        TestGame.Run(1);

        var camera = Camera.main.GetComponent<ConstrainedCamera>();
        // The crash turns off the dog's script, its controller and the camera together, and clears
        // the camera's target.
        Assert.False(Dog.enabled || Dog.controller.enabled || camera.enabled);
        Assert.Null(camera.target);
        Assert.Equal("dizzy", Dog.skeletonAnimation.AnimationName);
        // The ragdoll's root is thrown forward at about 16 along x, to one decimal place.
        Assert.Equal(16f, Dog.GetComponent<SkeletonRagdoll>().RootRigidbody.velocity.x, 1);
        Assert.True(Engine.Find("High Score View").activeSelf);
        // The star counter is moved up past y 490, out of the way of the high score view.
        Assert.True(TestGame.Get<RectTransform>("Star Counter").anchoredPosition.y > 490);
    }

    [Fact]
    public void AKegExplodesAndThrowsHarderWhileGroundOnlyStopsTheDog()
    {
        TestGame.Load("ProcGen Level");
        TestGame.Run(1);
        // Ground placed 12 ahead must not stop the dog: after two seconds running onto it the dog
        // is still enabled.
        Place(Scenes.Ground.Prefabs[0], 12);
        TestGame.Run(2);
        Assert.True(Dog.enabled);

        // That ground copy is removed before the keg, the second obstacle, is placed 3 ahead, so
        // the dog meets only the keg.
        Object.Destroy(Engine.Find("Ground(Clone)"));
        Place(Scenes.Obstacles.Obstacles[1].ObstaclePrefab, 3);
        TestGame.Run(0.5f);

        var keg = Engine.Find("Powder Keg(Clone)");
        Assert.False(keg.GetComponent<MeshRenderer>().enabled || keg.GetComponent<BoxCollider>().enabled);
        Assert.True(keg.GetComponent<PowderKeg>().ExplosionParticleSystem.isPlaying);
        Assert.Contains("particles Fuse stop", TestGame.Log.ToString());
        Assert.Contains("sound explosion", TestGame.Log.ToString());
        // The keg throws the ragdoll at about 60, against about 16 for the plain obstacle above.
        Assert.Equal(60f, Dog.GetComponent<SkeletonRagdoll>().RootRigidbody.velocity.x, 1);
    }

    [Fact]
    public void TouchingAStarCountsItAndTheStarGoesOnlyOnceBothItsSoundAndParticlesEnd()
    {
        TestGame.Load("ProcGen Level");
        TestGame.Run(0.5f);
        // The star comes from PoolManager so that the release and respawn below can check the same
        // object is reused.
        var star = PoolManager.SpawnObject(Scenes.Stars.Reward, Dog.transform.position + new Vector3(2, 0, 0), Quaternion.identity);
        TestGame.Run(0.5f);

        Assert.Equal(1, Scenes.Stats.TotalNumberOfStars);
        Assert.Equal("1", TestGame.Get<Text>("Star Counter").text);
        // After the pickup the star is hidden and its sound has stopped, yet the object stays
        // active.
        Assert.False(star.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("particles Sparkle Burst(Clone) play", TestGame.Log.ToString());
        Assert.False(star.GetComponent<AudioSource>().isPlaying);
        Assert.True(star.activeSelf);

        // Moving the star back onto the dog must not count it again; within 0.3 s the object is
        // deactivated.
        star.transform.position = Dog.transform.position + new Vector3(1, 0, 0);
        TestGame.Run(0.3f);
        Assert.Equal(1, Scenes.Stats.TotalNumberOfStars);
        Assert.False(star.activeSelf);
        // Released and spawned again, the pool hands out the same object, with its sprite shown
        // again.
        PoolManager.ReleaseObject(star);
        Assert.Same(star, PoolManager.SpawnObject(Scenes.Stars.Reward));
        Assert.True(star.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void TheResultsCountTheStarsUpOneByOne()
    {
        // The callback given to Load sets two stars, so the results count up to 2.
        TestGame.Load("ProcGen Level", () => Scenes.Stats.TotalNumberOfStars = 2);
        // The coroutine is started on the scene loader's instance; 3.5 s covers counting both
        // stars.
        AsynchronousSceneLoader.Instance.StartCoroutine(Scenes.Results.ShowModalAndCountStars());
        TestGame.Run(3.5f);

        // (.|\n) matches across log lines, so the pattern demands 0 / 2 first, then a count sound
        // and a sparkle burst, then 1 / 2 and 2 / 2 in that order.
        Assert.Matches("Star Count: 0 / 2(.|\n)*sound count(.|\n)*particles Sparkle Burst\\(Clone\\) play(.|\n)*Star Count: 1 / 2(.|\n)*Star Count: 2 / 2", TestGame.Log.ToString());
    }

    [Fact]
    public void PassingTheHighScoreRaisesEachRecordEventOnceAndCelebrates()
    {
        // With a high score of 40, three seconds bring the dog near the record and three more take
        // it past.
        TestGame.Load("ProcGen Level", () => Scenes.Stats.HighScore = 40);
        var gameManager = TestGame.Get<GameManager>("Game Manager");
        int near = 0, broken = 0;
        gameManager.OnRecordAboutToBeBroken.AddListener(() => near++);
        gameManager.OnRecordBroken.AddListener(() => broken++);
        TestGame.Run(3);
        // The near event fires once and broken not yet; after the next run each has fired exactly
        // once.
        Assert.Equal((1, 0), (near, broken));

        TestGame.Run(3);
        Assert.Equal((1, 1), (near, broken));
        // The record also turns the meters text to a green of 0.8, fires 20 confetti particles and
        // plays a fanfare.
        Assert.Equal(0.8f, TestGame.Get<Text>("Meters").color.g);
        Assert.Equal(20, TestGame.Get<ParticleSystem>("Record Confetti").particleCount);
        Assert.Contains("sound fanfare", TestGame.Log.ToString());
    }

    [Fact]
    public void HomePausesTheGameAndTheSettingsButtonsApplyUntilResumed()
    {
        var pitch = 0f;
        // Each script line is a time and an action: a tap on Home at 0.5 s, then clicks on the
        // three settings buttons at 1 to 1.2 s, all inside two seconds.
        TestGame.Play("ProcGen Level", 2, "0.5 tap Home\n1 click Low Graphics Button\n1.1 click Mute Sound Button\n1.2 click Mute Music Button");
        Scenes.Mixer.GetFloat("Music Pitch", out pitch);

        // Paused means time scale 0, the dog disabled, the settings view shown and the star
        // counter hidden.
        Assert.Equal((0f, false, true, false), (Time.timeScale, Dog.enabled, Engine.Find("Settings View").activeSelf, Engine.Find("Star Counter").activeSelf));
        Assert.Equal(0f, Camera.main.GetComponent<ConstrainedCamera>().shakeAmount);
        // Low graphics cuts the width to 1280 and camera shake to 0; muting sets both exposed
        // mixer parameters to -200.
        Assert.Equal((1280, -200f, -200f), (Screen.width, Scenes.Mixer.Parameters["MyExposedParam"], Scenes.Mixer.Parameters["MyExposedParam 1"]));
        Assert.Equal(1.1f, pitch, 3);

        // The four opposite buttons are invoked directly, without running frames, and must restore
        // time, width 1920 and parameters 0 and -17 at once.
        foreach (var button in new[] { "Resume Button", "High Graphics Button", "Unmute Sound Button", "Unmute Music Button" })
        {
            TestGame.Get<Button>(button).onClick.Invoke();
        }
        Assert.Equal((1f, true, false, true), (Time.timeScale, Dog.enabled, Engine.Find("Settings View").activeSelf, Engine.Find("Star Counter").activeSelf));
        Assert.Equal((1920, 0f, -17f), (Screen.width, Scenes.Mixer.Parameters["MyExposedParam"], Scenes.Mixer.Parameters["MyExposedParam 1"]));
    }
}
