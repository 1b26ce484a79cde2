/*
 * Slides a text panel in and out using a small state machine. OnEnable records the starting y,
 * fetches the Text on the same object and enters ShowState. Each Update replaces the state with
 * whatever Execute returns. Show moves along Direction and switches to idle once the y-distance
 * test exceeds StopYPosition. Hide moves back the other way and deactivates the object within 10
 * units of the start, and the next enable begins Show again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
// ReSharper disable UnusedMember.Global
public class CanvasPopUp : MonoBehaviour
{
    public interface ITweenState
    {
        ITweenState Execute(CanvasPopUp context);
    }

    public class IdleState : ITweenState
    {
        public ITweenState Execute(CanvasPopUp context)
        {
            return new IdleState();
        }
    }

    public class ShowState : ITweenState
    {
        public ITweenState Execute(CanvasPopUp context)
        {
            // The move is Direction times LerpSpeed units per second, so the speed is constant
            // rather than eased.
            context._rectTransform.Translate(context.Direction * (Time.deltaTime * context.LerpSpeed));

            // Compares the absolute values of the two y coordinates; for example, start -200 and
            // current -600 gives |200 - 600| = 400.
            if (Mathf.Abs(Mathf.Abs(context._startYPosition) - Mathf.Abs(context._rectTransform.anchoredPosition.y)) >
                context.StopYPosition)
            {
                return new IdleState();
            }

            return new ShowState();
        }
    }

    public class HideState : ITweenState
    {
        public ITweenState Execute(CanvasPopUp context)
        {
            context._rectTransform.Translate(-context.Direction * (Time.deltaTime * context.LerpSpeed));

            // For example, start 0 and current 8 gives a distance of 8, which is under 10, so the
            // panel is switched off.
            var distanceBetweenPositions = Mathf.Abs(context._startYPosition - context._rectTransform.anchoredPosition.y);
            if (distanceBetweenPositions < 10)
            {
                // The state stays HideState, but Update stops running once the object is inactive.
                context.gameObject.SetActive(false);
            }

            return new HideState();
        }
    }

    public float _startYPosition;
    public Vector3 Direction;
    public RectTransform _rectTransform;

    public PrizeWheel SlotMachine;

    public ITweenState _tweenState;
    public Text TextComponent;
    public List<string> TextItems;
    public float LerpSpeed = 5f;
    public float StopYPosition = -415f;
    public string Result = "Log";

	void OnEnable ()
	{
	    _startYPosition = _rectTransform.anchoredPosition.y;

        TextComponent = _rectTransform.gameObject.GetComponent<Text>();
	    _tweenState = new ShowState();

    }

    public void Hide()
    {
        _tweenState = new HideState();
    }

    public void SetText(string text)
    {
        TextComponent.text = text;
    }

	// Update is called once per frame
    void Update()
    {
        _tweenState = _tweenState.Execute(this);
    }
}
