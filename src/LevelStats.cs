/*
 * Shared asset with a level's star counts, high score, selected skin and unlocked dogs.
 * OnPointsUpdated notifies listeners whenever points are reset or added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Level/Level stats")]
public class LevelStats : ScriptableObject {
    public bool HalloweenMode;

    public int TotalNumberOfStars;
    public int StarsCollected;
    public int HighScore;
    public const int DogCost = 30;
    public const int NumberOfDogs = 5;

    [HideInInspector]
    public int PreviousStarCount;

    /// <summary>
    /// Internal, so it is neither shown in the inspector nor written by JsonUtility.
    /// </summary>
    internal int MetersRun;

    public string SelectedSkin;
    public List<string> UnlockedDogs = new List<string>();

    public UnityEvent OnPointsUpdated;

    public void ResetPoints(){
        OnPointsUpdated.Invoke();
    }

    public void AddPoints()
    {
        // Records the collected count before adding one to the total.
        PreviousStarCount = StarsCollected;
        TotalNumberOfStars += 1;
        OnPointsUpdated.Invoke();
    }
}
