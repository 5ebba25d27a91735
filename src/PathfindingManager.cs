/*
 * Builds one A* grid graph over the terrain rects of a city level. When there are two rects, the
 * graph covers their bounding box, and a BoxCollider named GroundForbidden is placed on the
 * collision layer over the box corner that neither rect covers, so the scan marks it unwalkable.
 * The first scan waits in Update until no building is pending, per the WaitBuilding counter, and
 * App.Game.NeedCg is false. It then counts down a short delay, notifies BuildingState and scans.
 * Graph updates are passed on only after that scan, and GetRandomTarget picks points in the same
 * rects.
 */
using System;
using UnityEngine;
using Pathfinding;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Camera;

[AddComponentMenu("City/PathfindingManager")]
public class PathfindingManager : MonoBehaviour
{
    /// <summary>
    /// Only assigned when Initiate builds a new graph; an early return leaves the earlier value in
    /// place.
    /// </summary>
    private Rect[] rects;
    
    /// <summary>
    /// Seconds to wait after all conditions hold before the first scan.
    /// </summary>
    private float delay = 0.01F;

    private bool initialScanFinished;
    private int buildingWaitCount;

    public void Initiate(int cityLevel)
    {
        if (null == AstarPath.active)
        {
            return;
        }

        initialScanFinished = false;
        buildingWaitCount = 0;
        delay = 0.01F;

        buildingWaitCount = 0;
        AstarPath.active.enabled = true;
        AstarData data = AstarPath.active.astarData;
        // An existing graph is reused as is, so the graph is built only once per AstarPath
        // instance.
        if (null != data.graphs && data.graphs.Length > 0)
        {
            return;
        }

        rects = App.Game.LogicSceneMgr.GetTerrainRects(cityLevel);
        // Any count other than 2 uses only rects[0].
        bool isTwo = (rects.Length == 2);

        Rect rect1;
        Rect rect2;

        if (!isTwo)
        {
            rect1 = rects[0];
            rect2 = new Rect();
        }
        else
        {
            float xMin = rects[0].xMin;
            float xMax = rects[0].xMax;
            float yMin = rects[0].yMin;
            float yMax = rects[0].yMax;

            float xMin2 = rects[1].xMin;
            float xMax2 = rects[1].xMax;
            float yMin2 = rects[1].yMin;
            float yMax2 = rects[1].yMax;

            float boxXMin = Math.Min(xMin, xMin2);
            float boxXMax = Math.Max(xMax, xMax2);

            float boxYMin = Math.Min(yMin, yMin2);
            float boxYMax = Math.Max(yMax, yMax2);

            rect1 = Rect.MinMaxRect(boxXMin, boxYMin, boxXMax, boxYMax);

            Vector2[] points = new Vector2[]
            {
                new Vector2(boxXMin, boxYMin),
                new Vector2(boxXMin, boxYMax),
                new Vector2(boxXMax, boxYMin),
                new Vector2(boxXMax, boxYMax)
            };

            Vector2 point = Vector2.zero;
            foreach (Vector2 p in points)
            {
                // Finds the bounding-box corner covered by neither rect. Example: rects
                // (0,0)-(10,4) and (0,4)-(4,10) give box (0,0)-(10,10); only corner (10,10) is
                // uncovered.
                if (!rects[0].ContainsIncludeEdge(p) && !rects[1].ContainsIncludeEdge(p))
                {
                    point = p;
                    break;
                }
            }

            Vector2 oppositPoint = new Vector2(point.x == boxXMin ? boxXMax : boxXMin, point.y == boxYMin ? boxYMax : boxYMin);

            // Continuing the example, from (10,10) toward (0,0) the first inner edges are x=4 and
            // y=4, so the blocked rect is (4,4)-(10,10).
            float x = ChooseDiffer(point.x, oppositPoint.x, xMin, xMax, xMin2, xMax2);
            float y = ChooseDiffer(point.y, oppositPoint.y, yMin, yMax, yMin2, yMax2);

            float cutXMin = Math.Min(point.x, x);
            float cutXMax = Math.Max(point.x, x);

            float cutYMin = Math.Min(point.y, y);
            float cutYMax = Math.Max(point.y, y);

            rect2 = Rect.MinMaxRect(cutXMin, cutYMin, cutXMax, cutYMax);
        }

        GridGraph graph = data.AddGraph(typeof(GridGraph)) as GridGraph;

        // Two nodes per unit at size 0.5, plus one. The cast applies before doubling, so a width
        // of 10.7 gives 21 nodes.
        int width = (int)rect1.width * 2 + 1;
        int depth = (int)rect1.height * 2 + 1;
        graph.width = width;
        graph.depth = depth;
        graph.nodeSize = 0.5f;
        graph.collision.heightCheck = false;
        // Only colliders on this layer block nodes, which is why the GroundForbidden collider is
        // put on it.
        graph.collision.mask = 1 <<NormalCamAI.CollisionLayer;
        graph.center = new Vector3(rect1.center.x, 0, rect1.center.y);
        graph.UpdateSizeFromWidthDepth();

        if (isTwo)
        {
            string groundForbidden = "GroundForbidden";
            GameObject nav = GameObject.Find(groundForbidden);
            // An object already named GroundForbidden is reused instead of being made again.
            if (null == nav)
            {
                GameObject subNav = new GameObject(groundForbidden);
                subNav.layer = NormalCamAI.CollisionLayer;
                float subWidth = rect2.width;
                float subDepth = rect2.height;
                subNav.transform.localPosition = new Vector3(rect2.center.x, 0, rect2.center.y);
                BoxCollider collider = subNav.AddComponent<BoxCollider>();
                // Height 10 gives the collision check a tall box to hit over the cut region.
                collider.size = new Vector3(subWidth, 10, subDepth);
            }
        }
    }

    public void WaitBuilding(bool add)
    {
        // After the first scan, changes no longer matter and are ignored.
        if (initialScanFinished)
        {
            return;
        }

        if (add)
        {
            buildingWaitCount++;
        }
        else
        {
            buildingWaitCount--;
        }
    }

    public void UpdateGraphs(Bounds bounds)
    {
        if (initialScanFinished && null != AstarPath.active)
        {
            // Updates before the first scan are dropped; the full scan covers them.
            AstarPath.active.UpdateGraphs(bounds);
        }
    }

    void Update()
    {
        if (initialScanFinished)
        {
            return;
        }

        if (0 == buildingWaitCount && !App.Game.NeedCg)
        {
            if (delay <= 0f)
            {
                BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (null != buildingState)
                {
                    // BuildingState is notified before the scan runs, and this happens once.
                    buildingState.OnFirstInitiated();
                }

                if (null != AstarPath.active)
                {
                    AstarPath.active.Scan();
                }
                initialScanFinished = true;
            }
            else
            {
                delay -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Returns the first edge of either rect lying strictly between the two values, or 0 if none
    /// does.
    /// </summary>
    private float ChooseDiffer(float value, float value2, float min1, float max1, float min2, float max2)
    {
        float min = Math.Min(value, value2);
        float max = Math.Max(value, value2);
        float[] others = new float[] { min1, max1, min2, max2 };

        foreach (float other in others)
        {
            if (min < other && other < max)
            {
                return other;
            }
        }

        return 0;
    }

    public Vector3 GetRandomTarget()
    {
        // The int overload excludes the upper bound, so every rect can be chosen; the float calls
        // below include both ends.
        int index = UnityEngine.Random.Range(0, rects.Length);
        
        Rect rect = rects[index];

        Vector3 target = new Vector3(
            UnityEngine.Random.Range(rect.xMin, rect.xMax),
            0,
            UnityEngine.Random.Range(rect.yMin, rect.yMax));

        return target;
    }
}
