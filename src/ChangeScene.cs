/*
 * Sends every scene change through the persistent AsynchronousSceneLoader instance. It picks the
 * Halloween or normal procedural level from the shared LevelStats flag and sets that flag before
 * opening the store.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// ReSharper disable once CheckNamespace
public class ChangeScene : MonoBehaviour
{
    public LevelStats LevelStats;
    public void ChanceToProcGenLevel()
    {
        if (LevelStats.HalloweenMode)
        {
            ChangeSceneTo("ProcGen Level Halloween");
        }
        else
        {
            ChangeSceneTo("ProcGen Level");
        }
    }

    public void ChangeSceneTo(string name)
    {
        AsynchronousSceneLoader.Instance.LoadScene(name);
    }

    public void ChangeSceneToStore(bool halloweenMode)
    {
        // The flag is written before loading, so ChanceToProcGenLevel reads the same choice later.
        LevelStats.HalloweenMode = halloweenMode;
        ChangeSceneTo("Store");
    }
}
