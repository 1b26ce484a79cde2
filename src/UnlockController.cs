/*
 * Plays the new-dog unlock sequence. Awake dresses the player in the most recently unlocked skin,
 * hooks a bark to every Spine event and freezes the animation. Start chains tweens that drop the
 * title in, open the spotlight to 21, turn the animation back on, and finally lift the unlock text
 * into place.
 */
using System.Linq;
using DigitalRuby.Tween;
using UnityEngine;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
public class UnlockController : MonoBehaviour
{
    public GameObject Player;
    public RectTransform UnlockText;
    public RectTransform NewDogUnlockedText;
    public Light Spotlight;
    public AudioSource BarkSound;
    public LevelStats LevelStats;

    void Awake()
    {
        // Last() throws on an empty list, so at least one dog must be unlocked before this scene
        // loads.
        Player.GetComponent<Spine.Unity.SkeletonAnimation>().Skeleton.SetSkin(LevelStats.UnlockedDogs.Last());
        Player.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.Event += HandleEvent;
        Player.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = false;
    }

    void Start()
    {
        ShowLightAndThenText();
    }

    /// <summary>
    /// Every Spine event barks, whatever its name, with a random pitch between 0.8 and 1.2.
    /// </summary>
    void HandleEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        BarkSound.Stop();
        BarkSound.pitch = 1 + Random.Range(-0.2f, 0.2f);
        BarkSound.Play();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Unlocked Level");
        }
    }

    void ShowLightAndThenText()
    {
        // The title moves in anchored units from y 500 to y 250 over 0.5 s, while UnlockText below
        // is handled in world position.
        var startPos = new Vector3(150, 500, 0);
        var endPos = new Vector3(150, 250, 0);
        NewDogUnlockedText.anchoredPosition = startPos;

        // UnlockText is dropped 400 units below its laid-out spot now and tweened back later; the
        // zero offset makes endT the original position.
        var startT =  UnlockText.position - new Vector3(0, 400, 0);
        var endT = UnlockText.position + new Vector3(0, 0, 0);

        UnlockText.position = startT;
        // The spotlight closes to zero so the later RampUp tween can open the cone.
        Spotlight.spotAngle = 0f;

        NewDogUnlockedText.gameObject.Tween("MoveIntoScreen", startPos, endPos, 0.5f, TweenScaleFunctions.Linear, moveValue =>
        {
            NewDogUnlockedText.anchoredPosition = moveValue.CurrentValue;
        }, titleMoved => 
        {
            // The "RampUp" tween starts on the last frame of the 1.5-second "Test" tween.
            Spotlight.gameObject.Tween("Test", 0, 21, 1.5f, TweenScaleFunctions.CubicEaseIn, g =>
            {
                // Test never sets spotAngle itself. RampUp reopens the spotlight from 0 to 21 over
                // 0.5 s through its own progress callback.
                if (g.CurrentValue < 21) return;
                Spotlight.gameObject.Tween("RampUp", 0, 21, 0.5f, TweenScaleFunctions.CubicEaseIn, t =>
                {
                    if (Player.GetComponent<Spine.Unity.SkeletonAnimation>().enabled)
                    {
                        Player.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = true;
                    }
                    Spotlight.spotAngle = t.CurrentValue;
                }, textTime =>
                {
                    // This zero-length tween from startT to startT acts as a single step whose
                    // completion starts the 0.1 s rise of the text.
                    UnlockText.gameObject.Tween("Wait", startT, startT, 0f, TweenScaleFunctions.CubicEaseIn, waitTime =>
                    {
                        UnlockText.gameObject.transform.position = waitTime.CurrentValue;
                    }, moveTime =>
                    {
                    UnlockText.gameObject.Tween("MoveIntoScreen", startT, endT, 0.1f, TweenScaleFunctions.Linear, moveValue =>
                    {
                        UnlockText.gameObject.transform.position = moveValue.CurrentValue;
                    });
                    });
                });

            }, spotlightOpened => {
                // When Test completes, the player's Spine animation is switched back on.
                Player.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = true;
            });

        });
    }
}
