/*
 * Keeps one RectsGroup per material resource name, so every ScaleLabel using that material shares
 * one mesh; a group is created on its first request.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Label manager.
/// </summary>

internal class ScaleLabelManager
{
    private Dictionary<string, RectsGroup> groups = new Dictionary<string, RectsGroup>();

    internal static readonly ScaleLabelManager Instance = new ScaleLabelManager();

    internal RectsGroup GetGroup(string matRes)
    {
        RectsGroup group = null;
        if (groups.ContainsKey(matRes))
            group = groups[matRes];

        // Also rebuilds a group that Unity has destroyed, since ClearGroup leaves its entry in the
        // dictionary.
        if (group == null)
        {
            group = RectsGroup.Create(matRes, hasUv:true);
            groups[matRes] = group;
        }

        return group;
    }

    internal void ClearGroup()
    {
        foreach (RectsGroup group in groups.Values)
            group.Destroy();
    }
}
