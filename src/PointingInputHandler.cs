/*
 * Component that connects pointer input to the RotorMenu on the same object. It uses touch on
 * Android and iOS players and the mouse elsewhere, and steps the input state machine every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class PointingInputHandler : MonoBehaviour
{
    [SerializeField]
    private PointingInputContext _inputContext;
    
    [SerializeField]
    public bool InvertHorizontalAxis;

    [SerializeField]
    public bool AllowToggling = true;
    [SerializeField]
    public bool AllowSelection = true;

    void Start()
    {
        var rotorMenu = GetComponent<RotorMenu>();

        if (rotorMenu == null)
        {
            // Fails at start because the context needs a menu to move and select.
            throw new Exception("InputWrapper cannot find the RotorMenu script, check the menu structure!");
        }

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The collider is found on this object or a parent. The toggle, selection and
            // inversion flags are copied here, so later Inspector changes do not reach the
            // context.
            _inputContext = new PointingInputContext(new TouchInput(GetComponentInParent<Collider2D>()), rotorMenu, AllowToggling, AllowSelection, InvertHorizontalAxis);
        }
        else
        {
            _inputContext = new PointingInputContext(new MouseInput(GetComponentInParent<Collider2D>()), rotorMenu, AllowToggling, AllowSelection, InvertHorizontalAxis);
        }
    }

    public void Update()
    {
        _inputContext.Update();
    }
}
