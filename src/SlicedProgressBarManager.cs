/*
 * Keeps one RectsGroup per material string for the whole process, creating it on first request and
 * returning the same group to every bar using that material.
 */
using System.Collections.Generic;

internal class SlicedProgressBarManager
{
	internal static readonly SlicedProgressBarManager Instance = new SlicedProgressBarManager ();
	private Dictionary<string, RectsGroup> groups = new Dictionary<string, RectsGroup> ();
	
	public SlicedProgressBarManager ()
	{
	}

	internal RectsGroup GetGroup (string matRes)
	{
		RectsGroup group = null;

		if (groups.ContainsKey (matRes)) {
			group = groups [matRes];
		}

		// Also replaces an entry stored as null, so callers always receive a group.
		if (group == null) {
			group = RectsGroup.Create (matRes, true);
			groups [matRes] = group;
		}

		return group;
	}

	internal void ClearGroup ()
	{
		foreach (RectsGroup group in groups.Values) {
			group.Destroy ();
		}
	}
}
