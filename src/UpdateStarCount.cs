/*
 * Shows LevelStats.TotalNumberOfStars in the StarCounter's Text. It writes the count once in Awake
 * and again each time OnPointsUpdated fires; the listener added in Awake is not removed here.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class UpdateStarCount : MonoBehaviour
{
    public LevelStats Stats;
    public GameObject StarCounter;
    private Text _counterText;

    void Awake()
    {
        _counterText = StarCounter.GetComponent<Text>();
        Stats.OnPointsUpdated.AddListener(Stats_OnPointAdded);
        _counterText.text = Stats.TotalNumberOfStars.ToString();
    }

    void Stats_OnPointAdded()
    {
        _counterText.text = Stats.TotalNumberOfStars.ToString();
    }
}
