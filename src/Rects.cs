/*
 * Base for items drawn through a RectsGroup. startIndex is the item's first vertex in the group's
 * shared arrays, or -1 while the item is not added. SetActive adds or removes the item, and the
 * group then fills it in via FillVertices and FillUVs.
 */
using UnityEngine;
public abstract class Rects{

    internal int startIndex = -1;

    internal abstract int Segments { get; }

    protected Rects() { }

    internal bool IsActive()
    {
        return startIndex >= 0;
    }

    internal void SetActive(bool value, RectsGroup group)
    {
        if (IsActive() != value)
        {
            if (value)
                startIndex = group.Add(this);
            else
            {
                group.Remove(this);
                startIndex = -1;
            }
        }
    }

    internal virtual void FillVertices(Vector3[] destinyVertices, int startIndex) { }

    internal virtual void FillUVs(Vector2[] destinyUVs, int startIndex) { }
}
