/*
 * Checks scene-to-scene flow in two ways: Play feeds timed input lines to the host and the
 * assertions read the returned log, while Load and Run step frames directly and inspect engine
 * state afterwards. The tests share static state, including Engine, TestGame.Log and
 * AsynchronousSceneLoader.Instance, so the assembly turns off parallel test runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneFlowTests
{
    [Fact]
    public void IntroTapGoesToStoreAndPlayLoadsTheLevelThroughTheLoadingScene()
    {
        // Each input line is "seconds action arguments"; this 3-second run taps Mouse0, clicks two
        // buttons and taps Escape at 2.5.
        var log = TestGame.Play("Intro", 3, "0.5 tap Mouse0\n1 click Halloween Button\n1.5 click Play Button\n2.5 tap Escape");

        // The (.|\n)* gaps let the pattern span log lines while still enforcing order, so Store
        // must be logged twice, before and after the Halloween click.
        Assert.Matches("scene loaded: Store(.|\n)*click Halloween(.|\n)*scene loaded: Store(.|\n)*scene loaded: Loading(.|\n)*scene loaded: ProcGen Level Halloween(.|\n)*application quits", log);
        Assert.True(Engine.QuitRequested);
        Assert.Equal("ProcGen Level Halloween", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheFirstLoaderStaysAcrossScenesAndTheStoresCopyDestroysItself()
    {
        TestGame.Load("Intro");
        var loader = AsynchronousSceneLoader.Instance;
        SceneManager.LoadScene("Store");
        // Run(0.1f) steps Math.Round(6) = 6 frames.
        TestGame.Run(0.1f);

        Assert.Same(loader, AsynchronousSceneLoader.Instance);
        Assert.True(loader != null);
        Assert.Equal(loader.gameObject, Engine.Find("Loader"));
    }

    [Fact]
    public void GameStartsWhenALevelSceneLoadsAndTheGuiSlidesIn()
    {
        TestGame.Load("ProcGen Level");
        TestGame.Run(1);

        Assert.InRange(TestGame.Get<RectTransform>("Star Counter").anchoredPosition.y, 299f, 301f);

        SceneManager.LoadScene("ProcGen Level");
        TestGame.Run(1);
        Assert.InRange(TestGame.Get<RectTransform>("Star Counter").anchoredPosition.y, 299f, 301f);
        Assert.DoesNotContain("error", TestGame.Log.ToString());
    }

    [Theory]
    [InlineData("Intro", "Store")]
    [InlineData("ProcGen Level", "ProcGen Level")]
    [InlineData("Unlocked Level", "Unlocked Level")]
    public void GKeyLoadsTheScenesScene(string scene, string loaded)
    {
        var log = TestGame.Play(scene, 1, "0.5 tap G");

        // Searching only from the first "[0.5" entry skips the scene's own initial load, which
        // would otherwise satisfy the ProcGen Level and Unlocked Level cases by itself.
        Assert.Contains("scene loaded: " + loaded, log.Substring(log.IndexOf("[0.5")));
    }
}
