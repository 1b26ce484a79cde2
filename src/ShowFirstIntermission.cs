/*
 * First intermission step: keeps mountains and sky spawning. Once the ground limit is passed, it
 * spawns one intermission ground piece and moves on to ShowSecondIntermission.
 */
using UnityEngine;

public class ShowFirstIntermission : ISpawnState
{
    public ISpawnState Execute(LevelGenerator levelGenerator)
    {
        levelGenerator.MountainSpawner.Spawn(levelGenerator.Player.transform.position);
        levelGenerator.SkySpawner.Spawn(levelGenerator.Player.transform.position);

        if (!levelGenerator.GroundSpawner.PlayerIsBeforeSpawnLimit(levelGenerator.Player.transform.position))
        {
            levelGenerator.GroundSpawner.IntermissionMode = true;
            levelGenerator.GroundSpawner.Spawn(levelGenerator.Player.transform.position);
            // The flag is reset at once, so only this piece is affected.
            levelGenerator.GroundSpawner.IntermissionMode = false;

            return new ShowSecondIntermission();
        }

        return new ShowFirstIntermission();
    }
}
