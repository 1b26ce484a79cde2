/*
 * Returns its object to the pool once it falls too far behind the main camera. It also does so
 * when the active scene changes and when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RangedLifeSpanObject : MonoBehaviour
{
    [SerializeField]
    public float OutOfScopeRange = 45f;



    public void Awake()
    {
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
    }

    void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        // Return object to the pool when scene changes.
        PoolManager.ReleaseObject(gameObject);
    }

    public void Update()
    {
        var camera = Camera.main;
        // For example, a camera at x 100 with a range of 45 releases the object below x 55.
        bool outOfScreen = transform.position.x < camera.transform.position.x - OutOfScopeRange;

        if (outOfScreen == true)
        {
            PoolManager.ReleaseObject(gameObject);
        }
    }

    public void OnDestroy()
    {
        // Unsubscribing keeps the static scene event from calling into a destroyed object.
        SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
        PoolManager.ReleaseObject(gameObject);
    }
}
