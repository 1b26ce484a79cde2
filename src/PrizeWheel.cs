/*
 * Spins a wheel of child items and stops it on one picked at random. In edit mode, Update spaces
 * the children evenly around the X axis at Diameter from the centre and stores each child's
 * stopping angle. In play mode, Start picks the prize, SlowDownState decelerates the spin, and the
 * wheel then snaps to that item's angle and plays the stop sound.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
[ExecuteInEditMode]
public class PrizeWheel : MonoBehaviour
{
    public class SlowDownState : ISlotMachineState
    {
        public ISlotMachineState Execute(PrizeWheel context)
        {
            // Lerping toward one below SpeedToStopEntirely lets the speed actually drop past the
            // threshold tested below. For example, speed 2000, target 99, factor 2 and deltaTime
            // 0.02 give 2000 + (99 - 2000) * 0.04 ≈ 1924.
            context.CurrentRotationSpeed = Mathf.Lerp(context.CurrentRotationSpeed, context.SpeedToStopEntirely - 1, context.DeaccelarationFactor * Time.deltaTime);
            context.transform.Rotate(-Vector3.right, context.CurrentRotationSpeed * Time.deltaTime);

            // The roll sound restarts whenever it ends, so it keeps sounding for the whole
            // slowdown.
            if (!context.RollAudioSource.isPlaying)
            {
                context.RollAudioSource.Play();
            }

            if (context.CurrentRotationSpeed < context.SpeedToStopEntirely)
            {
                // The visible spin does not decide the result: the wheel is snapped to the angle
                // stored on the CurrentItem chosen in StartRolling.
                context.transform.eulerAngles = new Vector3(context.CurrentItem.GetComponent<SlotMachineItemInfo>().Angle, context.transform.rotation.y, context.transform.rotation.z);
                context.StopAudioSource.Play();
                return new IdleState();
            }

            return new SlowDownState();
        }
    }

    public class IdleState : ISlotMachineState
    {
        public ISlotMachineState Execute(PrizeWheel context)
        {
            return new IdleState();
        }
    }

    public class ItemAndAngle : ScriptableObject
    {
        public GameObject Item;
        public float Angle;
    }

    public interface ISlotMachineState
    {
        ISlotMachineState Execute(PrizeWheel context);
    }

    public float CurrentRotationSpeed;
    [Range(1, 5000)]
    public float StartingRotationSpeed;
    [Range(0.1f, 20)]
    public float DeaccelarationFactor;
    [Range(1, 5000)]
    public float SpeedToStopEntirely;

    public AudioSource RollAudioSource;
    public AudioSource StopAudioSource;

    /// <summary>
    /// Starting idle means edit-mode frames, and any frames before StartRolling, do nothing.
    /// </summary>
    private ISlotMachineState _slotMachineState = new IdleState();

    public GameObject CurrentItem;
    public float Diameter;
    public List<GameObject> Items;

    public void Start()
    {
        if (Application.isPlaying)
        {
            StartRolling();
        }
    }

    public void StartRolling()
    {
        // The prize is fixed before the spin starts; the int form of Random.Range excludes Count.
        CurrentItem = Items[Random.Range(0, Items.Count)];
        CurrentRotationSpeed = StartingRotationSpeed;

        _slotMachineState = new SlowDownState();
    }

    // Update is called once per frame
    public void Update()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            // Collects every descendant Transform whose name differs from this object's,
            // grandchildren included.
            var childObject = gameObject.GetComponentsInChildren<Transform>()
                .Where(x => x.name != name)
                .Select(x => x.gameObject).ToArray();

            // The list is rebuilt every editor frame, so adding or removing children updates it.
            Items.Clear();
            // Spaced evenly: 360 over 7 children gives 51.43 degrees each.
            var division = 360f/childObject.Length;
            var prevAngle = 0f;
            foreach (var item in childObject)
            {
                // Rotating by prevAngle around X and then stepping along minus forward places each
                // item on a circle of radius Diameter around the wheel's position.
                item.transform.rotation = Quaternion.Euler(new Vector3(prevAngle, 0, 0));
                var newPos = -item.transform.forward.normalized;
                item.transform.position = transform.position + newPos.normalized * Diameter;
                // The angle is stored negated; this is the X angle the wheel snaps to when this
                // item wins.
                item.GetComponent<SlotMachineItemInfo>().Angle = prevAngle * -1;
                Items.Add(item);
                prevAngle += division;
            }
        }

        if (Application.isPlaying)
        {
            _slotMachineState = _slotMachineState.Execute(this);
        }
    }
}
