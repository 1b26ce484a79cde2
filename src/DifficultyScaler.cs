/*
 * Starts the obstacle gap range at 5–15 and shrinks it every frame as the meters run grow.
 */
using UnityEngine;

public class DifficultyScaler : MonoBehaviour {

    public LevelStats LevelStats;
    public ObstacleSpawner obstacleSpawner;

    private RangedFloat StartValues;

    public DifficultyScaler()
    {
    }

    private void Awake()
    {
        obstacleSpawner.DistanceBetween.minValue = 5f;
        obstacleSpawner.DistanceBetween.maxValue = 15f;

        StartValues = obstacleSpawner.DistanceBetween;
    }

    private void Update()
    {
        // Drops 0.1 per 100 m with a floor of 0.2. At 300 m the range becomes 3.5–10.5, and from
        // 800 m on it stays at 1–3.
        var diff = Mathf.Clamp(1f - LevelStats.MetersRun * 0.001f, 0.2f, 1f);


        obstacleSpawner.DistanceBetween.minValue = StartValues.minValue * diff;
        obstacleSpawner.DistanceBetween.maxValue = StartValues.maxValue * diff;
    }
}
