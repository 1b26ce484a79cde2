using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps a pool of copies per prefab. Spawning hands out a free copy and makes a new one when all
/// are in use; releasing deactivates a copy and frees it.
/// </summary>
public static class PoolManager
{
    private static readonly Dictionary<GameObject, List<ObjectPoolContainer<GameObject>>> _pools = new Dictionary<GameObject, List<ObjectPoolContainer<GameObject>>>();
    private static readonly Dictionary<GameObject, ObjectPoolContainer<GameObject>> _instances = new Dictionary<GameObject, ObjectPoolContainer<GameObject>>();

    /// <summary>
    /// Starts the prefab's pool afresh, so a new scene gets new copies after the old scene's were
    /// destroyed.
    /// </summary>
    public static void WarmPool(GameObject prefab, int size)
    {
        if (_pools.ContainsKey(prefab))
        {
            _pools[prefab].ForEach(x => _instances.Remove(x.Item));
        }

        _pools[prefab] = new List<ObjectPoolContainer<GameObject>>();
        for (var i = 0; i < size; i++)
        {
            CreateContainer(prefab);
        }
    }

    private static ObjectPoolContainer<GameObject> CreateContainer(GameObject prefab)
    {
        // Copied from the inactive prefab, so a copy wakes only when it is first spawned.
        var wasActive = prefab.activeSelf;
        prefab.SetActive(false);
        var container = new ObjectPoolContainer<GameObject> { Item = Object.Instantiate(prefab) };
        prefab.SetActive(wasActive);

        _pools[prefab].Add(container);
        _instances[container.Item] = container;
        return container;
    }

    public static GameObject SpawnObject(GameObject prefab)
    {
        return Spawn(prefab, null, Quaternion.identity);
    }

    public static GameObject SpawnObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Spawn(prefab, position, rotation);
    }

    private static GameObject Spawn(GameObject prefab, Vector3? position, Quaternion rotation)
    {
        if (!_pools.ContainsKey(prefab))
        {
            WarmPool(prefab, 0);
        }

        var container = _pools[prefab].FirstOrDefault(x => !x.Used && x.Item != null) ?? CreateContainer(prefab);
        container.Consume();

        if (position.HasValue)
        {
            container.Item.transform.position = position.Value;
            container.Item.transform.rotation = rotation;
        }

        container.Item.SetActive(true);
        return container.Item;
    }

    /// <summary>
    /// An object that no pool made, or one already destroyed, is left alone.
    /// </summary>
    public static void ReleaseObject(GameObject instance)
    {
        ObjectPoolContainer<GameObject> container;
        if (instance != null && _instances.TryGetValue(instance, out container))
        {
            instance.SetActive(false);
            container.Release();
        }
    }
}
