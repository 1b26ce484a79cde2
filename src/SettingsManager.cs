/*
 * Applies graphics and audio options. Awake resets the music pitch, caps the frame rate at 60 and
 * remembers the starting resolution and vsync so the high preset can restore them. The mute
 * methods set exposed mixer parameters.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Audio;

public class SettingsManager : MonoBehaviour {
    #region External references
    public AudioMixer AudioMixer;
    public LevelStats SaveStats;
    #endregion

    #region Private variables
    Resolution _startResolution;
    int _startVsyncSetting;
    private const int TargetFrameRate = 60;
    #endregion

    public void Awake()
    {
        // Undoes the pitch raised at each intermission.
        AudioMixer.SetFloat("Music Pitch", 1f);
        Application.targetFrameRate = TargetFrameRate;
        _startResolution = Screen.currentResolution;
        _startVsyncSetting = QualitySettings.vSyncCount;
    }

    #region Graphics
    public void SetLowSettings()
    {
        Screen.SetResolution(1280, 800, true, TargetFrameRate);
        Application.targetFrameRate = TargetFrameRate;
        // Unity ignores targetFrameRate while vSyncCount is above 0, so vsync is turned off for
        // the cap to apply.
        QualitySettings.vSyncCount = 0;
    }

    public void SetHighSettings()
    {
        Application.targetFrameRate = TargetFrameRate;
        Screen.SetResolution(_startResolution.width, _startResolution.height, true, TargetFrameRate);
        QualitySettings.vSyncCount = _startVsyncSetting;
    }
    #endregion

    #region Audio
    public void MuteSFX()
    {
        // -200 dB silences the group; 0 dB is unity gain.
        AudioMixer.SetFloat("MyExposedParam", -200f);
    }

    public void UnMuteSFX()
    {
        AudioMixer.SetFloat("MyExposedParam", 0f);
    }

    public void MuteMusic()
    {
        AudioMixer.SetFloat("MyExposedParam 1", -200f);
    }

    public void UnMuteMusic()
    {
        AudioMixer.SetFloat("MyExposedParam 1", GameConstants.MusicVolume);
    }
    #endregion
}
