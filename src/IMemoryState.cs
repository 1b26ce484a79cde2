/// <summary>
/// A state of the memory game; each picked card returns the state for the next pick.
/// </summary>
public interface IMemoryState
{
    IMemoryState Handle(CardPair cardPair);
}
