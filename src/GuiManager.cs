/*
 * Drives the HUD from GameManager's events. On game over, the child TweenIn panels slide away and
 * the high-score view opens; on game start they slide back in. Pause and unpause swap the settings
 * view with the panels by activating and deactivating them. The TweenIn list is gathered once in
 * Awake.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class GuiManager : MonoBehaviour
{
    public GameManager GameManager;
    public GameObject HighScoreView;
    public GameObject SettingsView;

    private List<TweenIn> _tweenInScripts;

    void Awake()
    {
        // Only active children are found here, because the call omits includeInactive.
        _tweenInScripts = GetComponentsInChildren<TweenIn>().ToList();
        this.GameManager.OnGameOver.AddListener(HideGui);
        this.GameManager.OnGameOver.AddListener(ShowHighScore);

        this.GameManager.OnGameStart.AddListener(ShowGui);

        this.GameManager.OnGamePause.AddListener(ShowSettings);
        this.GameManager.OnGameUnPause.AddListener(HideSettings);
    }

    public void ShowHighScore()
    {
        HighScoreView.gameObject.SetActive(true);
    }

    public void DisableGui()
    {
        _tweenInScripts.ForEach((x) => x.gameObject.SetActive(false));
    }

    public void EnableGui()
    {
        _tweenInScripts.ForEach((x) => x.gameObject.SetActive(true));
    }

    public void HideGui()
    {
        _tweenInScripts.ForEach((x) => x.Hide());
    }

    public void ShowGui()
    {
        _tweenInScripts.ForEach((x) => x.Show());
    }

    public void ShowSettings()
    {
        this.SettingsView.SetActive(true);
        DisableGui();
    }

    public void HideSettings()
    {
        this.SettingsView.SetActive(false);
        EnableGui();
    }
}
