/*
 * Normal play: each frame spawns mountains, sky, ground, trees and obstacles, until the next 250 m
 * mark returns generation to the first intermission step.
 */
using UnityEngine;

public class RegularState : ISpawnState
{
    public ISpawnState Execute(LevelGenerator levelGenerator)
    {
        // MetersRun is an int, so % 250 < 1 means exactly 0, 250, 500 and so on.
        if (levelGenerator.ObstacleSpawner.Count > 0 && levelGenerator.LevelStats.MetersRun % 250 < 1)
        {
            return new ShowFirstIntermission();
        }
        levelGenerator.MountainSpawner.Spawn(levelGenerator.Player.transform.position);
        levelGenerator.SkySpawner.Spawn(levelGenerator.Player.transform.position);
        levelGenerator.GroundSpawner.Spawn(levelGenerator.Player.transform.position);
        levelGenerator.TreeSpawner.Spawn(levelGenerator.Player.transform.position);
        levelGenerator.ObstacleSpawner.Spawn(levelGenerator.Player.transform.position);

        return new RegularState();
    }
}
