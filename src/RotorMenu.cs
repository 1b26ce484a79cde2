/*
 * Lays out its direct children on a circle and turns the whole menu so the current item faces the
 * front. In edit mode Update only lays out the children at MenuDiameter. In play mode it steps a
 * state machine of idle, before-change, moving and after-change states and raises
 * OnBeforeChangeItem or OnAfterChangeItem on the single frame each of those two states is current.
 * MoveToNext and MoveToPrevious only shift the index; the idle state then sees the new target
 * rotation and starts the turn.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class RotorMenu : MonoBehaviour
{
    Transform _rotorMenu;

    [SerializeField]
    public CircularArray<Transform> MenuItems;

    [SerializeField]
    public bool HideItemsInBack = true;
    [SerializeField, Range(0f, 20f)]
    public float MenuDiameter = 1f;
    [SerializeField, Range(1f, 5f)]
    public float ToggleSpeed = 1f;
    [SerializeField]
    public bool Enabled = true;

    public IRotorMenuStates RotorMenuStates = new IdleMenuState();
    public Quaternion TargetRotation { get; set; }

    public event EventHandler OnAfterChangeItem;
    public event EventHandler OnBeforeChangeItem;
    public event EventHandler OnSelectItem;

    public void Awake ()
    {
        // Items are direct children of this object, found by comparing parent names and including
        // inactive children.
        MenuItems = new CircularArray<Transform>(GetComponentsInChildren<Transform> (true).Where (i => i.name != gameObject.name && i.parent.name == gameObject.name).ToArray ());
        // GetComponentInParent checks this object first, so this is this object's own Transform.
        _rotorMenu = GetComponentInParent<Transform>();

        // Hiding happens only in play mode, so every item stays visible while editing the layout.
        if (Application.isPlaying && HideItemsInBack)
            _hideItemsInBack();
    }

    public void SelectItem()
    {
        if (OnSelectItem != null) OnSelectItem(this, new SelectedItemEventArgs(MenuItems.Current.gameObject));
    }

    public void MoveToNext()
    {
        var currentState = RotorMenuStates.GetType();
        // Accepted only in idle or after-change; during before-change and moving, the request is
        // dropped, not queued, and also dropped while Enabled is false.
        if (currentState == typeof(AfterChangeMenuState) || currentState == typeof(IdleMenuState))
        {
            if (Enabled)
                MenuItems.MoveToNext();
        }
    }

    public void MoveToPrevious()
    {
        var currentState = RotorMenuStates.GetType();
        if (currentState == typeof(AfterChangeMenuState) || currentState == typeof(IdleMenuState))
        {
            if (Enabled)
                MenuItems.MoveToPrevious();
        }
    }

    public void Update()
    {
        if (!Application.isPlaying)
        {
            _setMenuPositionAndDiameter(MenuDiameter);
            return;
        }

        // The new state is checked right after Handle, so each event fires once, in the one frame
        // its state is current.
        RotorMenuStates = RotorMenuStates.Handle(this);
        
        if (RotorMenuStates is BeforeChangeMenuState)
        {
            if (OnBeforeChangeItem != null) OnBeforeChangeItem(this, new SelectedItemEventArgs(MenuItems.Current.gameObject));
        }
        else if (RotorMenuStates is AfterChangeMenuState)
        {
            if (OnAfterChangeItem != null) OnAfterChangeItem(this, new SelectedItemEventArgs(MenuItems.Current.gameObject));
        }
    }

    // Determines if the transform's rotation is close to a given quaternion.
    // Is used in the state machine to raise an event only after the rotation has taken effect.
    public bool _closeTo(Quaternion position1, Quaternion position2)
    {
        // The threshold is 0.1 degrees of the angle between the two rotations.
        float difference = Quaternion.Angle(position1, position2);
        return difference < 0.1f;
    }

    private void _setMenuPositionAndDiameter(float diameter)
    {
        var children = GetComponentsInChildren<Transform>(true)
            .Where(i => i.name != gameObject.name && i.parent.name == gameObject.name)
            .ToArray();

        // A menu needs at least two items; with zero or one this throws on every edit-mode Update.
        switch (children.Length)
        {
            case 0: throw new Exception(string.Format("There are no menu items to use, did you forgot to add them under the {0} object?", gameObject.name));
            case 1: throw new Exception(string.Format("Can't do much with only one menu item, you need to add more items under the {0} object.", gameObject.name));
        }

        // Example: 4 items sit at 0, 90, 180 and 270 degrees around y.
        var angleBetweenTwoItems = 360f / children.Length;
        var angle = 0f;

        foreach (Transform item in children)
        {
            item.transform.rotation = item.GetComponent<SpriteRenderer>() != null ?
                Quaternion.Euler(new Vector3(0, angle)) : Quaternion.Euler(new Vector3(0, angle + Constants.RotationToAlignWithFront));

            // Cards will render the opposite of what you normally would assume, that's the need for the negation below:
            var forwardDirection = item.GetComponent<SpriteRenderer>() != null ? -item.transform.forward.normalized : item.transform.forward.normalized;
            // Each item ends up MenuDiameter units from the centre, along the direction it faces.
            item.transform.position = _rotorMenu.position + forwardDirection.normalized * diameter;
            angle += angleBetweenTwoItems;
        }

       transform.position = new Vector3(_rotorMenu.position.x, _rotorMenu.position.y, _rotorMenu.position.z);
    }

    public void _hideItemsInBack()
    {
        foreach (var item in MenuItems.Objects)
        {
            // Items whose z is not greater than the menu's z stay active; all others are
            // deactivated.
            item.gameObject.SetActive(item.transform.position.z <= transform.position.z);
        }
    }
}
