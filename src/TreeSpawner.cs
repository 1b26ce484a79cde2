/*
 * Spawns a random tree prefab from the pool once the player is close enough, a random
 * DistanceBetween past the last tree, at height 0.5 and a random depth in ZLocationRange,
 * stretched vertically by a random SizeRange factor.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Generation/Tree spawner")]
public class TreeSpawner : RangeSpawner
{
    [SerializeField] public RangedFloat SizeRange;
    public RangedFloat ZLocationRange;
    [System.NonSerialized] public float MinLength = (40f - 4f);


    public override void Spawn(Vector3 playerPosition)
    {
        if (PlayerIsBeforeSpawnLimit(playerPosition)) return;
        var prefab = Prefabs[Random.Range(0, Prefabs.Count)];
        var instance = PoolManager.SpawnObject(prefab);
        
        var prefabRenderer = prefab.GetComponentInChildren<Renderer>();
        var instanceRenderer = instance.GetComponentInChildren<Renderer>();

        var newXPosition = SpawnXPosition + Random.Range(DistanceBetween.minValue, DistanceBetween.maxValue);
        instance.transform.position = new Vector3(newXPosition, 0.5f, Random.Range(ZLocationRange.minValue, ZLocationRange.maxValue));
        instance.transform.localScale = new Vector3(1, Random.Range(SizeRange.minValue, SizeRange.maxValue), 1);
        // Random.Range(0f, 60f) - 60 turns the tree by -60 to 0 degrees about y; a roll of 15
        // gives -45.
        instance.transform.Rotate(Vector3.up * (Random.Range(0f, 60f) - 60f));
        SpawnXPosition = newXPosition;
    }
}
