/*
 * Spawns one random pooled background per call once the player passes the spawn limit. It keeps
 * the prefab's height, depth and rotation, enlarges the piece by a random factor per axis and
 * advances the spawn point by a fixed step.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Generation/Background spawner")]
public class BackgroundSpawner : RangeSpawner
{
    public Vector3 SizeModifier;

    public override void Spawn(Vector3 playerPosition)
    {
        if (PlayerIsBeforeSpawnLimit(playerPosition))
        {
            return;
        }

        var background = Prefabs[UnityEngine.Random.Range(0, Prefabs.Count)];
        var obj = PoolManager.SpawnObject(background, new Vector3(SpawnXPosition, background.transform.position.y, background.transform.position.z),
                                background.transform.rotation);
        // Scale is rebuilt from the prefab's scale, not the pooled object's, so reuse never
        // compounds growth. For example, prefab x 2 with SizeModifier.x 0.5 gives 2 to 3.
        obj.transform.localScale = background.transform.localScale + new Vector3(background.transform.localScale.x * UnityEngine.Random.Range(0f, SizeModifier.x),
                                                                         background.transform.localScale.y * UnityEngine.Random.Range(0f, SizeModifier.y),
                                                                         background.transform.localScale.z * UnityEngine.Random.Range(0f, SizeModifier.z));
        // Only maxValue is used, so pieces are evenly spaced.
        SpawnXPosition += DistanceBetween.maxValue;
    }
}
