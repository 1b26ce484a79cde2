/*
 * A MonoBehaviour with one private float field initialised to zero and no behaviour of its own.
 */
using UnityEngine;
 
public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
}
