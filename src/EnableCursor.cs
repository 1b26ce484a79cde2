/*
 * Makes the cursor visible at start and shows a custom cursor texture while the mouse is over this
 * object, restoring the default cursor on exit.
 */
using UnityEngine;

public class EnableCursor : MonoBehaviour
{
    public Texture2D MouseCursorTexture;
    public CursorMode cursorMode = CursorMode.Auto;
    public Vector2 hotSpot = Vector2.zero;
    private void Start()
    {
        Cursor.visible = true;
    }

    private void OnMouseEnter()
    {
        Cursor.SetCursor(MouseCursorTexture, hotSpot, cursorMode);
    }

    private void OnMouseExit()
    {
        Cursor.SetCursor(null, Vector2.zero, cursorMode);
    }
}
