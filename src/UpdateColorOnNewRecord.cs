/*
 * When GameManager raises OnRecordBroken, recolours the meters text, emits 20 particles at once
 * and plays the record sound. The colour is not reset here, so it stays for the rest of the scene.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class UpdateColorOnNewRecord : MonoBehaviour
{
    public Text MetersText;
    public Color NewRecordColor;

    public GameManager GameManager;

    public ParticleSystem UiParticleSystem;

    public AudioSource NewRecordAudioSource;

    void Awake()
    {
        this.GameManager.OnRecordBroken.AddListener(OnNewRecord);
    }

    public void OnNewRecord()
    {
        this.MetersText.color = NewRecordColor;
        this.UiParticleSystem.Emit(20);
        NewRecordAudioSource.Play();
    }
}
