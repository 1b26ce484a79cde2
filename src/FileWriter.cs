/*
 * Keeps one persistent instance across scene loads. A static Save writes a LevelStats asset as
 * JSON to a fixed file under persistentDataPath.
 */
using Assets.Scripts;
using UnityEngine;

public class FileWriter : MonoBehaviour {
    public static FileWriter instance = null;

    public void Awake()
    {
        if (instance == null) {
            instance = this;
        }

        else if (instance != this) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public static void Save(LevelStats levelStats)
    {
        var path = Application.persistentDataPath + "/pompom_data";
        var s = JsonUtility.ToJson(levelStats);
        // WriteAllText replaces the whole file, so only the latest stats remain.
        System.IO.File.WriteAllText(path, s);


        Debug.Log(s);
        Debug.Log(path);
    }
}
