/*
 * Pans its camera toward whichever of three content objects matches the item the child RotorMenu
 * is turning to, and shows only that object. The event handler only chooses a target; FixedUpdate
 * moves the camera part of the way toward it on each step.
 */
using UnityEngine;

public class MenuChanger : MonoBehaviour
{
    public Transform Item1;
    public Transform Item2;
    public Transform Item3;

    private Vector3 _newCameraPosition;
    private Camera _camera;
    void Start()
    {
        // Needs a RotorMenu on this object or a child and a Camera on this object itself.
        GetComponentInChildren<RotorMenu>().OnBeforeChangeItem += MenuChanger_OnBeforeChangeItem;
        _camera = GetComponent<Camera>();
        _newCameraPosition = _camera.transform.position;
    }

    void MenuChanger_OnBeforeChangeItem(object sender, System.EventArgs e)
    {
        var selectedItemEventArgs = e as SelectedItemEventArgs;

        if (selectedItemEventArgs == null) return;

        var oldCameraPosition = _camera.transform.position;

        // Items are matched by exact object name; any other name leaves both the target and
        // visibility unchanged.
        if (selectedItemEventArgs.GameObject.name == "Menu Item 1")
        {
            // Only x follows the item; camera height and depth are kept.
            _newCameraPosition = new Vector3(Item1.transform.position.x, oldCameraPosition.y, oldCameraPosition.z);

            Item1.gameObject.SetActive(true);
            Item2.gameObject.SetActive(false);
            Item3.gameObject.SetActive(false);
        }
        else if (selectedItemEventArgs.GameObject.name == "Menu Item 2")
        {
            _newCameraPosition = new Vector3(Item2.transform.position.x, oldCameraPosition.y, oldCameraPosition.z);

            Item2.gameObject.SetActive(true);
            Item1.gameObject.SetActive(false);
            Item3.gameObject.SetActive(false);
        }
        else if (selectedItemEventArgs.GameObject.name == "Menu Item 3")
        {
            _newCameraPosition = new Vector3(Item3.transform.position.x, oldCameraPosition.y, oldCameraPosition.z);

            Item3.gameObject.SetActive(true);
            Item2.gameObject.SetActive(false);
            Item1.gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        // A factor of 0.3 covers about 30% of the remaining gap each fixed step, so the camera
        // eases in toward the target.
        _camera.transform.position = Vector3.Slerp(_camera.transform.position, _newCameraPosition, 0.3f);
    }
}
