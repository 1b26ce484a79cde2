/*
 * Base for assets that spawn objects along x ahead of the player, with SpawnXPosition marking the
 * last spawn point that subclasses advance.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class RangeSpawner : ScriptableObject
    {
        public List<GameObject> Prefabs;

        [System.NonSerialized] public float SpawnXPosition;
        [SerializeField] public float StartPosition;
        [SerializeField] public float StartYPosition;
        [SerializeField] public float MetersAheadOfPlayer = 20f;
        
        public RangedFloat DistanceBetween;
        public abstract void Spawn(Vector3 playerPosition);

        /// <summary>
        /// True while the player is still too far back; player x 5, lookahead 20 and spawn x 30
        /// give 25 &lt; 30, so spawners wait.
        /// </summary>
        public bool PlayerIsBeforeSpawnLimit(Vector3 playerPosition)
        {
            return playerPosition.x + MetersAheadOfPlayer < SpawnXPosition;
        }
    }
