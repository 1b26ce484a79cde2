/*
 * Places one pooled Reward instance at the given position; ObstacleSpawner calls it for obstacle
 * rewards.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Generation/Star spawner")]
public class StarSpawner : ScriptableObject
{
    public GameObject Reward;

    public void Spawn(Vector3 spawnPosition)
    {
        var instance = PoolManager.SpawnObject(Reward);
        instance.transform.position = spawnPosition;
    }
    
}
