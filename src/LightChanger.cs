/*
 * Fades a Light in response to a RotorMenu, dimming toward zero before an item change and
 * brightening toward one on selection. Once the intensity is close to the target, it snaps back to
 * the starting intensity and stops fading.
 */
using UnityEngine;

public class LightChanger : MonoBehaviour
{
    public RotorMenu RotorMenu;

    private float _targetIntensity;
    private float _startingIntensity;
    private bool _fading;

    public void Start()
    {
        _startingIntensity = GetComponent<Light>().intensity;

        // The RotorMenu field must be assigned before Start, or subscribing fails.
        RotorMenu.OnBeforeChangeItem += RotorMenuOnBeforeChangeItem;
        RotorMenu.OnSelectItem += RotorMenuOnSelectItem;
    }

    void RotorMenuOnSelectItem(object sender, System.EventArgs e)
    {
        _targetIntensity = 1f;
        _fading = true;
    }

    public void RotorMenuOnBeforeChangeItem(object sender, System.EventArgs e)
    {
        _targetIntensity = 0f;
        _fading = true;
    }

    public void FixedUpdate()
    {
        if (!_fading) return;

        // Each fixed step closes half the remaining gap; e.g. from 1 toward 0 it goes 0.5, 0.25
        // and so on until within 0.01, then jumps back to _startingIntensity.
        var newIntensity = Mathf.Lerp(GetComponent<Light>().intensity, _targetIntensity, 0.5f);
        if (Mathf.Abs(GetComponent<Light>().intensity - _targetIntensity) < 0.01f)
        {
            newIntensity = _startingIntensity;
            _fading = false;
        }

        GetComponent<Light>().intensity = newIntensity;
    }
}
