/*
 * Event data carrying the menu item GameObject involved in a RotorMenu selection, before-change or
 * after-change event.
 */
using System;
using UnityEngine;

public class SelectedItemEventArgs : EventArgs
{
    private readonly GameObject _gameObject;

    public SelectedItemEventArgs(GameObject inputGameObject)
    {
        _gameObject = inputGameObject;
    }

    public GameObject GameObject
    {
        get { return _gameObject; }
    }
}
