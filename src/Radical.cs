using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers on scene objects and collections.
/// </summary>
public static class Radical
{
    public static void ActivateChildren(Transform parent)
    {
        SetChildrenActive(parent, true);
    }

    public static void DeactivateChildren(Transform parent)
    {
        SetChildrenActive(parent, false);
    }

    private static void SetChildrenActive(Transform parent, bool active)
    {
        if (null == parent)
        {
            return;
        }
        for (int i = 0; i < parent.childCount; ++i)
        {
            parent.GetChild(i).gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Destroys the object's component of the type, if it has one.
    /// </summary>
    public static void RemoveComponent(GameObject go, Type type)
    {
        if (null == go)
        {
            return;
        }
        Component comp = go.GetComponent(type);
        if (null != comp)
        {
            UnityEngine.Object.Destroy(comp);
        }
    }

    /// <summary>
    /// The position of the first item that matches, in the collection's order; -1 if none does.
    /// </summary>
    public static int FindIndex<T>(IEnumerable<T> items, Func<T, bool> match)
    {
        int index = 0;
        foreach (T item in items)
        {
            if (match(item))
            {
                return index;
            }
            ++index;
        }
        return -1;
    }
}
