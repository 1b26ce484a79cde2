/*
 * Second intermission step. Once the ground limit is passed, it plays the bark animation, shows
 * the slot machine, starts its wheel and queues the wheel's current obstacle. It then spawns
 * another intermission piece and speeds up the player and the music before handing over to
 * IntermissionDone.
 */
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.Audio;

public class ShowSecondIntermission : ISpawnState
{

    public ISpawnState Execute(LevelGenerator levelGenerator)
    {
        levelGenerator.MountainSpawner.Spawn(levelGenerator.Player.transform.position);
        levelGenerator.SkySpawner.Spawn(levelGenerator.Player.transform.position);

        if (!levelGenerator.GroundSpawner.PlayerIsBeforeSpawnLimit(levelGenerator.Player.transform.position))
        {
            levelGenerator.Player.GetComponent<Spine.Unity.SkeletonAnimation>()
                        .state
                        .SetAnimation(1, "barking2", false);
            levelGenerator.SlotMachineCanvas.GetComponent<TweenIn>().Show();

            levelGenerator.SlotMachineCanvas.GetComponentInChildren<PrizeWheel>().StartRolling();

            // Read right after StartRolling from the wheel held by LevelGenerator; the obstacle is
            // passed on by prefab name.
            string nextObstacle = levelGenerator.PrizeWheel.CurrentItem.GetComponent<SlotMachineItemInfo>().Obstacle.ObstaclePrefab.name;
            levelGenerator.ObstacleSpawner.SetNext(nextObstacle);

            levelGenerator.GroundSpawner.IntermissionMode = true;
            levelGenerator.GroundSpawner.Spawn(levelGenerator.Player.transform.position);
            levelGenerator.GroundSpawner.IntermissionMode = false;

            levelGenerator.Player.GetComponent<BasicPlatformerController>().velocity.x += 0.5f;
            levelGenerator.Player.GetComponent<BasicPlatformerController>().runSpeed += 0.5f;
            // These increases add up over a run: run speed grows by 0.5 at each intermission.
            levelGenerator.Player.GetComponent<SkeletonAnimation>().timeScale += 0.05f;

            float pitchOfMusic;
            levelGenerator.AudioMixer.GetFloat("Music Pitch", out pitchOfMusic);
            // Pitch compounds by 10% per intermission (1, 1.1, 1.21); SettingsManager.Awake sets
            // it back to 1.
            levelGenerator.AudioMixer.SetFloat("Music Pitch", pitchOfMusic * 1.1f);
            return new IntermissionDone();
        }

        return new ShowSecondIntermission();
    }
}
