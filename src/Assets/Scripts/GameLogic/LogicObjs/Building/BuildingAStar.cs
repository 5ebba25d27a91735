/*
 * Keeps an invisible box collider under a building sized to its footprint and connections, and
 * reports every change of that box to the active BuildingState's pathfinding manager so the graphs
 * around the building are rebuilt. Initiate must run before the component is enabled, since
 * OnEnableInternal reads conf.gId and CalBC reads the size from conf. On enable the block is
 * created, sized once, and the ConnectionComp's OnTested event is hooked. A connection test or
 * RequestRefresh sets requestRefresh, and the next Update resizes the box and then calls
 * RefreshAstar. On destroy the block is removed, its area is updated once more, and the handler is
 * detached.
 */
using System;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;

namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    class BuildingAStar : LogicObjComp
    {
        /// <summary>
        /// Collider on the instantiated block; null before OnEnableInternal and after
        /// OnDestoryInternal, which is what lets RefreshAstar skip work and lets enable rebuild the
        /// block.
        /// </summary>
        private BoxCollider bc;
        private config.PBBuildingConf conf;
        private LittleEmpire2.GameLogic.LogicObjs.Building.ConnectionComp connectionComp;
        /// <summary>
        /// Bounds last sent to pathfinding; RefreshAstar updates the graphs over these as well as
        /// the new bounds, so cells the box has moved off are recomputed too.
        /// </summary>
        private Bounds oldBounds;
        /// <summary>
        /// Set by RequestRefresh or a connection test and cleared only at the end of CalBC, so one
        /// pending request is consumed by the next resize from any caller.
        /// </summary>
        private bool requestRefresh;
        private bool forceRefresh;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_BUILDASTAR; }
        }

        public void Initiate(config.PBBuildingConf conf)
        {
            this.conf = conf;
        }

        public void RequestRefresh()
        {
            // Forces the next RefreshAstar to rebuild the graphs, keeping the previous area
            // in oldBounds.
            forceRefresh = true;
            requestRefresh = true;
        }

        /// <summary>
        /// Does nothing without a collider, or when the bounds equal oldBounds and no refresh is
        /// forced; otherwise it updates the old area, then the new one, and records the new bounds.
        /// </summary>
        public void RefreshAstar()
        {
            if (bc != null && (forceRefresh || !oldBounds.Equals(bc.bounds)))
            {
                forceRefresh = false;
                BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (state != null)
                {
                    state.pathfindingManager.UpdateGraphs(oldBounds);
                    state.pathfindingManager.UpdateGraphs(bc.bounds);
                }
                oldBounds = bc.bounds;
            }
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            // Because the check is on bc, a disable and enable cycle reuses the existing block,
            // and the cached connectionComp keeps the OnTested handler from being attached twice.
            if (bc == null)
            {
                if (connectionComp == null)
                {
                    connectionComp = Owner.GetComp(LogicObjCompID.COMPID_CONNECTION) as LittleEmpire2.GameLogic.LogicObjs.Building.ConnectionComp;
                    if (connectionComp != null)
                    {
                        connectionComp.OnTested += connectionComp_OnTested;
                    }
                }
                UnityEngine.Object obj = Resources.Load("BuildingBlock");
                GameObject block = GameObject.Instantiate(obj) as GameObject;
                block.name = "Building" + conf.gId;
                block.transform.parent = Owner.Go.transform;
                block.transform.localPosition = Vector3.zero;
                bc = block.GetComponent<BoxCollider>();
                // With a refresh already pending, sizing is left to Update, and oldBounds keeps
                // whatever it held before, which RefreshAstar then compares the new bounds
                // against.
                if (!requestRefresh)
                {
                    CalBC();
                    oldBounds = bc.bounds;
                }
                BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (state != null)
                {
                    state.pathfindingManager.WaitBuilding(false);
                }
            }
        }

        protected override void OnDestoryInternal()
        {
            if (bc != null)
            {
                GameObject.Destroy(bc.gameObject);
                BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (state != null)
                {
                    // GameObject.Destroy only takes effect at the end of the frame, so bc.bounds
                    // can still be read here to rebuild the area the block covered.
                    state.pathfindingManager.UpdateGraphs(bc.bounds);
                }
                bc = null;
            }
            if (connectionComp != null)
            {
                connectionComp.OnTested -= connectionComp_OnTested;
                connectionComp = null;
            }
        }

        /// <summary>
        /// Resizes first and refreshes second, so RefreshAstar compares and reports the box as
        /// CalBC has just set it.
        /// </summary>
        void Update()
        {
            if (requestRefresh)
            {
                CalBC();
                RefreshAstar();
            }
        }

        private void connectionComp_OnTested(object sender, EventArgs e)
        {
            requestRefresh = true;
        }

        /// <summary>
        /// Sets the box size and centre from conf.width and conf.height; footprints under 2 in
        /// either direction keep their full size with no offset. Example: width 3, height 3, only
        /// the left side connected gives centre (-0.5, 1, 0) and size (3, 2, 2).
        /// </summary>
        private void CalBC()
        {
            float x;
            float z;
            x = conf.width;
            z = conf.height;
            Vector3 center = new Vector3();

            if (x >= 2 && z >= 2)
            {
                if (connectionComp != null)
                {
                    int count = connectionComp.GetConnectedCount();
                    // Counts above 3 match no case and keep the full footprint; counts 2 and 3
                    // share the same branches.
                    switch (count)
                    {
                        case 0:
                            // With no connections the box shrinks by one unit per axis around the
                            // centre, for example 4 by 4 becomes 3 by 3.
                            x -= 1;
                            z -= 1;
                            break;
                        case 1:
                            if (connectionComp.IsLeftConnected())
                            {
                                center.x -= 0.5f;
                                z -= 1;
                            }
                            else if (connectionComp.IsRightConnected())
                            {
                                center.x += 0.5f;
                                z -= 1;
                            }
                            else if (connectionComp.IsBottomConnected())
                            {
                                center.z -= 0.5f;
                                x -= 1;
                            }
                            else
                            {
                                center.z += 0.5f;
                                x -= 1;
                            }
                            break;
                        case 2:
                        case 3:
                            // Opposite sides on x stretch the box one unit along x; the third
                            // side, if any, shifts it half a unit on z, and without one the depth
                            // shrinks by one. Example: width 2 with left, right and bottom gives
                            // size x 3 and centre z -0.5.
                            if (connectionComp.IsLeftConnected() && connectionComp.IsRightConnected())
                            {
                                x += 1;
                                if (connectionComp.IsBottomConnected())
                                {
                                    center.z -= 0.5f;
                                }
                                else if (connectionComp.IsTopConnected())
                                {
                                    center.z += 0.5f;
                                }
                                else
                                {
                                    z -= 1;
                                }
                            }
                            else if (connectionComp.IsTopConnected() && connectionComp.IsBottomConnected())
                            {
                                z += 1;
                                if (connectionComp.IsLeftConnected())
                                {
                                    center.x -= 0.5f;
                                }
                                else if (connectionComp.IsRightConnected())
                                {
                                    center.x += 0.5f;
                                }
                                else
                                {
                                    x -= 1;
                                }
                            }
                            else
                            {
                                // Reached for two adjacent sides: the box keeps its size and moves
                                // half a unit toward each side, taking right when left is absent
                                // and top when bottom is absent, so left plus top gives centre
                                // (-0.5, 1, 0.5).
                                if (connectionComp.IsLeftConnected())
                                {
                                    center.x -= 0.5f;
                                }
                                else
                                {
                                    center.x += 0.5f;
                                }
                                if (connectionComp.IsBottomConnected())
                                {
                                    center.z -= 0.5f;
                                }
                                else
                                {
                                    center.z += 0.5f;
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // Without a ConnectionComp both sides shrink by 0.8, so a 3 by 3 footprint
                    // gives a 2.2 by 2.2 box.
                    x -= 0.8f;
                    z -= 0.8f;
                }
            }
            // The box is always 2 high and centred at local height 1, so it spans 0 to 2 in the
            // block's local units.
            center.y = 1;
            bc.center = center;
            bc.size = new Vector3(x, 2, z);
            requestRefresh = false;
        }
    }
}
