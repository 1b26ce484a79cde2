/*
 * Loads the Store scene synchronously when the left mouse button is released anywhere on screen;
 * the LevelState field is not read here.
 */
using Assets.Scripts;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class OnStartButtonClick : MonoBehaviour
{
    public LevelState LevelState;
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Store");
        }
    }
}
