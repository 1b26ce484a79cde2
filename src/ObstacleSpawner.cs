/*
 * Spawns the currently chosen obstacle ahead of the player. SetNext looks up the obstacle by
 * prefab name and makes it the single queued entry, so Spawn does nothing until it has been called
 * after OnEnable. Spawn places a pooled instance a random DistanceBetween past the last spawn, at
 * that obstacle's height, and sometimes has StarSpawner put a reward at its offset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Generation/Obstacle spawner")]
public class ObstacleSpawner : RangeSpawner
{
    public List<Obstacle> Obstacles;

    [System.NonSerialized]
    private Queue<Obstacle> _obstacleQueue;

    public StarSpawner StarSpawner;
    public int Count => _obstacleQueue.Count;

    public Obstacle GetCurrent => _obstacleQueue.Peek();

    public void SetNext(string name)
    {
        if (_obstacleQueue.Count != 0)
        {
            _obstacleQueue.Dequeue();
        }
        
        _obstacleQueue.Enqueue(Obstacles.First(x => x.ObstaclePrefab.name == name));
    }


    public void OnEnable()
    {
        _obstacleQueue = new Queue<Obstacle>();
    }
    public override void Spawn(Vector3 playerPosition)
    {
        if (PlayerIsBeforeSpawnLimit(playerPosition)) return;
        if (_obstacleQueue.Count == 0) return;
        
        var instance = PoolManager.SpawnObject(GetCurrent.ObstaclePrefab);
        var newXPosition = SpawnXPosition + Random.Range(DistanceBetween.minValue, DistanceBetween.maxValue);
        instance.transform.position = new Vector3(newXPosition, GetCurrent.StartYPosition ,instance.transform.position.z);
        // Integer Random.Range excludes 10, so 6 to 9 of 1 to 9 pass: a reward about 4 times in 9.
        if (Random.Range(1,10) > 5)
        {
            StarSpawner.Spawn(instance.transform.position + GetCurrent.RewardRelativePosition);
        }
        SpawnXPosition = newXPosition;
    }
}
