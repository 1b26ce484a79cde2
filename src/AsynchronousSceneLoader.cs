using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// ReSharper disable once CheckNamespace
// ReSharper disable once UnusedMember.Global
public class AsynchronousSceneLoader : MonoBehaviour {

    public static AsynchronousSceneLoader Instance = null;

    // Is triggered only once
    public void Awake () {
        // Make sure only one exist
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        // Makes this object persistent between different scenes
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(string name)
    {
        StartCoroutine(LoadScenesInOrder(name));
    }

    /// <summary>
    /// Loads the "Loading" scene first so it is shown while the target scene loads in the
    /// background.
    /// </summary>
    private IEnumerator LoadScenesInOrder(string name)
    {
        // Load loading scene
        yield return SceneManager.LoadSceneAsync("Loading");

        // Load content scene
        yield return StartCoroutine(LoadSceneAndWait(name));
    }

    // Asynchronously load indicated scene
    private IEnumerator LoadSceneAndWait(string sceneName)
    {
        // Load new async scene
        var asyncScene = SceneManager.LoadSceneAsync(sceneName);
        // Holding activation lets the target finish loading before it replaces the loading scene.
        asyncScene.allowSceneActivation = false;

        // This method is called every frame
        while (!asyncScene.isDone)
        {
            // Unity reports progress 0.9 once loading is complete and only activation remains;
            // isDone stays false until activation is allowed.
            if (asyncScene.progress >= 0.9f)
            {
                // Allow scene to be activated
                asyncScene.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    public void Update()
    {
        // Escape (Android back) or Menu quits the app from any scene, since this object persists.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
        {
             Application.Quit();
        }
    }
}
