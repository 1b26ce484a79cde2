/*
 * On each mouse release it hides the canvas and enables the Showstar script. From the first
 * release on, it eases the camera toward NewCameraPosition's x.
 */
using UnityEngine;
using UnityEngine.UI;

public class LerpOnClick : MonoBehaviour
{
    public Vector3 NewCameraPosition;
    public Camera Camera;
    public Canvas Canvas;
    public Showstar ShowStarScript;
    bool LerpMode;


    void Awake()
    {
        ShowStarScript.enabled = false;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            LerpMode = true;
            Canvas.enabled = false;
            ShowStarScript.enabled = true;
        }

        if (LerpMode)
        {
            // Covers about 8% of the remaining distance per frame at 60 fps, and moves y and z to
            // 0.
            Camera.transform.position = Vector3.Lerp(Camera.transform.position, new Vector3(NewCameraPosition.x, 0, 0), Time.deltaTime * 5f);
        }
    }
}
