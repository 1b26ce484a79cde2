/*
 * Spawns the next ground piece from the pool once the player is within MetersAheadOfPlayer of
 * SpawnXPosition, using the intermission prefab while IntermissionMode is set and a random prefab
 * otherwise. Each piece keeps its prefab's height at z 0, and pieces sit exactly
 * DistanceBetween.maxValue apart.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Generation/GroundSpawner")]
public class GroundSpawner : RangeSpawner
{
    public GameObject IntermissionGroundPrefab;
    [System.NonSerialized]
    public bool IntermissionMode;

    public override void Spawn(Vector3 playerPosition)
    {
        if (PlayerIsBeforeSpawnLimit(playerPosition)) return;
        GameObject currentPrefab;

        if (IntermissionMode)
        {
            currentPrefab = IntermissionGroundPrefab;
        }
        else
        {
            currentPrefab = Prefabs[Random.Range(0, Prefabs.Count)];
        }

        var instance = PoolManager.SpawnObject(currentPrefab,
            new Vector3(SpawnXPosition, currentPrefab.transform.position.y, 0),
            Quaternion.Euler(0, 0, 0));
        SpawnXPosition += DistanceBetween.maxValue;
    }
}
