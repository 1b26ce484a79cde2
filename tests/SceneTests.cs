/*
 * Exercises single scenes frame by frame. Each test loads a scene with TestGame.Load, advances
 * time with TestGame.Run at 60 frames per second, raises Spine animation events by hand, and then
 * checks transforms, component states and the sound and cursor lines written to TestGame.Log.
 * Objects are looked up by name through Engine.Find, so renaming an object in a scene breaks these
 * tests.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TheIntroDropsTheBoardAndEachBarkDownShowsTheNextTitleUntilTheDogIdles()
    {
        TestGame.Load("Intro");
        // 0.25 seconds is 15 frames, so the board must still be mid-drop, strictly between 101 and
        // 499, and away from the final height of 100 checked later.
        TestGame.Run(0.25f);
        Assert.InRange(TestGame.Get<RectTransform>("Wooden Board").position.y, 101f, 499f);
        var dog = TestGame.Get<SkeletonAnimation>("Dog");

        dog.RaiseEvent("bark down");
        // A "wag" after the first "bark down" must not advance the titles: only Pom Text 1 is
        // active.
        dog.RaiseEvent("wag");
        Assert.Equal((true, false), (Engine.Find("Pom Text 1").activeSelf, Engine.Find("Pom Text 2").activeSelf));
        dog.RaiseEvent("bark down");
        dog.RaiseEvent("bark down");
        TestGame.Run(1);

        Assert.True(Engine.Find("Pom Text 2").activeSelf);
        Assert.Equal("idle", dog.AnimationName);
        // Splitting on "sound bark" yields one more piece than there are matches, so Length - 1
        // counts them; the three "bark down" events must produce exactly two barks.
        Assert.Equal(2, TestGame.Log.ToString().Split("sound bark").Length - 1);
        // The third argument is the decimal precision of the float comparison.
        Assert.Equal(100f, TestGame.Get<RectTransform>("Wooden Board").position.y, 3);
        Assert.InRange(Engine.Find("Plateau").transform.position.y, -9f, -2f);
    }

    [Fact]
    public void TheUnlockScreenShowsTheLastDogTweensEverythingInAndBarksOnEvents()
    {
        TestGame.Load("Unlocked Level");
        var dog = TestGame.Get<SkeletonAnimation>("Dog");
        TestGame.Run(0.1f);
        // After 6 frames the dog has the husky skin but its animation is still disabled.
        Assert.Equal(("skin husky", false), (dog.Skeleton.ToString(), dog.enabled));
        Assert.Equal(-600f, TestGame.Get<RectTransform>("Unlock Text").position.y);

        TestGame.Run(3);
        // After 180 more frames all three tweens must have ended exactly on their targets,
        // compared as one tuple.
        Assert.Equal((250f, 21f, -200f), (TestGame.Get<RectTransform>("New Dog Title").anchoredPosition.y, TestGame.Get<Light>("Spotlight").spotAngle, TestGame.Get<RectTransform>("Unlock Text").position.y));
        dog.RaiseEvent("jump");
        Assert.True(dog.enabled && dog.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheFirstMusicPlaysOnceAndStaysWhileALaterCopyStaysSilent()
    {
        TestGame.Load("Intro");
        var music = TestGame.Get<AudioSource>("Music");
        // Reloading Intro brings in a second Music object.
        SceneManager.LoadScene("Intro");
        TestGame.Run(0.1f);

        Assert.True(music != null && music.isPlaying);
        // Exactly one log line may mention the theme sound, so the later copy stays silent.
        Assert.Single(TestGame.Log.ToString().Split('\n'), l => l.Contains("sound theme"));
    }

    [Fact]
    public void TheJukeboxPlaysASongFromItsList()
    {
        TestGame.Load("ProcGen Level");
        var jukebox = TestGame.Get<Jukebox>("Level Music");

        Assert.Contains(jukebox.AudioSource.clip, jukebox.Songs);
        Assert.True(jukebox.AudioSource.isPlaying);
    }

    [Fact]
    public void SoundsPlayAtRandomVolumeAndPitchWithinTheirRangesAndAnEventWithoutClipsIsSilent()
    {
        TestGame.Load("Loading");
        var source = Camera.main.GetComponent<AudioSource>();
        // A freshly created event has no clips, so playing it must leave the camera's source
        // silent.
        ScriptableObject.CreateInstance<SimpleAudioEvent>().Play();
        Assert.False(source.isPlaying);

        Scenes.StarCountEvent.Play();
        Assert.True(source.isPlaying);
        Assert.InRange(source.volume, 0.8f, 1f);
        Assert.InRange(source.pitch, 0.9f, 1.1f);

        source.Stop();
        SoundPlayHelper.PlaySound(source);
        Assert.True(source.isPlaying);
        // PlaySound by itself allows a wider pitch range than the event.
        Assert.InRange(source.pitch, 0.8f, 1.2f);

        // Play is a coroutine, so it is started on the loader's MonoBehaviour. The spawned object
        // must be gone after 0.4 seconds (24 frames).
        AsynchronousSceneLoader.Instance.StartCoroutine(Scenes.AudioSpawner.Play(Scenes.StarCountEvent));
        var spawned = TestGame.Get<AudioSource>("Collapse audio");
        Assert.True(spawned.isPlaying);
        Assert.Contains(spawned.clip, Scenes.StarCountEvent.clips);
        TestGame.Run(0.4f);
        Assert.Null(Engine.Find("Collapse audio"));
    }

    [Fact]
    public void TheDoorOpensWhenTheDogLandsOnItsButtonButNotWhenItRunsOntoIt()
    {
        TestGame.Load("ProcGen Level");
        var door = Engine.Find("Door").transform;
        var plate = Engine.Find("Door Button Plate").transform;
        Assert.Equal(new Vector3(30, 0, 0), plate.position);
        TestGame.Run(4.5f);
        // The 270 frames here do not move the door from 1.
        Assert.Equal(1f, door.position.y);

        // Placing the dog 1.5 units above the plate at x = 30 lets it fall onto the plate instead
        // of running onto it.
        Engine.Find("Dog").transform.position = new Vector3(29.5f, 1.5f, 0);
        TestGame.Run(2);
        Assert.Equal(-0.4f, plate.position.y, 3);
        Assert.InRange(door.position.y, 3f, 3.1f);
        Assert.Contains("sound door slide", TestGame.Log.ToString());
    }

    [Fact]
    public void TheWheelSpinsWithTheArrowKeysWithItsBlurAndTheCursorAndTheBallFollow()
    {
        // The mouse moves to 960,540 and later to 100,100. UpArrow is held from 0.3 to 1.5 seconds
        // of the 2-second run.
        var log = TestGame.Play("Wheel", 2, "0.2 mouse 960 540\n0.3 press UpArrow\n1.5 release UpArrow\n1.6 mouse 100 100");

        Assert.True(TestGame.Get<Rigidbody>("Wheel").angularVelocity.x < -20);
        Assert.Equal(0.25f, TestGame.Get<MeshRenderer>("Motion Blur").material.GetFloat("_MotionAmount"));
        Assert.True(Quaternion.Angle(Quaternion.identity, Engine.Find("Hub Label").transform.rotation) < 0.01f);
        // The paw cursor must be logged before the default one, and the default cursor leaves
        // Cursor.texture null.
        Assert.Matches("cursor paw cursor(.|\n)*cursor default", log);
        Assert.Null(Cursor.texture);
        Assert.True(Engine.Find("Crusher Ball").transform.position.x < -3);
    }
}
