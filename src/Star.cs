/*
 * Toggles between two child visuals, activating the sparkling or the transparent star and
 * deactivating the other.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    public GameObject SparklingStar;
    public GameObject TransparentStar;

    public void ShowSparkle()
    {
        SparklingStar.SetActive(true);
        TransparentStar.SetActive(false);
    }

    public void ShowTransparent()
    {
        TransparentStar.SetActive(true);
        SparklingStar.SetActive(false);
    }
}
