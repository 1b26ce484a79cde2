/*
 * Sets up a run by applying the chosen skin and resetting the meters and time settings, and fires
 * OnGameStart when either procedural level scene loads. Each frame it copies the player's x
 * position into LevelStats.MetersRun and compares it with the high score to raise the record
 * events.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Events;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public LevelStats LevelStats;
    public GameObject Player;
    public UnityEvent OnGameOver;
    public UnityEvent OnGameStart;
    public UnityEvent OnGamePause;
    public UnityEvent OnGameUnPause;

    public UnityEvent OnRecordBroken;
    public UnityEvent OnRecordAboutToBeBroken;
    private bool _recordBroken;
    private bool _recordAboutToBeBroken;

    public void Awake()
    {
        Player.GetComponent<SkeletonAnimation>().Skeleton.SetSkin(LevelStats.SelectedSkin);
        // LevelStats is a shared asset whose values outlive the scene, so the distance is cleared
        // here.
        LevelStats.MetersRun = 0;
        LevelStats.ResetPoints();
        Time.timeScale = 1f;
        // 0.02 s is Unity's default physics step.
        Time.fixedDeltaTime = 0.02f;

        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    public void Update()
    {
        LevelStats.MetersRun = (int)Player.transform.position.x;

        // Each event fires at most once: the flags also hold back listeners set in the inspector,
        // which RemoveAllListeners leaves in place.
        if (LevelStats.MetersRun > LevelStats.HighScore) {
            if (!_recordBroken) OnRecordBroken.Invoke();
            _recordBroken = true;
            OnRecordBroken.RemoveAllListeners();
        }
        else if (LevelStats.MetersRun + 20 > LevelStats.HighScore) {
            if (!_recordAboutToBeBroken) OnRecordAboutToBeBroken.Invoke();
            _recordAboutToBeBroken = true;
            OnRecordAboutToBeBroken.RemoveAllListeners();
        }
    }

    public void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (arg0.name == "ProcGen Level" || arg0.name == "ProcGen Level Halloween")
        {
            OnGameStart.Invoke();
        }
    }
}
