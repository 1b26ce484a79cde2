/*
 * Checks the procedural level: the spawner chain over a long run, the record statue, the object
 * pool, ground and obstacle placement, and the intermission state machine. Tests load a scene, may
 * change assets in the callback passed to Load, advance simulated time, and then read positions,
 * component state or log lines of the form "shown X(Clone)" and "hidden X(Clone)". Turning every
 * obstacle's collider into a trigger lets the dog pass obstacles, so long runs are not cut short
 * by a crash.
 */
using System.Linq;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void TheLevelRunsThroughTwoIntermissionsWithThePrizeAsTheNextObstacleAndTheStatue()
    {
        TestGame.Load("ProcGen Level", () => Scenes.Obstacles.Obstacles.ForEach(o => o.ObstaclePrefab.GetComponent<BoxCollider>().isTrigger = true));
        // After ten seconds the wheel's current prize must be the obstacle the spawner uses next,
        // and the wheel must be turned to that prize's angle within one degree.
        TestGame.Run(10);

        var wheel = TestGame.Get<PrizeWheel>("Prize Wheel");
        var prize = wheel.CurrentItem.GetComponent<SlotMachineItemInfo>();
        Assert.Same(prize.Obstacle, Scenes.Obstacles.GetCurrent);
        Assert.True(Quaternion.Angle(Quaternion.Euler(prize.Angle, 0, 0), wheel.transform.rotation) < 1);
        Assert.Contains("shown " + prize.Obstacle.ObstaclePrefab.name + "(Clone)", TestGame.Log.ToString());

        // 36 s in all must have sped up the run: run speed 9, animation 1.1 and music pitch 1.21,
        // which is 1.1 × 1.1.
        TestGame.Run(26);
        var log = TestGame.Log.ToString();
        Assert.Equal(9f, TestGame.Get<BasicPlatformerController>("Dog").runSpeed);
        Assert.Equal(1.1f, TestGame.Get<SkeletonAnimation>("Dog").timeScale, 3);
        Assert.Equal(1.21f, Scenes.Mixer.Parameters["Music Pitch"], 3);
        // (Pine|Oak) and (Crate|Powder Keg) accept either piece; each piece must be shown and
        // later hidden, so the spawner both places and removes it.
        foreach (var piece in new[] { "Intermission Ground", "Ground", "(Pine|Oak)", "Cloud", "Mountain", "(Crate|Powder Keg)", "Star" })
        {
            Assert.Matches($"shown {piece}\\(Clone\\)(.|\n)*hidden {piece}\\(Clone\\)", log);
        }
        Assert.Contains("shown Record Statue(Clone)", log);
    }

    [Fact]
    public void NoRecordStatueWithoutARecord()
    {
        // With a high score of 0 there is no record to mark, so no statue appears in the log.
        TestGame.Load("ProcGen Level", () => Scenes.Stats.HighScore = 0);
        TestGame.Run(1);

        Assert.DoesNotContain("Record Statue", TestGame.Log.ToString());
    }

    [Fact]
    public void PoolHandsOutFreeCopiesGrowsWhenAllAreUsedAndStartsAfreshWhenWarmedAgain()
    {
        TestGame.Load("Loading");
        var prefab = Engine.Asset("Box");
        // The pool is warmed with one copy, so the second spawn below must grow it: two distinct,
        // active objects.
        PoolManager.WarmPool(prefab, 1);

        var first = PoolManager.SpawnObject(prefab);
        var second = PoolManager.SpawnObject(prefab, new Vector3(3, 0, 0), Quaternion.identity);
        Assert.NotSame(first, second);
        Assert.True(first.activeSelf && second.activeSelf);
        Assert.Equal(3f, second.transform.position.x);

        // A released copy is deactivated and handed out again by the next spawn.
        PoolManager.ReleaseObject(first);
        Assert.False(first.activeSelf);
        Assert.Same(first, PoolManager.SpawnObject(prefab));

        // An object the pool never made is left as it is on release.
        var stranger = new GameObject("Stranger");
        PoolManager.ReleaseObject(stranger);
        Assert.True(stranger.activeSelf);

        // Both copies are destroyed and a frame passes; warming again must then give a working
        // pool rather than destroyed objects, and != null uses the Unity comparison that treats
        // destroyed objects as null.
        Object.Destroy(first);
        Object.Destroy(second);
        TestGame.Run(0.02f);
        PoolManager.WarmPool(prefab, 1);
        Assert.True(PoolManager.SpawnObject(prefab) != null);
    }

    [Fact]
    public void GroundIsLaidOnlyWithinReachOfThePlayerAndFromEveryPrefab()
    {
        TestGame.Load("Loading");
        var ground = Scenes.Ground;
        ground.SpawnXPosition = 100;

        // With the next spawn point at 100, a player at 79 is too far behind for ground to be
        // laid, so the point stays put.
        ground.Spawn(new Vector3(79, 0, 0));
        Assert.Equal(100f, ground.SpawnXPosition);

        // Each call puts the player exactly MetersAheadOfPlayer behind the spawn point; the 20
        // calls together must move it from 100 to 500 and use both ground prefabs.
        for (var i = 0; i < 20; i++)
        {
            ground.Spawn(new Vector3(ground.SpawnXPosition - ground.MetersAheadOfPlayer, 0, 0));
        }
        Assert.Equal(500f, ground.SpawnXPosition);
        Assert.Contains("shown Ground(Clone)", TestGame.Log.ToString());
        Assert.Contains("shown Ground Rocky(Clone)", TestGame.Log.ToString());
    }

    [Fact]
    public void IntermissionsGoFirstSecondDoneThenRegularAndAgainEvery250Metres()
    {
        TestGame.Load("ProcGen Level");
        var generator = TestGame.Get<LevelGenerator>("Game Manager");
        var player = generator.Player.transform;

        // The states are driven by hand: Execute returns the next state, going from first
        // intermission to second to done, and done stays done until the run has gone far enough.
        ISpawnState state = new ShowFirstIntermission();
        state = state.Execute(generator);
        Assert.IsType<ShowSecondIntermission>(state);
        state = state.Execute(generator);
        Assert.IsType<IntermissionDone>(state);
        Assert.IsType<IntermissionDone>(state.Execute(generator));

        var gameManager = TestGame.Get<GameManager>("Game Manager");
        player.position = new Vector3(20, 0.5f, 0);
        // The game manager's Update is called after each move so it sees the new position before
        // the next Execute.
        gameManager.Update();
        state = state.Execute(generator);
        Assert.IsType<RegularState>(state);
        Assert.IsType<RegularState>(state.Execute(generator));

        // At x 500, two 250-metre marks on, the regular state returns to the first intermission.
        player.position = new Vector3(500, 0.5f, 0);
        gameManager.Update();
        Assert.IsType<ShowFirstIntermission>(state.Execute(generator));
    }

    [Fact]
    public void ObstacleSpacingShrinksWithDistanceDownToAFifth()
    {
        TestGame.Load("ProcGen Level", () => Scenes.Obstacles.Obstacles.ForEach(o => o.ObstaclePrefab.GetComponent<BoxCollider>().isTrigger = true));
        TestGame.Run(10);
        Scenes.Obstacles.SetNext("Crate");
        // Moves the dog and the obstacle spawn point to x, runs a quarter second, then returns the
        // distances between neighbouring obstacles ahead of x in order; obstacles at 304, 311 and
        // 318 give gaps 7 and 7.
        float[] Gaps(float x)
        {
            Engine.Find("Dog").transform.position = new Vector3(x, 0.5f, 0);
            Scenes.Obstacles.SpawnXPosition = x;
            TestGame.Run(0.25f);
            var spawned = GameObject.FindGameObjectsWithTag("Obstacle").Select(o => o.transform.position.x).Where(p => p > x).OrderBy(p => p).ToArray();
            return spawned.Skip(1).Select((p, i) => p - spawned[i]).ToArray();
        }

        // Near x 300 the gaps lie between 3.5 and 10.5; near 900 they shrink to 1 to 3, and more
        // than four gaps are needed so the check cannot pass on an empty list.
        Assert.All(Gaps(300), gap => Assert.InRange(gap, 3.5f, 10.5f));
        var gaps = Gaps(900);
        Assert.True(gaps.Length > 4);
        Assert.All(gaps, gap => Assert.InRange(gap, 1f, 3f));
    }
}
