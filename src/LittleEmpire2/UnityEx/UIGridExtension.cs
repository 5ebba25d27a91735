/*
 * Lays out an NGUI UIGrid's active children immediately, in rows or columns, either snapping them
 * into place or springing them there. ResetScrollAbility counts the active children and resets the
 * enclosing scroll view. It enables dragging only when that count exceeds the given limit, then
 * re-runs the layout.
 */
using UnityEngine;

namespace LittleEmpire2.UnityEx
{
public static class UIGridExtension
{
    public static void ForceReposition(this UIGrid grid)
    {
		Transform t = grid.gameObject.transform;
		int x = 0, y = 0;
		for (int i = 0; i < t.childCount; i++) {
			Transform trans = t.GetChild(i);
			if (!trans.gameObject.activeSelf)
				continue;
			if (!NGUITools.GetActive(trans.gameObject) && grid.hideInactive)
				continue;
			
			float depth = trans.localPosition.z;
            // In vertical arrangement the counters swap roles, so x walks down a column and y
            // moves to the next column.
            Vector3 pos = grid.arrangement == UIGrid.Arrangement.Horizontal ?
                new Vector3(grid.cellWidth * x, -grid.cellHeight * y, depth) :
                new Vector3(grid.cellWidth * y, -grid.cellHeight * x, depth);
			
			if (grid.animateSmoothly && Application.isPlaying) {
				SpringPosition.Begin(trans.gameObject, pos, 15f);
			} else {
				trans.localPosition = pos;
			}
			
			// A maxPerLine of 0 never wraps. With 3, the fourth laid-out child lands at x=0, y=1.
			if (++x >= grid.maxPerLine && grid.maxPerLine > 0) {
				x = 0;
				++y;
			}
		}
    }

    public static void ResetScrollAbility(this UIGrid grid, int noScrollMaxChildNum)
    {
        Transform t = grid.gameObject.transform;
        int activeChildren = 0;
        for (int i = 0; i < t.childCount; i++) {
            Transform trans = t.GetChild(i);
            if (trans.gameObject.activeSelf)
                ++activeChildren;
        }

		// With no active children, the scroll view is left as it was.
		if (activeChildren == 0)
            return;
		
		UIScrollView drag = NGUITools.FindInParents<UIScrollView>(grid.gameObject);
		if (drag != null) {
			drag.ResetPosition();
            drag.enabled = activeChildren > noScrollMaxChildNum;
			grid.ForceReposition();
		}
    }
}
}
