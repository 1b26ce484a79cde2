/*
 * Checks helpers one at a time: the leaderboard and achievement wrapper, saving stats to JSON, the
 * level list, the post-processing material factory, air obstacle spawning, the star pickup effect
 * and particle clean-up. Most tests load a scene only to reach its objects, then call the helper
 * directly and compare its result, object state or the engine log.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void TheHighScoreButtonSignsInFirstAndShowsTheBoardWithTheScoresReportedOnceSignedIn()
    {
        // Setting Social.Active to null makes the next read create a fresh default platform, and a
        // random leaderboard id gives this test a board of its own.
        Social.Active = null;
        GameConstants.LeaderboardId = "board " + Guid.NewGuid();
        TestGame.Load("ProcGen Level");
        long[] scores = null;
        // Before sign-in, both the score query and the report of 500 must come to nothing, so
        // scores stays null.
        GooglePlayManager.GetUserScore(d => scores = d.Scores);
        GooglePlayManager.AddScoreToLeaderBoard(500);
        Assert.Null(scores);

        var button = TestGame.Get<Button>("High Score Button");
        // The first click signs in; 120 is then reported, an achievement is advanced, and the
        // second click shows the board.
        button.onClick.Invoke();
        Assert.True(Social.localUser.authenticated);
        GooglePlayManager.AddScoreToLeaderBoard(120);
        GooglePlayManager.AddAchievementProgress("first_run");
        button.onClick.Invoke();
        GooglePlayManager.GetUserScore(d => scores = d.Scores);

        // Only the 120 sent after sign-in is on the board; the 500 from before is not kept.
        Assert.Equal(new long[] { 120 }, scores);
        Assert.Matches("signed in(.|\n)*leaderboard shown(.|\n)*achievement first_run: 1(.|\n)*leaderboard shown\n.*best 120", TestGame.Log.ToString());
    }

    [Fact]
    public void SavingWritesTheStatsAsJsonOverTheOldFile()
    {
        TestGame.Load("Loading");
        // A new empty folder is used as data path, so after the two saves it holds a single file,
        // which must have the second save's 7 stars.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        FileWriter.Save(Scenes.Stats);
        Scenes.Stats.StarsCollected = 7;
        FileWriter.Save(Scenes.Stats);

        var json = File.ReadAllText(Directory.GetFiles(Application.persistentDataPath).Single());
        Assert.StartsWith("{\"HalloweenMode\":false,\"TotalNumberOfStars\":0,\"StarsCollected\":7,\"HighScore\":300,", json);
        Assert.Contains("\"UnlockedDogs\":[\"spitz\",\"husky\"]", json);
        // The saved JSON also appears word for word in the log.
        Assert.Contains(json, TestGame.Log.ToString());
    }

    [Fact]
    public void TheNextLevelStepsThroughTheListAndWrapsToTheFirst()
    {
        var state = ScriptableObject.CreateInstance<LevelState>();
        state.LevelList.AddRange(new[] { "a", "b" });
        // An unknown current level starts from the first entry: steps go a, b, then wrap to a, and
        // the current level follows the last step.
        state.CurrentLevel = "unknown";

        Assert.Equal(new[] { "a", "b", "a" }, new[] { state.GetNextLevel(), state.GetNextLevel(), state.GetNextLevel() });
        Assert.Equal("a", state.GetCurrentLevel());
    }

    [Fact]
    public void TheMaterialFactoryMakesOneMaterialPerShaderAndDisposesThemAll()
    {
        var factory = new MaterialFactory();
        // The shader is created under that name before the factory is asked for its material.
        new Shader("Hidden/Post FX/Grain");
        var material = factory.Get("Hidden/Post FX/Grain");

        Assert.Equal("PostFX - Grain", material.name);
        Assert.Same(material, factory.Get("Hidden/Post FX/Grain"));
        // A missing shader throws on every request, not just the first.
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        // Dispose destroys the cached material, which then compares equal to null, and empties the
        // cache, so the next Get builds a new one.
        factory.Dispose();
        Assert.True(material == null);
        Assert.NotSame(material, factory.Get("Hidden/Post FX/Grain"));
    }

    [Fact]
    public void AirObstaclesComeAheadAtARandomHeightWithAStarOnlyOnceThePlayerIsNear()
    {
        TestGame.Load("Loading");
        var spawner = Scenes.AirObstacles;
        spawner.SpawnXPosition = 100;
        // Next spawn at 100: a player at 50 is too far away to trigger a spawn, one at 90 is near
        // enough.
        spawner.Spawn(new Vector3(50, 0, 0));
        Assert.Equal(100f, spawner.SpawnXPosition);

        spawner.Spawn(new Vector3(90, 0, 0));
        var crate = Engine.Find("Crate(Clone)").transform.position;
        Assert.Equal(crate.x, spawner.SpawnXPosition);
        // The crate goes 15 to 30 past the old spawn point at a height of 2.5 to 4, the spawn
        // point moves to it, and a star sits 2.2 above it.
        Assert.InRange(crate.x, 115f, 130f);
        Assert.InRange(crate.y, 2.5f, 4f);
        Assert.Equal(crate.y + 2.2f, Engine.Find("Star(Clone)").transform.position.y, 3);
    }

    [Fact]
    public void AStarPickupPlaysThePlayersStarEffectWithOneParticlePerStarOrThrowsWithoutIt()
    {
        TestGame.Load("ProcGen Level");
        Scenes.StarPickup.AddStar(Engine.Find("Dog"));

        var effect = TestGame.Get<ParticleSystem>("Star Sparkles");
        Assert.Equal((40, true), (effect.maxParticles, effect.isPlaying));
        // An object without the star effect makes AddStar throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => Scenes.StarPickup.AddStar(Engine.Find("Game Manager")));
    }

    [Fact]
    public void SpawnedParticlesAreACopyAtThePositionDestroyedAfterFiveTimesTheirDuration()
    {
        TestGame.Load("Loading");
        AsynchronousSceneLoader.Instance.StartCoroutine(Scenes.Sparkles.SpawnParticleSystem(new Vector3(1, 2, 3)));
        // The copy already exists right after StartCoroutine, before any frame runs.
        var copy = Engine.Find("Sparkle Burst(Clone)");

        Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
        Assert.True(copy.GetComponent<ParticleSystem>().isPlaying);
        // Still alive at 2.4 s and gone by 2.6 s: five times a duration of 0.5 s is 2.5 s, between
        // the two checks.
        TestGame.Run(2.4f);
        Assert.True(copy != null);
        TestGame.Run(0.2f);
        Assert.True(copy == null);
    }
}
