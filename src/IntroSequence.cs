/*
 * Runs the title intro. The wooden board slides down 400 units into place over half a second, and
 * the plateau eases toward Target every frame. Spine "bark down" events reveal two text objects
 * one at a time with a bark sound, then switch the player to idle.
 */
using UnityEngine;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
public class IntroSequence : MonoBehaviour
{
    public float LerpSpeed = 1f;
    public Transform Target; 
    public GameObject Plataeu;
    public GameObject PomText1;
    public GameObject PomText2;
    public GameObject WoodenBoard;

    public Spine.Unity.SkeletonAnimation PlayerAnimation;
    public AudioSource BarkAudioSource;

    public void Awake()
    {
        PlayerAnimation.AnimationState.Event += HandleEvent;
        PomText1.SetActive(false);
        PomText2.SetActive(false);
    }

    public void Start()
    {
        var woodenBoardRectTransform = WoodenBoard.GetComponent<RectTransform>();
        // The board starts 400 units above its laid-out position and tweens back down to it.
        var startPos = woodenBoardRectTransform.position + new Vector3(0, 400, 0);
        var endPos = woodenBoardRectTransform.position;


        WoodenBoard.gameObject.Tween("MoveIntoScreen", startPos, endPos, 0.5f, DigitalRuby.Tween.TweenScaleFunctions.Linear, moveValue =>
        {
            woodenBoardRectTransform.position = moveValue.CurrentValue;
        });
    }

    void HandleEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name != "bark down")
        {
            return;
        }

        // The first event shows PomText1, the second shows PomText2, and any later one sets the
        // idle animation. Both texts are hidden in Awake, so the count restarts with each scene
        // load.
        if (!PomText1.activeSelf)
        {
            PomText1.SetActive(true);
            PlayBarkAudio();
        }
        else if (!PomText2.activeSelf)
        {
            PomText2.SetActive(true);
            PlayBarkAudio();
        }
        else
        {
            PlayerAnimation.AnimationName = "idle";
        }
    }

    private void PlayBarkAudio()
    {
        BarkAudioSource.Stop();
        // Each bark gets a random pitch between 0.8 and 1.2.
        BarkAudioSource.pitch = 1 + Random.Range(-0.2f, 0.2f);
        BarkAudioSource.Play();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            // Pressing G loads build index 1 directly.
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }

        // Each frame this covers a fixed fraction of the remaining gap, for example 1 * 0.016 ≈
        // 1.6%, so the plateau eases in and approaches Target without a set end time.
        Plataeu.transform.position = Vector3.Lerp(Plataeu.transform.position, Target.position, LerpSpeed * Time.deltaTime);
    }
}
