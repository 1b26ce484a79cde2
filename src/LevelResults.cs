/*
 * Coroutine for the results modal. It creates the canvas, then counts up to TotalNumberOfStars
 * with a fixed pause between steps. Each step updates the "n / total" text, plays the count sound
 * and spawns a particle burst at the text.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "GUI/Level results")]
public class LevelResults : ScriptableObject {
    [Header("Prefabs")]
    public GameObject CanvasPrefab;

    public SpawnParticle ParticleSpawner;
    public SimpleAudioEvent StarCountEvent;

    public LevelStats LevelStats;
    public float WaitBetweenCount = 1f;

    public IEnumerator ShowModalAndCountStars()
    {
        var initiatedCanvas = Instantiate(CanvasPrefab);
        var textComponent = initiatedCanvas.GetComponentInChildren<Text>();
        var waitObject = new WaitForSeconds(WaitBetweenCount);

        var audioPlayer = new GameObject("Collapse audio", typeof(AudioSource)).GetComponent<AudioSource>();

        // The bound is inclusive, so 3 stars shows 0, 1, 2 and 3.
        for (int starCounter = 0; starCounter <= LevelStats.TotalNumberOfStars; ++starCounter) {
            textComponent.text = starCounter.ToString() + " / " + LevelStats.TotalNumberOfStars;
            StarCountEvent.Play();

            var positionWorld = Camera.main.ScreenToWorldPoint(textComponent.gameObject.transform.position);
            // Shifts the burst along z by the camera's distance: +10 for a camera at z -10.
            // Yielding the enumerator makes the loop wait until it finishes.
            yield return ParticleSpawner
                .SpawnParticleSystem(positionWorld - 
                Vector3.back * Mathf.Abs(Camera.main.transform.position.z));
            yield return waitObject;
        }
        Destroy(audioPlayer.gameObject);
    }
}
