namespace Spine.Unity.Examples
{
    /// <summary>
    /// A state of the dog's controller; each frame returns the state for the next.
    /// </summary>
    public interface IControllerState
    {
        IControllerState Execute(BasicPlatformerController basicPlatformController, float dt);
    }
}
