/*
 * Array of LevelStats assets; Showstar matches menu items to them by asset name.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Level/Level stats collection")]
public class LevelStatsCollection : ScriptableObject {
    public LevelStats[] LevelStats;
}
