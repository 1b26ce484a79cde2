using UnityEngine;

public class JumpInput : MonoBehaviour
{

    public bool IsJumping;
    public bool ButtonUp; //Used to keep track of wether the player has let go of jump button
    
    /// <summary>
    /// Sets only IsJumping; ButtonUp is left to callers.
    /// </summary>
    public void SetIsJumping(bool value)
    {
        IsJumping = value;
    }
}
