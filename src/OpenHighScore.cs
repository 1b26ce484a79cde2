using UnityEngine;

// ReSharper disable once CheckNamespace
public class OpenHighScore : MonoBehaviour
{
    public LevelStats LevelStats;
    public void Show()
    {
        // Shows the leaderboard UI; LevelStats is not used here.
        GooglePlayManager.ShowScores();
    }
}
