/*
 * Raises a door on request with swappable states: Update runs the current one and keeps what it
 * returns. Show picks the rising state, which climbs at LerpSpeed per second and returns to idle
 * once past StopYPosition. Awake records the start height used by that check and by OnDisable's
 * reset.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    private IDoorState _doorState;
    [SerializeField]
    public float LerpSpeed;
    [System.NonSerialized]
    public float StartYPosition;

    public float StopYPosition;

    public interface IDoorState
    {
        IDoorState Execute(Door context);
    }

    public class InitialState : IDoorState
    {
        public IDoorState Execute(Door context)
        {
            return new InitialState();
        }
    }

    public class ShowState : IDoorState
    {
        public IDoorState Execute(Door context)
        {
            context.transform.Translate(Vector3.up * (Time.deltaTime * context.LerpSpeed));
            // Travel is the gap between absolute heights: start 1, now 3.5 and StopYPosition 2
            // give 2.5 > 2, so rising stops.
            if (Mathf.Abs(Mathf.Abs(context.StartYPosition) - Mathf.Abs(context.transform.position.y)) >
                context.StopYPosition)
            {
                return new InitialState();
            }

            return new ShowState();
        }
    }

    public void Awake()
    {
        StartYPosition = transform.position.y;
        _doorState = new InitialState();
    }

    public void OnDisable()
    {
        transform.position = new Vector3(transform.position.x, StartYPosition, transform.position.z);
    }

    public void Show()
    {
        _doorState = new ShowState();
    }

    public void Update()
    {
        _doorState = _doorState.Execute(this);
    }
}
