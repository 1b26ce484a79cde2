using UnityEngine;

// ReSharper disable once CheckNamespace
// ReSharper disable once RedundantNameQualifier
public class DontDestroy : MonoBehaviour
{
    /// <summary>
    /// Static flag survives scene loads, so only the first instance persists and starts its audio;
    /// later copies stay in their scene.
    /// </summary>
    public static bool created = false;

    void Awake()
    {
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            this.gameObject.GetComponent<AudioSource>().Play();
            created = true;
        }
    }
}
