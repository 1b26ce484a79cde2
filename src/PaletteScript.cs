/*
 * Every 250 ms, measured by the system clock rather than game time, advances one randomly chosen
 * child RotorMenu by one item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class PaletteScript : MonoBehaviour
{
    public List<RotorMenu> _palette;
    private TimeSpan _span;
    private DateTime _lastUpdate;

    void Start()
    {
        _palette = GetComponentsInChildren<RotorMenu>().ToList();

        _span = TimeSpan.FromMilliseconds(250);
        _lastUpdate = DateTime.Now;
    }

    void FixedUpdate()
    {
        if (DateTime.Now.Subtract(_lastUpdate) >= _span)
        {
            // With int bounds, Random.Range excludes the upper bound, so indices 0 to Count - 1
            // are picked; a menu in the middle of a turn ignores the step.
            _palette[Random.Range(0, _palette.Count)].MoveToNext();
            _lastUpdate = DateTime.Now;
        }
    }
}
