// Stand-in for the engine's scene manager (UnityEngine.SceneManagement): scenes are the host's
// builders, by name or build index; a load replaces the scene at the end of the frame.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene Active;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Active;
        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.Scenes.Count)
            {
                Engine.PendingScene = sceneBuildIndex;
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // An unknown name still gives an operation here, with scene index -1, unlike Unity,
            // which returns null.
            var operation = new AsyncOperation { Scene = IndexOf(sceneName) };
            Engine.Operations.Add(operation);
            return operation;
        }

        static int IndexOf(string sceneName)
        {
            var index = Engine.Scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0)
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            }
            return index;
        }

        internal static void Raise(Scene old, Scene loaded)
        {
            try
            {
                activeSceneChanged?.Invoke(old, loaded);
                // sceneLoaded always reports Single here, since the stub has no additive load.
                sceneLoaded?.Invoke(loaded, LoadSceneMode.Single);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        internal static void Reset()
        {
            Active = default;
            activeSceneChanged = null;
            sceneLoaded = null;
        }
    }
}
