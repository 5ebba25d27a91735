// Stand-in for NGUI's BetterList<T>: a growable list whose backing array and count are open
// (buffer, size), as the widgets' geometry lists are.
using System.Collections.Generic;

public class BetterList<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            T[] grown = new T[buffer == null ? 32 : buffer.Length * 2];
            if (size > 0) System.Array.Copy(buffer, grown, size);
            buffer = grown;
        }
        buffer[size++] = item;
    }

    /// <summary>Empties the list and keeps its array.</summary>
    public void Clear() { size = 0; }

    /// <summary>Empties the list and drops its array.</summary>
    public void Release() { size = 0; buffer = null; }

    public T[] ToArray()
    {
        T[] copy = new T[size];
        if (size > 0) System.Array.Copy(buffer, copy, size);
        return copy;
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; i++) yield return buffer[i];
    }
}
