/*
 * Wraps an array with a cursor that moves forward or back and wraps around at either end, so
 * stepping past the last element returns to the first. The cursor starts at 0, and Current,
 * Previous and Next read elements relative to it without moving it.
 */
using System;

[Serializable]
public class CircularArray<T>
{
    private int _currentIndex;
    public T[] Objects;

    public CircularArray(T[] array)
    {
        _currentIndex = 0;
        Objects = array;
    }

    public int Count
    {
        get
        {
            return Objects == null ? 0 : Objects.Length;
        }
    }

    public int CurrentIndex { get { return _currentIndex; } }
    public T Current { get { return Objects[_currentIndex]; } }
    /// <summary>
    /// Previous reads the element one index ahead of the cursor and Next the one behind it, both
    /// wrapping at the ends.
    /// </summary>
    public T Previous { get { return Objects[_getIndexWithinLimits(_currentIndex + 1)]; } }
    public T Next { get { return Objects[_getIndexWithinLimits(_currentIndex - 1)]; } }

    public void MoveToNext()
    {
        _updateIndex(1);
    }

    public void MoveToPrevious()
    {
        _updateIndex(-1);
    }

    private void _updateIndex(int increment)
    {
        _currentIndex = _getIndexWithinLimits(_currentIndex + increment);
    }

    /// <summary>
    /// Example with 4 items: 4 maps to 0 and -1 maps to 3. Any larger overshoot is also set to 0 or
    /// the last index rather than wrapped modulo the length.
    /// </summary>
    private int _getIndexWithinLimits(int updatedIndex)
    {
        int result;

        if (updatedIndex >= Objects.Length)
        {
            result = 0;
        }
        else if (updatedIndex < 0)
        {
            result = Objects.Length - 1;
        }
        else
        {
            result = updatedIndex;
        }

        return result;
    }
}
