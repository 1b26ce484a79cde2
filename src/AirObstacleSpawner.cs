/*
 * Places one random pooled obstacle per call once the player passes the spawn limit. It sits at a
 * random gap and height, and its star reward is spawned beside it.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Generation/Air spawner")]
public class AirObstacleSpawner : RangeSpawner {
    public List<Obstacle> Obstacles;
    public RangedFloat HeightBetween;
    public StarSpawner StarSpawner;

    public override void Spawn(Vector3 playerPosition)
    {
        if (PlayerIsBeforeSpawnLimit(playerPosition))
        {
            return;
        }

        // Integer Random.Range excludes the max, so every index can be picked; an empty list
        // throws.
        var obstacle = Obstacles[UnityEngine.Random.Range(0, Obstacles.Count)];

        var prefab = PoolManager.SpawnObject(obstacle.ObstaclePrefab);

        var xPos = SpawnXPosition + UnityEngine.Random.Range(obstacle.DistanceBetween.minValue, obstacle.DistanceBetween.maxValue);
        var yPos = StartYPosition + UnityEngine.Random.Range(HeightBetween.minValue, HeightBetween.maxValue);

        prefab.transform.position = new Vector3(xPos, yPos, 0);

        StarSpawner.Spawn(prefab.transform.position + obstacle.RewardRelativePosition);

        // The next gap starts from here: with SpawnXPosition 100 and a 5–15 gap, this obstacle
        // landed between 105 and 115.
        SpawnXPosition = xPos;
    }
}
