/*
 * Abstract asset type whose subclasses spawn something given a parent GameObject.
 */
using UnityEngine;

public abstract class SpawnableObject : ScriptableObject
{
    public abstract void Spawn(GameObject parentGameObject);
}
