/*
 * Slides a UI element vertically between its designed anchored position and a point
 * MovementDistance above it. Awake records the designed position and raises the element, so it
 * starts out of place until Show runs MoveDown; Hide runs MoveUp back to the raised point. Both
 * coroutines ease by a fixed fraction of the gap per frame, and TweenInOnEnable is not read here.
 */
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class TweenIn : MonoBehaviour
{
    public Vector3 TransformStartSettings;
    public RectTransform RectTransformObject;
    public float MovementDistance;
    public float MovementSpeed;
    public bool TweenInOnEnable;

    public void Awake()
    {
        TransformStartSettings = RectTransformObject.anchoredPosition;
        // The element is raised by MovementDistance at once, which is the position MoveUp returns
        // it to.
        RectTransformObject.anchoredPosition = new Vector2(RectTransformObject.anchoredPosition.x, RectTransformObject.anchoredPosition.y + MovementDistance);
    }

    public void Hide()
    {
        StartCoroutine(MoveUp());
    }

    public void Show()
    {
        StartCoroutine(this.MoveDown());
    }

    IEnumerator MoveUp()
    {
        while (RectTransformObject.anchoredPosition.y < TransformStartSettings.y + MovementDistance)
        {
            // Aiming one unit past the goal lets the eased value actually cross it and end the
            // loop. For example, start 0 and distance 100 aims at 101 and stops once y is above
            // 100.
            var result = Mathf.Lerp(RectTransformObject.anchoredPosition.y, TransformStartSettings.y + MovementDistance + 1, MovementSpeed * Time.deltaTime);
            RectTransformObject.anchoredPosition = new Vector2(RectTransformObject.anchoredPosition.x, result);
            yield return null;
        }
    }

    IEnumerator MoveDown()
    {
        while (RectTransformObject.anchoredPosition.y > TransformStartSettings.y)
        {
            // Likewise this aims one unit below the start y, so y can drop below it and the loop
            // ends.
            var result = Mathf.Lerp(RectTransformObject.anchoredPosition.y, TransformStartSettings.y - 1, MovementSpeed * Time.deltaTime);
            RectTransformObject.anchoredPosition = new Vector2(RectTransformObject.anchoredPosition.x, result);
            yield return null;
        }
    }
}
