/*
 * Final intermission step: keeps the mountains and sky spawning and waits until the ground
 * spawner's limit is passed. It then aligns the tree and obstacle spawners with the ground, hides
 * the slot machine and switches to RegularState.
 */
using UnityEngine;

public class IntermissionDone : ISpawnState
{
    public ISpawnState Execute(LevelGenerator levelGenerator)
    {
        levelGenerator.MountainSpawner.Spawn(levelGenerator.Player.transform.position);
        levelGenerator.SkySpawner.Spawn(levelGenerator.Player.transform.position);

        if (!levelGenerator.GroundSpawner.PlayerIsBeforeSpawnLimit(levelGenerator.Player.transform.position))
        {
            levelGenerator.TreeSpawner.SpawnXPosition = levelGenerator.GroundSpawner.SpawnXPosition;
            levelGenerator.SlotMachineCanvas.GetComponent<TweenIn>().Hide();
            levelGenerator.ObstacleSpawner.SpawnXPosition = levelGenerator.GroundSpawner.SpawnXPosition;

            return new RegularState();
        }

        return new IntermissionDone();
    }
}
