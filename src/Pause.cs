/*
 * Toggles pause. Pausing fires OnGamePause, disables the player controller, clears camera shake
 * and sets timeScale to 0. Unpausing fires OnGameUnPause and restores the timeScale recorded in
 * Start. Update ignores Home while paused, so unpausing has to come from an outside call to
 * TogglePause.
 */
using Spine.Unity.Examples;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class Pause : MonoBehaviour 
{
    public BasicPlatformerController PlayerController;
    public AudioListener AudioListener;
    public GuiManager GuiManager;
    public GameManager GameManager;
    public SettingsManager SettingsManager;
    private float _startTimeScale;

    private bool _paused;

    private void Start()
    {
        _startTimeScale = Time.timeScale;
    }

    public void TogglePause()
    {
        if (_paused)
        {
            GameManager.OnGameUnPause.Invoke();

            Time.timeScale = _startTimeScale;
            _paused = false;
            PlayerController.enabled = !PlayerController.enabled;
        }
        else
        {
            GameManager.OnGamePause.Invoke();

            PlayerController.enabled = false;

            // Shake is cleared because ConstrainedCamera decreases it by deltaTime, which stays
            // zero at timeScale 0, so any leftover shake would never decay.
            Camera.main.GetComponent<ConstrainedCamera>().shake = 0;
            Camera.main.GetComponent<ConstrainedCamera>().shakeAmount = 0;
            Time.timeScale = 0;
            _paused = true;
        }
    }

    public void Update()
    {
        if (!_paused)
        {
            if (Input.GetKeyDown(KeyCode.Home))
            {
                TogglePause();
            }
        }
    }
}
