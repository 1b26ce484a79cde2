/// <summary>
/// A state of the level generation; each frame returns the state for the next.
/// </summary>
public interface ISpawnState
{
    ISpawnState Execute(LevelGenerator levelGenerator);
}
